/*
 * Holds the bindable state and click handlers for a daily-benefits panel split into function tabs
 * and day tabs. SevenGoodMannersContext exposes the collections and properties the UI binds to.
 * FunctionTag and DateTag are the per-tab item contexts, and their handlers read and write the
 * current FunctionID and DayID kept on MainPageMgr's pageSevenGoodManners. Claims, day switches
 * and purchases all go out as request "8913", differing only in the isGet value and whether an id
 * is sent.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// View-model for the panel; each Property pair exposes the EZData property for binding plus a
/// plain getter and setter that read or write its value.
/// </summary>
public class SevenGoodMannersContext : EZData.Context
{
    private readonly EZData.Collection<FunctionTag> _privateFucntionTagList = new EZData.Collection<FunctionTag>(false);
    public EZData.Collection<FunctionTag> FucntionTagList
    {
        get { return _privateFucntionTagList; }
    }
    private readonly EZData.Collection<DateTag> _privateDayTagList = new EZData.Collection<DateTag>(false);
    public EZData.Collection<DateTag> DayTagList
    {
        get { return _privateDayTagList; }
    }

    private readonly EZData.Property<int> _privateBtnStateProperty = new EZData.Property<int>();
    public EZData.Property<int> BtnStateProperty
    {
        get { return _privateBtnStateProperty; }
    }
    public int BtnState
    {
        get { return BtnStateProperty.GetValue(); }
        set { BtnStateProperty.SetValue(value); }
    }
    private readonly EZData.Collection<Reward30Infor> _privateRewardList = new EZData.Collection<Reward30Infor>(false);
    public EZData.Collection<Reward30Infor> RewardList
    {
        get { return _privateRewardList; }
    }
    private readonly EZData.Collection<VipStoreItem> _privateVipMallList = new EZData.Collection<VipStoreItem>(false);
    public EZData.Collection<VipStoreItem> VipMallList
    {
        get { return _privateVipMallList; }
    }
    private readonly EZData.Collection<DailyTaskItem> _privateTeamList = new EZData.Collection<DailyTaskItem>(false);
    public EZData.Collection<DailyTaskItem> TeamList
    {
        get { return _privateTeamList; }
    }
    private readonly EZData.Collection<DailyTaskItem> _privateEMYJ = new EZData.Collection<DailyTaskItem>(false);
    public EZData.Collection<DailyTaskItem> EMYJ
    {
        get { return _privateEMYJ; }
    }
    private readonly EZData.Property<int> _privateFunctionStateProperty = new EZData.Property<int>();
    public EZData.Property<int> FunctionStateProperty
    {
        get { return _privateFunctionStateProperty; }
    }
    public int FunctionState
    {
        get { return FunctionStateProperty.GetValue(); }
        set { FunctionStateProperty.SetValue(value); }
    }
    private readonly EZData.Property<string> _privateBasePriceProperty = new EZData.Property<string>();
    public EZData.Property<string> BasePriceProperty
    {
        get { return _privateBasePriceProperty; }
    }
    public string BasePrice
    {
        get { return BasePriceProperty.GetValue(); }
        set { BasePriceProperty.SetValue(value); }
    }
    private readonly EZData.Property<string> _privateCurrentPriceProperty = new EZData.Property<string>();
    public EZData.Property<string> CurrentPriceProperty
    {
        get { return _privateCurrentPriceProperty; }
    }
    public string CurrentPrice
    {
        get { return CurrentPriceProperty.GetValue(); }
        set { CurrentPriceProperty.SetValue(value); }
    }
    private readonly EZData.Property<string> _privateDayInstructionProperty = new EZData.Property<string>();
    public EZData.Property<string> DayInstructionProperty
    {
        get { return _privateDayInstructionProperty; }
    }
    public string DayInstruction
    {
        get { return DayInstructionProperty.GetValue(); }
        set { DayInstructionProperty.SetValue(value); }
    }
    /// <summary>
    /// Sent as the "id" field by both claim methods; it starts empty, so a request sent before it
    /// is assigned carries an empty id.
    /// </summary>
    public string Ids = string.Empty;

    /// <summary>
    /// Closes the panel by calling MainPageMgr's BringPageSevenGoodManners with false.
    /// </summary>
    public void ClosePlane()
    {
        MainPageMgr.instance.BringPageSevenGoodManners(false,"1","1");
    }

    /// <summary>
    /// Sends the claim request with isGet 1, the item id, and the day currently stored on
    /// pageSevenGoodManners, so the day sent is whatever DateTag.OnClickDay last set.
    /// </summary>
    public void GetDailyReward()
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("isGet", 1);
        dic.Add("id", Ids);
        dic.Add("day", MainPageMgr.instance.Context.pageSevenGoodManners.DayID);
        HttpRequestControl.instance.SendRequest("8913", dic);   
    }
    
    /// <summary>
    /// Sends the same request as GetDailyReward, but only after checking the price against the
    /// player's diamond balance. Both values are parsed with int.Parse, which throws if either
    /// string is empty or not numeric. Example: a CurrentPrice of "300" with 250 diamonds fails the
    /// check and shows the alert, while 300 diamonds sends the request, since equal counts pass.
    /// </summary>
    public void GetSelfMallReward()
    {
        int currentPrice = int.Parse(CurrentPrice);
        int diamNum = int.Parse(DataSingleton<UserMgr>.instance.GetValue(UserKey.diam.ToString()));
        if (currentPrice <= diamNum)
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add("isGet", 1);
            dic.Add("id", Ids);
            dic.Add("day", MainPageMgr.instance.Context.pageSevenGoodManners.DayID);
            HttpRequestControl.instance.SendRequest("8913", dic);
        }
        else
        {
            // Two-button alert offering a recharge; only the confirm button has a handler,
            // OnClickRecharge, and cancel passes null.
            CommonPageMgr.instance.BringAlertPageTwo("提示", "你的的钻石不足，是否要充值？",
            OnClickRecharge, "确定", null, "取消");
        }
    }

    /// <summary>
    /// Routes to the "PageIAP" page through ModuleGuide.
    /// </summary>
    public void OnClickRecharge()
    {
        ModuleGuide.instance.GotoPage("PageIAP");
    }
}
/// <summary>
/// Bindable tab item reused by several pages. Each click handler passes FunctionId to a different
/// page context, so the handler the UI wires up decides which page receives the tab id.
/// </summary>
public class FunctionTag : EZData.Context
{
    private readonly EZData.Property<string> _privateTagNameProperty = new EZData.Property<string>();
    public EZData.Property<string> TagNameProperty
    {
        get { return _privateTagNameProperty; }
    }
    public string TagName
    {
        get { return TagNameProperty.GetValue(); }
        set { TagNameProperty.SetValue(value); }
    }
    private readonly EZData.Property<bool> _privateCurrentStateProperty = new EZData.Property<bool>();
    public EZData.Property<bool> CurrentStateProperty
    {
        get { return _privateCurrentStateProperty; }
    }
    public bool CurrentState
    {
        get { return CurrentStateProperty.GetValue(); }
        set { CurrentStateProperty.SetValue(value);}
    }
    private readonly EZData.Property<string> _privateTabIconProperty = new EZData.Property<string>();
    public EZData.Property<string> TabIconProperty
    {
        get { return _privateTabIconProperty; }
    }
    public string TabIcon
    {
        get { return TabIconProperty.GetValue(); }
        set { TabIconProperty.SetValue(value); }
    }
    /// <summary>
    /// Tab id handed to every click handler below.
    /// </summary>
    public string FunctionId = string.Empty;
    /// <summary>
    /// Ignores a click on the tab that is already active, by comparing with
    /// pageSevenGoodManners.FunctionID, so the panel is not rebuilt for nothing; otherwise
    /// UpdateDailyBenefits switches to this tab.
    /// </summary>
    public void OnclickFunction()
    {   
        if (FunctionId == MainPageMgr.instance.Context.pageSevenGoodManners.FunctionID) return;
        MainPageMgr.instance.Context.pageSevenGoodManners.UpdateDailyBenefits(FunctionId);
    }

    private readonly EZData.Property<Color> _privateBtnColorProperty = new EZData.Property<Color>();
    public EZData.Property<Color> BtnColorProperty
    {
        get { return _privateBtnColorProperty; }
    }
    public Color BtnColor
    {
        get { return BtnColorProperty.GetValue(); }
        set { BtnColorProperty.SetValue(value); }
    }

    /// <summary>
    /// Forwards the tab id to the red-bag page's tag controller; OnClickGetRedBag and OnClickRBRank
    /// below send it to two other handlers on the same page.
    /// </summary>
    public void OnClickRedFunction()
    {
        MainPageMgr.instance.Context.pageRedBagManage.ControllerTag(FunctionId);
    } 

    /// <summary>
    /// Forwards the tab id to pageBaccaratRank's tag handler.
    /// </summary>
    public void OnClickBaccaraRank()
    {
        MainPageMgr.instance.Context.pageBaccaratRank.OnClickTag(FunctionId);
    }

    public void OnClickGetRedBag()
    {
        MainPageMgr.instance.Context.pageRedBagManage.OnClickTagMySendRB(FunctionId);
    }

    public void OnClickRBRank()
    {
        MainPageMgr.instance.Context.pageRedBagManage.OnClickRankTag(FunctionId);
    }
}

/// <summary>
/// Bindable day tab; BgIcon, FontColor and IsReachDay are plain display values with no logic in
/// this class.
/// </summary>
public class DateTag : EZData.Context
{
    private readonly EZData.Property<string> _privateDayNumberProperty = new EZData.Property<string>();
    public EZData.Property<string> DayNumberProperty
    {
        get { return _privateDayNumberProperty; }
    }
    public string DayNumber
    {
        get { return DayNumberProperty.GetValue(); }
        set { DayNumberProperty.SetValue(value); }
    }
    private readonly EZData.Property<string> _privateBgIconProperty = new EZData.Property<string>();
    public EZData.Property<string> BgIconProperty
    {
        get { return _privateBgIconProperty; }
    }
    public string BgIcon
    {
        get { return BgIconProperty.GetValue(); }
        set { BgIconProperty.SetValue(value); }
    }
    private readonly EZData.Property<int> _privateFontColorProperty = new EZData.Property<int>();
    public EZData.Property<int> FontColorProperty
    {
        get { return _privateFontColorProperty; }
    }
    public int FontColor
    {
        get { return FontColorProperty.GetValue(); }
        set { FontColorProperty.SetValue(value); }
    }
    private readonly EZData.Property<bool> _privateIsReachDayProperty = new EZData.Property<bool>();
    public EZData.Property<bool> IsReachDayProperty
    {
        get { return _privateIsReachDayProperty; }
    }
    public bool IsReachDay
    {
        get { return IsReachDayProperty.GetValue(); }
        set { IsReachDayProperty.SetValue(value); }
    }
    /// <summary>
    /// Day id this tab stands for; it is compared with, and copied into,
    /// pageSevenGoodManners.DayID.
    /// </summary>
    public string Day =string.Empty;
    /// <summary>
    /// Requests the data for a different day with isGet "0" (a string, where the claim methods send
    /// the int 1) and no id. It then stores the day as current right away, before any reply, so a
    /// second click on the same tab sends nothing. Clicking the day that is already current does
    /// nothing.
    /// </summary>
    public void OnClickDay()
    {
        if (Day!= MainPageMgr.instance.Context.pageSevenGoodManners.DayID)
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add("isGet", "0");
            dic.Add("day", Day);
            HttpRequestControl.instance.SendRequest("8913", dic);
            MainPageMgr.instance.Context.pageSevenGoodManners.DayID =Day;
        }
    }
}
