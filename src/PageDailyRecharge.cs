/*
 * Shows the daily recharge activity. DailyRechargeContext holds bindable values for two
 * description parts, the activity id, the time, today's recharge amount and its label, and the
 * reward rows. BindMRCZData fills the header from UserPayActivityMgr, DailyRechargeMgr and
 * ActivityRewardMgr and then calls BindData. BindData builds one row per configured reward, picks
 * a per-day item set when the config holds several, and sets the activity's red point from whether
 * any row is claimable. OnPreBringIn and "UpdatePageDailyRechargeData" run the full refresh;
 * "ChangeMRCZReward" reruns BindData only.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EZData;

/// <summary>
/// Every value follows one pattern: a readonly EZData.Property that bindings use, plus a plain
/// accessor that reads and writes through GetValue and SetValue on it.
/// </summary>
public class DailyRechargeContext : EZData.Context
{
    private readonly EZData.Property<string> _privateBContentProperty = new EZData.Property<string>();
    /// <summary>
    /// Holds the current activity id, which BindData copies into each reward row; it must be set
    /// before BindData runs.
    /// </summary>
    private readonly EZData.Property<string> _privateactivityIdProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateSContentProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateActivityTimeProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateDailyRechargeRMBProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateDailyRechargeRMBLableProperty = new EZData.Property<string>();
    private readonly EZData.Collection<CumulativeChargeReward> _privateRewardList = new EZData.Collection<CumulativeChargeReward>();

    public EZData.Property<string> BContentProperty
    {
        get
        {
            return this._privateBContentProperty;
        }
    }

    public string BContent
    {
        get
        {
            return this.BContentProperty.GetValue();
        }
        set
        {
            this.BContentProperty.SetValue(value);
        }
    }
    public EZData.Property<string> activityIdProperty
    {
        get
        {
            return this._privateactivityIdProperty;
        }
    }

    public string activityId
    {
        get
        {
            return this.activityIdProperty.GetValue();
        }
        set
        {
            this.activityIdProperty.SetValue(value);
        }
    }
    public EZData.Property<string> SContentProperty
    {
        get
        {
            return this._privateSContentProperty;
        }
    }

    public string SContent
    {
        get
        {
            return this.SContentProperty.GetValue();
        }
        set
        {
            this.SContentProperty.SetValue(value);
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

    public EZData.Property<string> DailyRechargeRMBProperty
    {
        get
        {
            return this._privateDailyRechargeRMBProperty;
        }
    }

    public string DailyRechargeRMB
    {
        get
        {
            return this.DailyRechargeRMBProperty.GetValue();
        }
        set
        {
            this.DailyRechargeRMBProperty.SetValue(value);
        }
    }

    public EZData.Property<string> DailyRechargeRMBLableProperty
    {
        get
        {
            return this._privateDailyRechargeRMBLableProperty;
        }
    }

    public string DailyRechargeRMBLable
    {
        get
        {
            return this.DailyRechargeRMBLableProperty.GetValue();
        }
        set
        {
            this.DailyRechargeRMBLableProperty.SetValue(value);
        }
    }

    public EZData.Collection<CumulativeChargeReward> RewardList
    {
        get
        {
            return this._privateRewardList;
        }
    }
    /// <summary>
    /// Asks ModuleGuide to go to "PageIAP".
    /// </summary>
    public void OnClickRecharge()
    {
        MonoSingleton<ModuleGuide>.instance.GotoPage("PageIAP");
    }
}

public class PageDailyRecharge : ChildTweenPage
{
    /// <summary>
    /// Created in OnAwake and bound to itemData; every refresh writes into this same instance.
    /// </summary>
    private DailyRechargeContext dailyRechargeContext;    
    public UIScrollView usv;


    public override void OnAwake()
    {        
        string test = DataSingleton<LocalizationMgr>.instance.GetValue("无");
        base.OnAwake();
        dailyRechargeContext = new DailyRechargeContext();
        itemData.SetContext(dailyRechargeContext);
        Messenger<string>.AddListener("ChangeMRCZReward", ChangeMRCZReward);
        // Each listener here is removed in OnDestroy with the same event name and handler.
        Messenger.AddListener("UpdatePageDailyRechargeData", BindMRCZData);
    }
    void OnDestroy()
    {
        Messenger<string>.RemoveListener("ChangeMRCZReward", ChangeMRCZReward);
        Messenger.RemoveListener("UpdatePageDailyRechargeData", BindMRCZData);
    }
    /// <summary>
    /// Rebuilds the rows only. The header and activityId keep the values from the last
    /// BindMRCZData, and the argument is not used.
    /// </summary>
    void ChangeMRCZReward(string RewardIds)
    {
        BindData();
    }
    public override void OnPreBringIn()
    {
        base.OnPreBringIn();
        BindMRCZData();
    }
    void BindMRCZData()
    {      
        string content = DataSingleton<UserPayActivityMgr>.instance.GetDataByAcitivityType("type_activity_mrcz").descrip;        
        dailyRechargeContext.activityId = DataSingleton<DailyRechargeMgr>.instance.CurActivityId;
        // The description must contain '|'. The part before it becomes BContent, the part after it
        // becomes SContent, and any further parts are dropped: "A|B|C" gives "A" and "B". Text
        // with no '|' throws IndexOutOfRangeException on the next line.
        dailyRechargeContext.BContent = content.Split('|')[0];
        dailyRechargeContext.SContent = content.Split('|')[1];
        dailyRechargeContext.DailyRechargeRMB = DataSingleton<ActivityRewardMgr>.instance.DailyRechargeRMB;
        // The label is the amount with the localized money_type text appended.
        dailyRechargeContext.DailyRechargeRMBLable = dailyRechargeContext.DailyRechargeRMB + DataSingleton<LocalizationMgr>.instance.GetValue("money_type");
        dailyRechargeContext.ActivityTime = DataSingleton<ActivityRewardMgr>.instance.MRCZActivityTime;
        BindData();
    }

    void BindData()
    {
        List<CumulativeChargeReward> rewardlist = new List<CumulativeChargeReward>();
        // Ordering comes from Tools.GetOrderListByState01. isCanget starts false and becomes true
        // only when a built row has state "0".
        List<object> datalist = Tools.GetOrderListByState01(DataSingleton<ActivityRewardMgr>.instance.MRCZRewardList);
        bool isCanget = false;
        Debuger.Log("奖励天数:"+datalist.Count);
        for (int i = 0; i < datalist.Count; i++)
        {
            Dictionary<string, object> data = datalist[i] as Dictionary<string, object>;
            CumulativeChargeReward reward = new CumulativeChargeReward();
            reward.RewardId = data["id"].ToString();
            reward.activityId = dailyRechargeContext.activityId;
            reward.RMBNumber = DataSingleton<ActivityRewardMgr>.instance._GetValueByPropertyName(data["id"].ToString(), ActivityRewardKey.number.ToString());
            reward.RMBNumberLable = reward.RMBNumber + DataSingleton<LocalizationMgr>.instance.GetValue("money_type");
            // Items come from the rewards2 key. A value containing '|' holds one ';'-separated
            // item set per day.
            string rewards = DataSingleton<ActivityRewardMgr>.instance._GetValueByPropertyName(data["id"].ToString(), ActivityRewardKey.rewards2.ToString());            
            Debuger.Log("id:"+data["id"]+ "\treward:" + rewards);
            //是否为多天
            if (!string.IsNullOrEmpty(rewards) && rewards.Contains("|"))
            {
                // The current day is 1-based: day 1 selects the first set. A day of 0 or below
                // reaches _rewards[day - 1] with a negative index and throws.
                int day = DataSingleton<ActivityRewardMgr>.instance.MRCZActivityCurDay;
                string[] _rewards = rewards.Split('|');
                // When the day runs past the sets, it wraps around. With 3 sets, day 5 gives set
                // 2, and day 6 (remainder 0) gives set 3.
                if (_rewards.Length < day)
                {
                    day = day % _rewards.Length == 0 ? _rewards.Length : day % _rewards.Length;
                }
                // When day is within the number of sets it is used as is; with 3 sets, day 2
                // selects _rewards[1].
                rewards = _rewards[day - 1];
            }
            else
            {
                if (string.IsNullOrEmpty(rewards))
                {
                    Debuger.Log("没有奖励:" + rewards);
                    // A reward with no configured items is skipped entirely: no row is added, and
                    // its state cannot make isCanget true.
                    continue;
                }
                // Without '|' the whole string is one item set, used whatever the current day is.
                Debuger.Log("没有多天奖励配置");
            }
            for (int j = 0; j < rewards.Split(';').Length; j++)
            {
                BaseItemContext item = new BaseItemContext();
                string cid = rewards.Split(';')[j].Split('&')[0];
                item.CID = cid;
                // Each ';' entry must be "cid&amount"; an entry without '&' throws
                // IndexOutOfRangeException.
                item.Amount = rewards.Split(';')[j].Split('&')[1];
                item.press = OnPressItem;
                item.pressUp = OnPressUpItem;
                reward.RewardList.Add(item);
            }
            // Each known state sets exactly one flag. Other values set none and leave isCanget
            // unchanged.
            switch (data["state"].ToString())
            {
                case "0":
                    reward.CanGetReward = true;
                    reward.NoGetReward = false;
                    reward.GotReward = false;
                    reward.ExpiredReward = false;
                    // A single claimable row is enough to make the red point value true below.
                    isCanget = true;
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
        Debuger.Log("id:" + DataSingleton<DailyRechargeMgr>.instance.CurActivityId + "\t" + isCanget);
        // Runs after the loop, so the value covers every row that was built. It is false when no
        // row was claimable or no rows were built at all.
        DataSingleton<UserPayActivityMgr>.instance.SetRedPoint("type_activity_mrcz", isCanget, DataSingleton<DailyRechargeMgr>.instance.CurActivityId);
        // The bound list is not trimmed first; reconciling its old rows is left to
        // Tools.DelayCopyContextList.
        StartCoroutine(Tools.DelayCopyContextList(rewardlist, dailyRechargeContext.RewardList, 0));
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
