/*
 * Fills a daily-consumption activity panel: a context holds the description, activity time,
 * single-recharge text and reward tiers, and a page fills it. BindSingleDataReward sets the header
 * fields from UserPayActivityMgr and ActivityRewardMgr, then calls BindData. BindData turns each
 * state-ordered entry into a CumulativeChargeReward and copies the list into RewardList. The full
 * bind runs in OnPreBringIn and on the OnBuyIAP message. ChangeDRXFReward reruns only BindData and
 * leaves the header text as it is.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 每日充值
/// </summary>
public class SingleDayConsumptionContext : EZData.Context
{
    private readonly EZData.Property<string> _privateContentProperty = new EZData.Property<string>();

    private readonly EZData.Property<string> _privateAcitivityTimeProperty = new EZData.Property<string>();

    private readonly EZData.Property<string> _privateSingleRechargeProperty = new EZData.Property<string>();

    private readonly EZData.Collection<CumulativeChargeReward> _privateRewardList = new EZData.Collection<CumulativeChargeReward>(false);

    public EZData.Property<string> ContentProperty
    {
        get { return this._privateContentProperty; }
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
    
    public EZData.Property<string> SingleRechargeProperty
    {
        get { return this._privateSingleRechargeProperty; }
    }
    
    public string SingleRecharge
    {
        get
        {
            return this.SingleRechargeProperty.GetValue();
        }
        set
        {
            this.SingleRechargeProperty.SetValue(value);
        }
    }
    
    public EZData.Collection<CumulativeChargeReward> RewardList
    {
        get { return this._privateRewardList; }
    }

    /// <summary>
    /// Only navigates to the purchase page; the page rebinds when the OnBuyIAP message arrives.
    /// </summary>
    public void OnClickRecharge()
    {
        MonoSingleton<ModuleGuide>.instance.GotoPage("PageIAP");
    }
}

public class PageSingleDayConsumption : ChildTweenPage
{
    private SingleDayConsumptionContext singleDayConsumptionContext;
	public UIScrollView usv;
    /// <summary>
    /// Each listener added here must match a removal in OnDestroy.
    /// </summary>
    public override void OnAwake()
    {
        base.OnAwake();
        singleDayConsumptionContext = new SingleDayConsumptionContext();
        itemData.SetContext(singleDayConsumptionContext);        
        Messenger<string>.AddListener("ChangeDRXFReward", ChangeDRXFReward);
        Messenger.AddListener("OnBuyIAP", BindSingleDataReward);
    }

    void OnDestroy()
    {
        Messenger<string>.RemoveListener("ChangeDRXFReward", ChangeDRXFReward);
        Messenger.RemoveListener("OnBuyIAP", BindSingleDataReward);
    }

    /// <summary>
    /// Rebuilds the whole reward list rather than a single entry.
    /// </summary>
    private void ChangeDRXFReward(string Ids)
    {
        BindData();
    }
   
    public override void OnPreBringIn()
    {
        base.OnPreBringIn();
        BindSingleDataReward();
    }
    private void BindSingleDataReward()
    {
        string descrip = DataSingleton<UserPayActivityMgr>.instance.GetDataByAcitivityType("type_activity_mrxf").descrip;
        singleDayConsumptionContext.Content = descrip;
        singleDayConsumptionContext.AcitivityTime = DataSingleton<ActivityRewardMgr>.instance.DRXHActivityTime;
        singleDayConsumptionContext.SingleRecharge = DataSingleton<ActivityRewardMgr>.instance.DRXHDiamonds;
        BindData();
    }

    private void BindData()
    {
        List<CumulativeChargeReward> tempData = new List<CumulativeChargeReward>();
        // Entries arrive in the order Tools.GetOrderListByState gives. Each entry must be a
        // dictionary with id and state keys.
        List<object> list = Tools.GetOrderListByState(DataSingleton<ActivityRewardMgr>.instance.DRXHRewardList);
        for (int i = 0; i < list.Count; i++)
        {
            Dictionary<string, object> config = list[i] as Dictionary<string, object>;
            CumulativeChargeReward cc = new CumulativeChargeReward();
            cc.RewardId = config["id"].ToString();
            // The threshold and reward strings are looked up by id in ActivityRewardMgr, not read
            // from the entry itself.
            cc.RMBNumber = DataSingleton<ActivityRewardMgr>.instance._GetValueByPropertyName(config["id"].ToString(), ActivityRewardKey.number.ToString());
            cc.RMBNumberLable = cc.RMBNumber + DataSingleton<LocalizationMgr>.instance.GetValue("money_type");
            string itemsString = DataSingleton<ActivityRewardMgr>.instance._GetValueByPropertyName(config["id"].ToString(), ActivityRewardKey.rewards.ToString());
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
            // Each known state sets exactly one of the four flags to true. An unrecognized state
            // leaves all four untouched.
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
        // Fills RewardList through a coroutine at delay 0, then resets the scroll view if one is
        // assigned.
        StartCoroutine(Tools.DelayCopyContextList(tempData, singleDayConsumptionContext.RewardList, 0));
        if (usv)
        {
            usv.ResetPosition();
        }

    }


    /// <summary>
    /// Press handlers given to every reward item built in BindData.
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

	void Update()
	{
	}
}
