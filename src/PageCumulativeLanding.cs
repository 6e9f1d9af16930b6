/*
 * Shows the cumulative login reward activity. CumulativeLandingContext holds the bindable
 * description, activity time and reward rows, and PageCumulativeLanding fills them from the
 * activity managers. Each row is keyed by a login day, and its items come from GetRewardsByType
 * for "type_ljdl" and that day. OnPreBringIn and the "OnBuyIAP" event refresh both the header and
 * the rows; the "ChangeLJDLReward" event rebuilds only the rows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EZData;

/// <summary>
/// Each value sits in a readonly EZData.Property that bindings use directly; the plain accessors
/// read and write through that same Property.
/// </summary>
public class CumulativeLandingContext : EZData.Context
{

    private readonly EZData.Property<string> _privateContentProperty = new EZData.Property<string>();

    private readonly EZData.Property<string> _privateActivityTimeProperty = new EZData.Property<string>();
    private readonly EZData.Collection<CumulativeChargeReward> _privateRewardList = new EZData.Collection<CumulativeChargeReward>();

    public EZData.Property<string> ContentProperty
    {
        get
        {
            return this._privateContentProperty;
        }
    }

    public string Content
    {
        get
        {
            return this.ContentProperty.GetValue();
        }
        set
        {
            this.ContentProperty.SetValue(value);
        }
    }

    public EZData.Property<string> ActivityTimeProperty
    {
        get
        {
            return this._privateActivityTimeProperty;
        }
    }

    public string ActivityTime
    {
        get
        {
            return this.ActivityTimeProperty.GetValue();
        }
        set
        {
            this.ActivityTimeProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Readonly, so bindings always see the same collection instance.
    /// </summary>
    public EZData.Collection<CumulativeChargeReward> RewardList
    {
        get
        {
            return this._privateRewardList;
        }
    }
}

public class PageCumulativeLanding : ChildTweenPage
{
    private CumulativeLandingContext cumulativeLandingContext;    
    public UIScrollView usv;



    public override void OnAwake()
    {
        base.OnAwake();
        cumulativeLandingContext = new CumulativeLandingContext();
        itemData.SetContext(cumulativeLandingContext);
        Messenger<string>.AddListener("ChangeLJDLReward", ChangeLJDLReward);
        // "OnBuyIAP" triggers a full refresh, header included. Both listeners are removed in
        // OnDestroy.
        Messenger.AddListener("OnBuyIAP", BringCumulativeLandData);
    }
    void OnDestroy()
    {
        Messenger<string>.RemoveListener("ChangeLJDLReward", ChangeLJDLReward);
        Messenger.RemoveListener("OnBuyIAP", BringCumulativeLandData);
    }
    /// <summary>
    /// Rebuilds the rows only; the argument is not used.
    /// </summary>
    void ChangeLJDLReward(string Days)
    {
        BindData();
    }
    public override void OnPreBringIn()
    {
        base.OnPreBringIn();
        BringCumulativeLandData();

    }
    /// <summary>
    /// Both the page-show hook and the "OnBuyIAP" event reach the refresh through this method.
    /// </summary>
    void BringCumulativeLandData()
    {
        WBringCUmulativeLandData();
    }
    void WBringCUmulativeLandData()
    {        
        string content = DataSingleton<UserPayActivityMgr>.instance.GetDataByAcitivityType("type_ljdl").descrip;
        cumulativeLandingContext.Content = content;
        cumulativeLandingContext.ActivityTime = DataSingleton<ActivityRewardMgr>.instance.LJDLActivityTime;
        BindData();
    }

    void BindData()
    {
        List<CumulativeChargeReward> rewardlist = new List<CumulativeChargeReward>();
        List<object> datalist = Tools.GetOrderListByState(DataSingleton<ActivityRewardMgr>.instance.LJDLRewardList);   
        for (int i = 0; i < datalist.Count; i++)
        { 
            Dictionary<string, object> data = datalist[i] as Dictionary<string, object>;
            CumulativeChargeReward reward = new CumulativeChargeReward();
            // The row id is the record's day value rather than an "id" field.
            reward.RewardId = data[ActivityLJDLRewardKey.day.ToString()].ToString();
            // The display text is the localized "第{0}天" entry formatted with the day as an int, so
            // the day must parse as an integer or int.Parse throws. For example, day "3" gives
            // RewardId "3" and that entry formatted with 3.
            reward.RMBNumber = DataSingleton<LocalizationMgr>.instance.GetValue("第{0}天", int.Parse(data[ActivityLJDLRewardKey.day.ToString()].ToString()));
            // The localized money_type text is appended after the day text.
            reward.RMBNumberLable = reward.RMBNumber + DataSingleton<LocalizationMgr>.instance.GetValue("money_type");
            Debug.Log("RewardId+" + reward.RewardId + "\t\tRMBNumber:" + int.Parse(data[ActivityLJDLRewardKey.day.ToString()].ToString()));
            // Items are looked up by activity type and day number, so a record for day 3 yields
            // the reward string set for "type_ljdl" day 3.
            string rewards = DataSingleton<ActivityRewardMgr>.instance.GetRewardsByType("type_ljdl", (int.Parse(data[ActivityLJDLRewardKey.day.ToString()].ToString())));           
            //解析 获取集合
            for (int j = 0; j < rewards.Split(';').Length; j++)
            {
                BaseItemContext item = new BaseItemContext();
   
                string cid = rewards.Split(';')[j].Split('&')[0];
                item.CID = cid;
                // Each ';' entry must hold "cid&amount"; an entry without '&' throws
                // IndexOutOfRangeException here.
                item.Amount = rewards.Split(';')[j].Split('&')[1];                
                item.press = OnPressItem;
                item.pressUp = OnPressUpItem;
                reward.RewardList.Add(item);
            }
            // Each known state sets one flag: "0" CanGetReward, "1" GotReward, "2" NoGetReward,
            // "3" ExpiredReward. Any other value sets none.
            switch (data["state"].ToString())
            {
                case "0":
                    reward.CanGetReward = true;
                    reward.NoGetReward = false;
                    reward.GotReward = false;
                    reward.ExpiredReward = false;
                    break;
                case "1":
                    reward.CanGetReward = false;
                    reward.NoGetReward = false;
                    reward.GotReward = true;
                    reward.ExpiredReward = false;
                    break;
                case "2":
                    reward.CanGetReward = false;
                    reward.NoGetReward = true;
                    reward.GotReward = false;
                    reward.ExpiredReward = false;
                    break;
                case "3":
                    reward.CanGetReward = false;
                    reward.NoGetReward = false;
                    reward.GotReward = false;
                    reward.ExpiredReward = true;
                    break;
            }
            rewardlist.Add(reward);
        }
        // Rows already bound are not removed here; reconciling them is left to
        // Tools.DelayCopyContextList.
        StartCoroutine(Tools.DelayCopyContextList(rewardlist, cumulativeLandingContext.RewardList, 0));
        // Unity's null check also skips a scroll view that has been destroyed.
        if (usv)
        {
            usv.ResetPosition();
        } 
    }

    void OnPressItem(BaseItemContext bic)
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, bic.CID + string.Empty, PressDirection.Top, PressShowType.Custom);
    }

    void OnPressUpItem()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty, PressDirection.Top, PressShowType.Custom);
    }
}
