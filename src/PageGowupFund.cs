/*
 * Shows the growth fund page. It reads the current activity's name, description, rebate and
 * required VIP level from several data managers into a bound context. It then builds one reward
 * row for each fund level of that activity. GetGowupFundData runs on every bring-in and on the
 * GetGowupFundData message; it fills the header fields and hands off to RefreshData. RefreshData
 * works out each row's claim state, sets the red point and copies the sorted rows into the
 * context. Reward icons show a tooltip while pressed, and the buy button opens a VIP-limit prompt
 * using the level stored by GetGowupFundData.
 */
using UnityEngine;
using System.Collections.Generic;
using EZData;

public class PageGowupFund : ChildTweenPage
{
    public Transform[] offsetTrs;
    public UIScrollView scroll;
    public UIPanel scrollPanel;
    public UIWidget[] widgets;
    public UIWidget texture;
    /// <summary>
    /// Initial local positions of offsetTrs, index for index, captured once in OnAwake.
    /// </summary>
    Vector3[] poss;
    int panelHeight;
    int textureHeight;

    PageGowupFundContext context;
    //当前活动id
    public string CurActivityId = "-1";


    /// <summary>
    /// Creates the page context and hands it to itemData before any data is loaded, records layout
    /// baselines, and subscribes to GetGowupFundData; OnDestroy removes that same listener.
    /// </summary>
    public override void OnAwake()
    {
        context = new PageGowupFundContext();
        itemData.SetContext(context);
        poss = new Vector3[offsetTrs.Length];
        for (int i = 0; i < offsetTrs.Length; i++)
            poss[i] = offsetTrs[i].localPosition;
        panelHeight = (int)scrollPanel.baseClipRegion.w;
        textureHeight = texture.height;
        Messenger.AddListener("GetGowupFundData", GetGowupFundData);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("GetGowupFundData", GetGowupFundData);
    }
    public override void OnPreBringIn()
    {
        GetGowupFundData();
    }
    public void GetGowupFundData()
    {
        scroll.ResetPosition();
        var dicBuyData = DataSingleton<BuyGrowupFundMgr>.instance.GetBuyGrowupFundData();

        context.LimitCondition = DataSingleton<PayActivityMgr>.instance._GetValueByPropertyName(
                DataSingleton<GrowupFundMgr>.instance.CurActivityId, PayActivityKey.name);
        context.Descript = DataSingleton<PayActivityMgr>.instance._GetValueByPropertyName(
                DataSingleton<GrowupFundMgr>.instance.CurActivityId, PayActivityKey.descrip);

            context.ReturnProfit = dicBuyData[BuyGrowupFundKey.rebate + string.Empty];
        

        // The fund's VIP requirement is read from the row whose id is the activity id plus "01",
        // so activity "5" reads row "501". context.VipLevel must parse as an integer here and
        // again in OnClickBuy.
        string checkActivityId = DataSingleton<GrowupFundMgr>.instance.CurActivityId + "01";
        context.VipLevel = DataSingleton<GrowupFundMgr>.instance._GetValueByPropertyName(checkActivityId,
            GrowupFundKey.viplv);
        int vip_l = DataSingleton<VipMgr>.instance.VipLevel();
        Debuger.Log("context.VipLevel : " + context.VipLevel + " myvip  " + vip_l);
        // Despite its name, this local is true when the player's VIP meets the requirement, so
        // context.NotBuy ends up true only when the player is below it, e.g. VIP 3 against a
        // requirement of 5.
        bool NotBuy = vip_l >= int.Parse(context.VipLevel);

        context.NotBuy = !NotBuy;

        // curData must be a dictionary with a "data" entry. A nested dictionary there marks a
        // reward-claim reply, whose optional "rewards" are applied and shown after the rows are
        // rebuilt. Any other value only rebuilds the rows.
        var data = DataSingleton<GrowupFundMgr>.instance.curData as Dictionary<string, object>;
        var pkgData = data["data"];
        if (pkgData is Dictionary<string, object>)//领取奖励返回消息
        {
            var d = pkgData as Dictionary<string, object>;
            RefreshData();
            if (d.ContainsKey("rewards"))
            {
                //奖励
                var v_rewards = d["rewards"] as Dictionary<string, object>;
                //返回刷新
                DataSingleton<UserMgr>.instance.UpdateAndShowRewards(v_rewards);
            }

        }
        else//直接打开界面
        {
            RefreshData();
        }
    }
    void RefreshData()
    {
        List<GrowupFundItem> items = new List<GrowupFundItem>();
        bool existRed = false;

        // Only entries whose activityId equals the current activity become rows. Inside this loop
        // the local named context is the row, not the page context; the field is reached again
        // only after the loop.
        foreach (var item in DataSingleton<GrowupFundMgr>.instance.IdDataDic.Values)
        {
            string cactivityId = item[GrowupFundKey.activityId.ToString()];
            //只取当前id的数据
            if (cactivityId != DataSingleton<GrowupFundMgr>.instance.CurActivityId)
                continue;

            GrowupFundItem context = new GrowupFundItem();
            string lvl = item[GrowupFundKey.lv.ToString()];
            int vipLevel = int.Parse(item[GrowupFundKey.viplv.ToString()]);
            int vip_l = DataSingleton<VipMgr>.instance.VipLevel();
            context.CID = lvl;
            context.ActivityId = cactivityId;

            int lv = DataSingleton<UserMgr>.instance.GetLevel();

            // State 1 means level and VIP are both reached and the level is not yet in
            // getRewardList, which also sets the red point. State 3 means reached and already
            // listed. State 2 means either requirement is unmet.
            if (lv >= int.Parse(context.CID) && vip_l >= vipLevel)
            {
                if (!DataSingleton<GrowupFundMgr>.instance.getRewardList.Contains(lvl))//可领取
                {
                    context.State = 1;
                    existRed = true;
                }
                else
                {
                    context.State = 3;
                }
            }
            else
            {
                context.State = 2;
            }

            context.Level = DataSingleton<LocalizationMgr>.instance.GetValue("{0}级", context.CID);

            // The reward text is split on ';' into entries and each entry on '&' into id and
            // amount, so "x&5;y&2" yields two items; an entry without '&' makes strs[1] throw.
            var rewardStrs = item[GrowupFundKey.reward.ToString()].Split(new char[] { ';' });
            var rewards = new List<BaseItemContext>();
            for (int i = 0; i < rewardStrs.Length; i++)
            {
                var strs = rewardStrs[i].Split(new char[] { '&' });
                var icontext = new BaseItemContext();
                icontext.CID = strs[0];
                icontext.Amount = strs[1];
                icontext.press = OnPressItem;
                icontext.pressUp = OnPressUpItem;
                rewards.Add(icontext);
            }
            Tools.CopyContextList(rewards, context.Rewards);
            items.Add(context);
        }
        // The red point is keyed to the current activity and set true when at least one row is
        // claimable, false otherwise.
        DataSingleton<UserPayActivityMgr>.instance.SetRedPoint("type_gowupFund", existRed,
            DataSingleton<GrowupFundMgr>.instance.CurActivityId);

        items.Sort(Compare);
        StartCoroutine(Tools.DelayCopyContextList(items, context.Items,0));
    }

