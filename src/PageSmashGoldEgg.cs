/*
 * Runs the smash-gold-egg panel. SmashGoldEggContext holds the button label, remaining-count text,
 * cost and countdown, and it sends request 8904 as either a free or a paid attempt.
 * PageSmashGoldEgg takes that context from MainPageMgr's shared context and stores itself there in
 * Awake. Awake also reads the activity start and duration once, and the countdown is rewritten
 * every frame. Count text and free-attempt state come from StoreMgr and refresh on bring-in and on
 * the BuySmashGoldEggNumberSuccess and UpdateSmashGoldEgg messages.
 */
using UnityEngine;
using System.Collections.Generic;
using EZData;

/// <summary>
/// 砸金蛋
/// </summary>
public class SmashGoldEggContext : EZData.Context
{

    private readonly Property<string> _privateGetBtnNameProperty = new Property<string>();

    private readonly Property<string> _privateLeftNumberProperty = new Property<string>();

    private readonly Property<string> _privateNeedDianProperty = new Property<string>();

    private readonly EZData.Property<bool> _privateHasFreeTimeProperty = new EZData.Property<bool>();

    private readonly EZData.Property<string> _privateUpdateTimeProperty = new EZData.Property<string>();

    public Property<string> GetBtnNameProperty
    {
        get { return this._privateGetBtnNameProperty; }
    }
    
    public string GetBtnName
    {
        get
        {
            return this.GetBtnNameProperty.GetValue();
        }
        set
        {
            this.GetBtnNameProperty.SetValue(value);
        }
    }
    
    public Property<string> LeftNumberProperty
    {
        get { return this._privateLeftNumberProperty; }
    }
    
    public string LeftNumber
    {
        get
        {
            return this.LeftNumberProperty.GetValue();
        }
        set
        {
            this.LeftNumberProperty.SetValue(value);
        }
    }
    
    public Property<string> NeedDianProperty
    {
        get { return this._privateNeedDianProperty; }
    }
    
    public string NeedDian
    {
        get
        {
            return this.NeedDianProperty.GetValue();
        }
        set
        {
            this.NeedDianProperty.SetValue(value);
        }
    }
    
    public EZData.Property<bool> HasFreeTimeProperty
    {
        get { return this._privateHasFreeTimeProperty; }
    }
    
