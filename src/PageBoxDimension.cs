/*
 * Drives the dimension chest activity panel. OnAwake creates its BoxDimensionContext, binds it to
 * the view and subscribes to two messages. "BrushBoxDimension" rebuilds everything through
 * BindData, and "ShowBoxDimensionReward" fills the reward preview and opens or closes it with a
 * tween. BindData copies the activity time, key count and chest states from ActivityRewardMgr, and
 * decides whether Update should keep rewriting the next-claim countdown every frame.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PageBoxDimension : ChildTweenPage
{
    public UIPlayTween playTween = null;
    private BoxDimensionContext boxDimensionContext;

    /// <summary>
    /// Set by BindData; true when the button flag is false and ActivityRewardMgr reports no red
    /// point.
    /// </summary>
    private bool CanUpdateTime = false;

    /// <summary>
    /// True only when every chest has state 2 and there is at least one chest; when true, the
    /// countdown text is cleared.
    /// </summary>
    private bool GetAllReward = false;
    /// <summary>
    /// True while the preview panel is closed; it keeps repeated opens or closes from replaying the
    /// tween.
    /// </summary>
    private bool OpenChest = true;
    public override void OnAwake()
    {
        base.OnAwake();
        boxDimensionContext = new BoxDimensionContext();
        itemData.SetContext(boxDimensionContext);
        Messenger.AddListener("BrushBoxDimension", BindData);
        Messenger<string, bool>.AddListener("ShowBoxDimensionReward", ShowBoxDimensionReward);
    }

    /// <summary>
    /// Listeners are removed here so a destroyed page stops receiving the broadcasts.
    /// </summary>
    void OnDestroy()
    {
        Messenger.RemoveListener("BrushBoxDimension", BindData);
        Messenger<string, bool>.RemoveListener("ShowBoxDimensionReward", ShowBoxDimensionReward);
    }

    public override void OnPreBringIn()
    {
        base.OnPreBringIn();
        BindData();
    }

    public void ShowBoxDimensionReward(string ChestId, bool IsOpen)
    {
        // An empty id keeps the current preview list, which lets the mask click only close the
        // panel.
        if (!String.IsNullOrEmpty(ChestId))
        {
            boxDimensionContext.ShowRewardData.Clear();
            boxDimensionContext.RewardTitle = DataSingleton<LocalizationMgr>.instance.GetValue("次元宝箱奖励");
            // The rewards value is a comma-separated list of cid&amount pairs, for example
            // "a&2,b&5" yields two items with amounts "2" and "5".
            var datastr = DataSingleton<ActivityRewardMgr>.instance._GetValueByPropertyName(ChestId, ActivityRewardKey.rewards);
            for (int i = 0; i < datastr.Split(new char[] { ',' }).Length; i++)
            {
                BaseItemContext baseItem = new BaseItemContext();
                string subStr = datastr.Split(new char[] { ',' })[i];
                baseItem.CID = subStr.Split(new char[] { '&' })[0];
                baseItem.Amount = subStr.Split(new char[] { '&' })[1];
                baseItem.press = OnPressItem;
                baseItem.pressUp = OnPressUpItem;
                boxDimensionContext.ShowRewardData.Add(baseItem);
            }
        }
        // The tween plays forward only on the closed-to-open change and backward only on
        // open-to-closed. A null playTween skips the animation, but the flag still flips.
        if (IsOpen && OpenChest)
        {
            OpenChest = false;
            if (playTween)
                playTween.Play(true);
        }
        if (!IsOpen && !OpenChest)
        {
            OpenChest = true;
            if (playTween)
                playTween.Play(false);
        }
    }

    private void BindData()
    {
        boxDimensionContext.AcitivityTime = DataSingleton<ActivityRewardMgr>.instance.CYHLActivityTime;
        boxDimensionContext.BtnState = (DataSingleton<ActivityRewardMgr>.instance.CYHLKeyState == "0");
        boxDimensionContext.KeyNumber = DataSingleton<ActivityRewardMgr>.instance.CYHLCurrentKey + "/" + (int)DataSingleton<ConstantMgr>.instance.GetValue("boxDimension_keyNumber");
        boxDimensionContext.ChestList.Clear();
        int ChestNumber = 0;
        for (int i = 0; i < DataSingleton<ActivityRewardMgr>.instance.CYHLList.Count; i++)
        {
            var CYHLInfor = DataSingleton<ActivityRewardMgr>.instance.CYHLList[i] as Dictionary<string, object>;
            ChestStateInfor ChestInfor = new ChestStateInfor();
            ChestInfor.ChestId = CYHLInfor["rewardId"].ToString();
            // The state is counted before the override below, so a chest shown as 3 still counts
            // if its raw state was 2.
            ChestInfor.ChestState = int.Parse(CYHLInfor["state"].ToString());
            if (ChestInfor.ChestState == 2)
            {
                ChestNumber++;
            }
            // A key state of "0" overrides every chest to state 3 for display; it is the same
            // condition that sets BtnState.
            if (DataSingleton<ActivityRewardMgr>.instance.CYHLKeyState == "0")
            {
                ChestInfor.ChestState = 3;
            }
            boxDimensionContext.ChestList.Add(ChestInfor);
        }
        // With three chests all in state 2 this is true; with an empty list it stays false.
        if (ChestNumber == DataSingleton<ActivityRewardMgr>.instance.CYHLList.Count && ChestNumber != 0)
        {
            GetAllReward = true;
        }
        else
        {
            GetAllReward = false;
        }
        CanUpdateTime = (!boxDimensionContext.BtnState && !DataSingleton<ActivityRewardMgr>.instance.CYHLRedPoint());
        if (CanUpdateTime)
        {
            if (!GetAllReward)
            {
                boxDimensionContext.GetRewardTime = DataSingleton<LocalizationMgr>.instance.GetValue("下一档领取时间：") + Tools.To24SpanTime();
            }
            else
            {
                boxDimensionContext.GetRewardTime = string.Empty;
            }
        }
    }

    private void OnPressItem(BaseItemContext bic)
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, bic.CID + string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
    }

    private void OnPressUpItem()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty, PressDirection.Top, PressShowType.Custom, string.Empty);
    }

    void Start()
    {

    }
    /// <summary>
    /// Rewrites the countdown every frame by calling Tools.To24SpanTime again, using the same
    /// branch as the end of BindData.
    /// </summary>
    void Update()
    {
        if (CanUpdateTime)
        {
            if (!GetAllReward)
            {
                boxDimensionContext.GetRewardTime = DataSingleton<LocalizationMgr>.instance.GetValue("下一档领取时间：") + Tools.To24SpanTime();
            }
            else
            {
                boxDimensionContext.GetRewardTime = string.Empty;
            }
        }
    }
}
