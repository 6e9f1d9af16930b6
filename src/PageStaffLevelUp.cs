/*
 * Fills a staff level-up reward panel. StaffLevelUpContext holds the activity time, countdown text
 * and reward tiers, and PageStaffLevelUp reaches it through MainPageMgr's shared context. On
 * bring-in, each StaffLevelUpMgr entry becomes a CumulativeChargeReward whose four flags follow
 * its state, and a coroutine copies the list into RewardList. A GetStaffLevelUpReward message
 * marks matching tiers as got in place, without a rebuild. Update rewrites the countdown each
 * frame.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class StaffLevelUpContext : EZData.Context
    {
        private readonly EZData.Property<string> _privateAcitivityTimeProperty = new EZData.Property<string>();

        private readonly EZData.Property<string> _privateUpdateTimeProperty = new EZData.Property<string>();

        private readonly EZData.Collection<CumulativeChargeReward> _privateRewardList = new EZData.Collection<CumulativeChargeReward>(false);

        public EZData.Property<string> AcitivityTimeProperty
        {
            get { return this._privateAcitivityTimeProperty; }
        }
        
        public string AcitivityTime
        {
            get
            {
                return this.AcitivityTimeProperty.GetValue();
            }
            set
            {
                this.AcitivityTimeProperty.SetValue(value);
            }
        }
        
        public EZData.Property<string> UpdateTimeProperty
        {
            get { return this._privateUpdateTimeProperty; }
        }
        
        public string UpdateTime
        {
            get
            {
                return this.UpdateTimeProperty.GetValue();
            }
            set
            {
                this.UpdateTimeProperty.SetValue(value);
            }
        }
        
        public EZData.Collection<CumulativeChargeReward> RewardList
        {
            get { return this._privateRewardList; }
        }

        /// <summary>
        /// Closes the panel through MainPageMgr.
        /// </summary>
        public void OnClickClosePlane()
        {
            MonoSingleton<MainPageMgr>.instance.BringPageStaffLevelUp(false);
        }

}

public class PageStaffLevelUp : TweenPage
{
    StaffLevelUpContext staffLevelUpContext;

    /// <summary>
    /// Stores this page as pageStaffLevelUp on MainPageMgr's context; the listener added here is
    /// removed in OnDestroy.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        staffLevelUpContext = MonoSingleton<MainPageMgr>.instance.Context.staffLevelUpContext;
        MonoSingleton<MainPageMgr>.instance.Context.pageStaffLevelUp = this;
        Messenger<string>.AddListener("GetStaffLevelUpReward", GetStaffLevelUpReward);
    }
    void OnDestroy()
    {
        Messenger<string>.RemoveListener("GetStaffLevelUpReward", GetStaffLevelUpReward);
    }

    /// <summary>
    /// Matches RewardId by string equality and sets every match to the got flags; an id with no
    /// match changes nothing.
    /// </summary>
    private void GetStaffLevelUpReward(string Ids)
    {
        for (int i = 0; i < staffLevelUpContext.RewardList.Count; i++)
        {
            if(staffLevelUpContext.RewardList.GetItem(i).RewardId==Ids)
            {
                staffLevelUpContext.RewardList.GetItem(i).CanGetReward = false;
                staffLevelUpContext.RewardList.GetItem(i).NoGetReward = false;
                staffLevelUpContext.RewardList.GetItem(i).GotReward = true;
                staffLevelUpContext.RewardList.GetItem(i).ExpiredReward = false;
            }
        }
    }

    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        BindStaffLevelUpData();
    }
    private void BindStaffLevelUpData()
    {
        staffLevelUpContext.AcitivityTime = DataSingleton<StaffLevelUpMgr>.instance.ActivitTime;
        // Seeds the countdown here; Update keeps refreshing it afterwards.
        staffLevelUpContext.UpdateTime = Tools.To24SpanTime();
        List<CumulativeChargeReward> tempData = new List<CumulativeChargeReward>();
        for (int i = 0; i < DataSingleton<StaffLevelUpMgr>.instance.RewardList.Count; i++)
        {
            Dictionary<string, object> config = DataSingleton<StaffLevelUpMgr>.instance.RewardList[i] as Dictionary<string, object>;
            CumulativeChargeReward cc = new CumulativeChargeReward();
            cc.RewardId = config["id"].ToString();
            // The threshold comes from the lv key and is stored in RMBNumber, so the label appends
            // the money_type text to a level.
            cc.RMBNumber = DataSingleton<StaffLevelUpMgr>.instance._GetValueByPropertyName(config["id"].ToString(), StaffLevelUpKey.lv.ToString());
            cc.RMBNumberLable = cc.RMBNumber + DataSingleton<LocalizationMgr>.instance.GetValue("money_type");
            string itemsString = DataSingleton<StaffLevelUpMgr>.instance._GetValueByPropertyName(config["id"].ToString(), ActivityRewardKey.rewards.ToString());
            // The rewards string is ";"-separated cid&amount pairs. For example, "a&10;b&2" gives
            // two items, and a pair lacking "&" throws IndexOutOfRangeException.
            for (int j = 0; j < itemsString.Split(';').Length; j++)
            {
                BaseItemContext bic = new BaseItemContext();
                string itemString = itemsString.Split(';')[j].Split('&')[0];
                bic.CID = itemString;
                bic.Amount = itemsString.Split(';')[j].Split('&')[1];
                bic.press = OnPressItem;
                bic.pressUp = OnPressUpItem;
                cc.RewardList.Add(bic);
            }
            // Each known state sets exactly one flag to true; an unrecognized state leaves all
            // four untouched.
            switch (config["state"].ToString())
            {
                case "0":
                    cc.CanGetReward = true;
                    cc.NoGetReward = false;
                    cc.GotReward = false;
                    cc.ExpiredReward = false;
                    break;
                case "1":
                    cc.CanGetReward = false;
                    cc.NoGetReward = false;
                    cc.GotReward = true;
                    cc.ExpiredReward = false;
                    break;
                case "2":
                    cc.CanGetReward = false;
                    cc.NoGetReward = true;
                    cc.GotReward = false;
                    cc.ExpiredReward = false;
                    break;
                case "3":
                    cc.CanGetReward = false;
                    cc.NoGetReward = false;
                    cc.GotReward = false;
                    cc.ExpiredReward = true;
                    break;
            }
            tempData.Add(cc);
        }
        // Fills RewardList through a coroutine at delay 0, replacing what the bind put there
        // before.
        StartCoroutine(Tools.DelayCopyContextList(tempData, staffLevelUpContext.RewardList, 0));
    }


    /// <summary>
    /// Press handlers given to every reward item built in BindStaffLevelUpData.
    /// </summary>
    void OnPressItem(BaseItemContext bic)
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, bic.CID + string.Empty,
            PressDirection.Top, PressShowType.Custom);
    }

    void OnPressUpItem()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty,
            PressDirection.Top, PressShowType.Custom);
    }
    void Start()
    {
    }
    /// <summary>
    /// Recomputes the countdown every frame, with no throttle.
    /// </summary>
    void Update()
    {
        staffLevelUpContext.UpdateTime = Tools.To24SpanTime();
    }
}