    public bool HasFreeTime
    {
        get
        {
            return this.HasFreeTimeProperty.GetValue();
        }
        set
        {
            this.HasFreeTimeProperty.SetValue(value);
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

    /// <summary>
    /// Closes the panel through MainPageMgr rather than by hiding this page directly.
    /// </summary>
    public void OnClickClosePlane()
    {
        MonoSingleton<MainPageMgr>.instance.BringPageSmashGoldEgg(false);
    }

    /// <summary>
    /// Parses poundsEgg_expend_diam first, so a non-numeric value throws FormatException before
    /// request 8904 is sent with isGet 1.
    /// </summary>
    public void PurchaseSmashEggNumber()
    {
        int needDian = int.Parse(DataSingleton<ConstantMgr>.instance.GetValue("poundsEgg_expend_diam").ToString());
        Dictionary<string, object> smashgoldeggInfo = new Dictionary<string, object>();
        smashgoldeggInfo.Add("isGet",1);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("8904",smashgoldeggInfo);
    }

    /// <summary>
    /// With free attempts left, it sends isGet as the string "3"; otherwise it takes the paid path.
    /// </summary>
    public void GotoSmashGoldEgg()
    {
        // A free-count string that is non-numeric throws here; an empty one counts as no free
        // attempt, as in SetEggTimes.
        if (!string.IsNullOrEmpty(DataSingleton<StoreMgr>.instance.SmashGoldEggNumber) && int.Parse(DataSingleton<StoreMgr>.instance.SmashGoldEggNumber) > 0)
        {
            Dictionary<string, object> config = new Dictionary<string, object>();
            config.Add("isGet", "3");
            MonoSingleton<HttpRequestControl>.instance.SendRequest("8904", config);
        }
        else
        {
            PurchaseSmashEggNumber();
        }
    }
}
public class PageSmashGoldEgg : TweenPage
{
    SmashGoldEggContext smashGoldEggContext;
    /// <summary>
    /// Activity start timestamp and duration, read once in Awake and passed to
    /// Tools.GetNewTimeFormat.
    /// </summary>
    private long startTime;
    private double AddTime;
    /// <summary>
    /// Stores this page as pageSmashGoldEgg on MainPageMgr's context. An activity of type
    /// type_SmashGoldEgg must exist when Awake runs, or reading its starttime fails.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        smashGoldEggContext = MonoSingleton<MainPageMgr>.instance.Context.smashGoldEggContext;
        MonoSingleton<MainPageMgr>.instance.Context.pageSmashGoldEgg = this;
        Messenger.AddListener("BuySmashGoldEggNumberSuccess", BuySmashGoldEggNumberSuccess);
        Messenger.AddListener("UpdateSmashGoldEgg", UpdateSmashGoldEgg);
        startTime = DataSingleton<UserPayActivityMgr>.instance.GetDataByAcitivityType("type_SmashGoldEgg").starttime;
        AddTime = DataSingleton<UserPayActivityMgr>.instance.GetDataByAcitivityType("type_SmashGoldEgg").time;
    }
    void OnDestroy()
    {
        Messenger.RemoveListener("BuySmashGoldEggNumberSuccess", BuySmashGoldEggNumberSuccess);
        Messenger.RemoveListener("UpdateSmashGoldEgg", UpdateSmashGoldEgg);
    }

    /// <summary>
    /// Sets the countdown, cost text and counts before the panel comes in.
    /// </summary>
    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        smashGoldEggContext.UpdateTime = Tools.GetNewTimeFormat(AddTime, startTime);
        smashGoldEggContext.NeedDian = DataSingleton<ConstantMgr>.instance._GetValueByPropertyName("poundsEgg_expend_diam", ConstantKey.values);
        SetEggTimes();
    }
    private void UpdateSmashGoldEgg()
    {
        SetEggTimes();
    }
    private void BuySmashGoldEggNumberSuccess()
    {
        SetEggTimes();
    }

    /// <summary>
    /// Rewrites the countdown text every frame, with no throttle.
    /// </summary>
    void Update()
    {
        smashGoldEggContext.UpdateTime = Tools.GetNewTimeFormat(AddTime, startTime);
    }
    /// <summary>
    /// The count text shows SmashMaxGoldEggNumber, while the free check reads SmashGoldEggNumber.
    /// GetBtnName is set only when a free attempt exists; otherwise it keeps its previous value.
    /// </summary>
    private void SetEggTimes()
    {
        smashGoldEggContext.LeftNumber = DataSingleton<LocalizationMgr>.instance.GetValue("今日剩余开启次数:{0}", DataSingleton<StoreMgr>.instance.SmashMaxGoldEggNumber);
        Debuger.Log("次数:" + DataSingleton<StoreMgr>.instance.SmashMaxGoldEggNumber);
        if (!string.IsNullOrEmpty(DataSingleton<StoreMgr>.instance.SmashGoldEggNumber) && int.Parse(DataSingleton<StoreMgr>.instance.SmashGoldEggNumber) > 0)
        {
            smashGoldEggContext.GetBtnName = DataSingleton<LocalizationMgr>.instance.GetValue("免费开启");
        }
        if (!string.IsNullOrEmpty(DataSingleton<StoreMgr>.instance.SmashGoldEggNumber) && int.Parse(DataSingleton<StoreMgr>.instance.SmashGoldEggNumber) > 0)
        {
            smashGoldEggContext.HasFreeTime = true;
        }
        else
        {
            smashGoldEggContext.HasFreeTime = false;
        }
    }
}