    /// <summary>
    /// Orders by State ascending, then by CID parsed as an integer, so claimable rows lead,
    /// unreached rows follow and claimed rows come last; two State 1 rows at levels 30 and 10 sort
    /// as 10, 30. CID must be numeric.
    /// </summary>
    int Compare(LevelRewardItem lri1, LevelRewardItem lri2)
    {
        if (lri1.State < lri2.State)
            return -1;
        else if (lri1.State > lri2.State)
            return 1;
        else
        {
            if (int.Parse(lri1.CID) < int.Parse(lri2.CID))
                return -1;
            else if (int.Parse(lri1.CID) > int.Parse(lri2.CID))
                return 1;
            else
                return 0;
        }
    }

    

    /// <summary>
    /// Shows the press tooltip above the item for its CID while it is held; OnPressUpItem hides it
    /// on release.
    /// </summary>
    void OnPressItem(BaseItemContext bic)
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, bic.CID + string.Empty, PressDirection.Top,
            PressShowType.Custom);
    }

    void OnPressUpItem()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty, PressDirection.Top,
            PressShowType.Custom);
    }
    /// <summary>
    /// Opens the VIP-limit prompt with the required level, relying on GetGowupFundData having
    /// already set context.VipLevel.
    /// </summary>
    public void OnClickBuy()
    {
        MonoSingleton<CommonPageMgr>.instance.BringCostLimit(CommonPageMgr.CostLimitType.vipLimit,
            int.Parse(context.VipLevel));
    }
}
