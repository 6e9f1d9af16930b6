/*
 * Bound contexts for the rob feature's panels: ship rows, another player's ship, the out-ship
 * setup, the fight confirmation and the selectable resources. Most buttons only forward to the rob
 * page that MainPageMgr.Context.pageRob points to, so that page has to be registered before any of
 * them is clicked. MyRobShipItem differs: its collect, instant-finish and detail buttons build
 * requests 2109 and 2108 themselves. Both of its collect paths also record the chosen ship on
 * UserRobMgr first. Each Copy override copies its own fields and then calls base.Copy.
 */
using EZData;
using System;
using System.Collections.Generic;

/// <summary>
/// Another player's ship. It reuses every MyRobShipItem field and adds a name, a level and a
/// remaining rob count. Its Level hides MyRobShipItem.Level, so the two are separate properties:
/// Copy sets this one, and base.Copy sets the inherited one.
/// </summary>
public class OtherRobShipInfo : MyRobShipItem
{
    //剩余掠夺次数
    private readonly EZData.Property<string> _privateRemainRobTimesProperty = new EZData.Property<string>();
    public EZData.Property<string> RemainRobTimesProperty
    {
        get { return this._privateRemainRobTimesProperty; }

    }

    public string RemainRobTimes
    {
        get { return this.RemainRobTimesProperty.GetValue(); }

        set { this.RemainRobTimesProperty.SetValue(value); }

    }

    private readonly EZData.Property<string> _privateNameProperty = new EZData.Property<string>();
    public EZData.Property<string> NameProperty
    {
        get { return this._privateNameProperty; }

    }

    public string Name
    {
        get { return this.NameProperty.GetValue(); }

        set { this.NameProperty.SetValue(value); }

    }

    private readonly EZData.Property<string> _privateLevelProperty = new EZData.Property<string>();
    public EZData.Property<string> LevelProperty
    {
        get { return this._privateLevelProperty; }

    }

    public string Level
    {
        get { return this.LevelProperty.GetValue(); }

        set { this.LevelProperty.SetValue(value); }

    }

    public void OnClickRob()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageRob.OnClickRob();
    }

    public override void Copy(BaseUnitContext source)
    {
        // The cast throws unless source is an OtherRobShipInfo; base.Copy then casts it again as
        // MyRobShipItem to copy the shared fields.
        var s = (OtherRobShipInfo)source;
        this.RemainRobTimes = s.RemainRobTimes;
        this.Name = s.Name;
        this.Level = s.Level;
        base.Copy(source);
    }
    /// <summary>
    /// The three OnClickHide methods in this file, like the one in RobRuleContext, all end in the
    /// same pageRob.OnClickHide call.
    /// </summary>
    public void OnClickHide()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageRob.OnClickHide();
    }
}

/// <summary>
/// Fight confirmation panel: the heroes shown and their fight value, with Fight, Cancel and Hide
/// forwarded unchanged to the rob page.
/// </summary>
public class RobFightInfo : Context
{
    private readonly EZData.Collection<BountyTaskHeroItem> _privateHeros = new EZData.Collection<BountyTaskHeroItem>(false);
    public EZData.Collection<BountyTaskHeroItem> Heros
    {
        get { return this._privateHeros; }

    }

    private readonly EZData.Property<string> _privateFightValProperty = new EZData.Property<string>();
    public EZData.Property<string> FightValProperty
    {
        get { return this._privateFightValProperty; }

    }

    public string FightVal
    {
        get { return this.FightValProperty.GetValue(); }

        set { this.FightValProperty.SetValue(value); }

    }

    public void OnClickFight()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageRob.OnClickFight();
    }
    public void OnClickCancel()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageRob.OnClickCancel();
    }

    public void OnClickHide()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageRob.OnClickHide();
    }
}

/// <summary>
/// A selectable resource entry, as held in OutShipInfo.RobRess.
/// </summary>
public class RobResourceItem : BaseItemContext
{
    private readonly EZData.Property<int> _privateResTypeProperty = new EZData.Property<int>();
    public EZData.Property<int> ResTypeProperty
    {
        get { return this._privateResTypeProperty; }

    }

    public int ResType
    {
        get { return this.ResTypeProperty.GetValue(); }

        set { this.ResTypeProperty.SetValue(value); }

    }

    public void OnClickSelect()
    {
        // Passes itself so the rob page receives the picked entry, unlike the other forwarders
        // here, which pass nothing or an index.
        MonoSingleton<MainPageMgr>.instance.Context.pageRob.OnClickSelect(this);
    }

    public override void Copy(BaseUnitContext source)
    {
        // Only ResType is added at this level; everything else is left to BaseItemContext.Copy.
        var s = (RobResourceItem)source;
        this.ResType = s.ResType;
        base.Copy(source);
    }

}

/// <summary>
/// Out-ship panel state: cost in hours, a numeric Scale with its display text ScaleTex, the chosen
/// heroes and their fight value, diamond and gold costs as text, an icon and the RobRess choices.
/// </summary>
public class OutShipInfo : Context
{
    /// <summary>
    /// A plain field, not an EZData property, so changing it updates no binding.
    /// </summary>
    public int cid;

    private readonly EZData.Property<string> _privateCostHoursProperty = new EZData.Property<string>();
    public EZData.Property<string> CostHoursProperty
    {
        get { return this._privateCostHoursProperty; }

    }

    public string CostHours
    {
        get { return this.CostHoursProperty.GetValue(); }

        set { this.CostHoursProperty.SetValue(value); }

    }

    private readonly EZData.Property<int> _privateScaleProperty = new EZData.Property<int>();
    public EZData.Property<int> ScaleProperty
    {
        get { return this._privateScaleProperty; }

    }

    /// <summary>
    /// Scale and ScaleTex are set separately; nothing here derives one from the other.
    /// </summary>
    public int Scale
    {
        get { return this.ScaleProperty.GetValue(); }

        set { this.ScaleProperty.SetValue(value); }

    }

    private readonly EZData.Property<string> _privateScaleTexProperty = new EZData.Property<string>();
    public EZData.Property<string> ScaleTexProperty
    {
        get { return this._privateScaleTexProperty; }

    }

    public string ScaleTex
    {
        get { return this.ScaleTexProperty.GetValue(); }

        set { this.ScaleTexProperty.SetValue(value); }

    }

    private readonly EZData.Collection<BountyTaskHeroItem> _privateHeros = new EZData.Collection<BountyTaskHeroItem>(false);
    public EZData.Collection<BountyTaskHeroItem> Heros
    {
        get { return this._privateHeros; }

    }

    private readonly EZData.Property<string> _privateFightValProperty = new EZData.Property<string>();
    public EZData.Property<string> FightValProperty
    {
        get { return this._privateFightValProperty; }

    }

    public string FightVal
    {
        get { return this.FightValProperty.GetValue(); }

        set { this.FightValProperty.SetValue(value); }

    }

    private readonly EZData.Property<string> _privateCostDiamProperty = new EZData.Property<string>();
    public EZData.Property<string> CostDiamProperty
    {
        get { return this._privateCostDiamProperty; }

    }

    /// <summary>
    /// Text here, while MyRobShipItem.CostDiam is an int.
    /// </summary>
    public string CostDiam
    {
        get { return this.CostDiamProperty.GetValue(); }

        set { this.CostDiamProperty.SetValue(value); }

    }

    private readonly EZData.Property<string> _privateCostGoldProperty = new EZData.Property<string>();
    public EZData.Property<string> CostGoldProperty
    {
        get { return this._privateCostGoldProperty; }

    }

    public string CostGold
    {
        get { return this.CostGoldProperty.GetValue(); }

        set { this.CostGoldProperty.SetValue(value); }

    }

    private readonly EZData.Property<string> _privateIconProperty = new EZData.Property<string>();
    public EZData.Property<string> IconProperty
    {
        get { return this._privateIconProperty; }

    }

    public string Icon
    {
        get { return this.IconProperty.GetValue(); }

        set { this.IconProperty.SetValue(value); }

    }


    private readonly EZData.Collection<RobResourceItem> _privateRobRess = new EZData.Collection<RobResourceItem>(false);
    public EZData.Collection<RobResourceItem> RobRess
    {
        get { return this._privateRobRess; }

    }

    public void OnClickMaxScale()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageRob.OnClickMaxScale();
    }

    public void OnClickRandomScale()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageRob.OnClickRandomScale();
    }

    /// <summary>
    /// Calls OnClickInnerOutShip, not the OnClickOutShip(index) that MyRobShipItem uses, so this
    /// panel's button and a row's out-ship button take different routes into the rob page.
    /// </summary>
    public void OnClickOutShip()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageRob.OnClickInnerOutShip();
    }

    public void OnClickHide()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageRob.OnClickHide();
    }
}


/// <summary>
/// One ship row of the player's, as listed in PageRobContext.MyShips; the same type backs
/// PageRobContext.myInfo and is the base of OtherRobShipInfo. Plain fields such as id, index and
/// CostDiam carry request data and are not bound, while the EZData properties drive the view.
/// </summary>
public class MyRobShipItem : BaseUnitContext
{
    public Int64 startTime;
    public int hours;
    /// <summary>
    /// id is sent as shipId in requests 2108 and 2109; index is the value written to
    /// UserRobMgr.getCurShip and passed to the rob page's OnClickOutShip.
    /// </summary>
    public int id;
    public int index;
    public int cid;
    /// <summary>
    /// An int diamond price. OnClickCostGet passes it to the limit check as it is and appends
    /// string.Empty to show it, so 30 is displayed as "30".
    /// </summary>
    public int CostDiam;

    private readonly EZData.Property<bool> _privateHaveLogProperty = new EZData.Property<bool>();
    public EZData.Property<bool> HaveLogProperty
    {
        get { return this._privateHaveLogProperty; }

    }

    public bool HaveLog
    {
        get { return this.HaveLogProperty.GetValue(); }

        set { this.HaveLogProperty.SetValue(value); }

    }

    private readonly EZData.Property<bool> _privateIsDoubleProperty = new EZData.Property<bool>();
    public EZData.Property<bool> IsDoubleProperty
    {
        get { return this._privateIsDoubleProperty; }

    }

    public bool IsDouble
    {
        get { return this.IsDoubleProperty.GetValue(); }

        set { this.IsDoubleProperty.SetValue(value); }

    }

    private readonly EZData.Property<string> _privateIconProperty = new EZData.Property<string>();
    public EZData.Property<string> IconProperty
    {
        get { return this._privateIconProperty; }

    }

    public string Icon
    {
        get { return this.IconProperty.GetValue(); }

        set { this.IconProperty.SetValue(value); }

    }

    private readonly EZData.Property<int> _privateStateProperty = new EZData.Property<int>();
    public EZData.Property<int> StateProperty
    {
        get { return this._privateStateProperty; }

    }

    public int State
    {
        get { return this.StateProperty.GetValue(); }

        set { this.StateProperty.SetValue(value); }

    }

    private readonly EZData.Property<float> _privateRemainResProcessProperty = new EZData.Property<float>();
    public EZData.Property<float> RemainResProcessProperty
    {
        get { return this._privateRemainResProcessProperty; }

    }

    public float RemainResProcess
    {
        get { return this.RemainResProcessProperty.GetValue(); }

        set { this.RemainResProcessProperty.SetValue(value); }

    }

    private readonly EZData.Property<string> _privateRemainResProperty = new EZData.Property<string>();
    public EZData.Property<string> RemainResProperty
    {
        get { return this._privateRemainResProperty; }

    }

    public string RemainRes
    {
        get { return this.RemainResProperty.GetValue(); }

        set { this.RemainResProperty.SetValue(value); }

    }

    private readonly EZData.Property<string> _privateRemainTimeProperty = new EZData.Property<string>();
    public EZData.Property<string> RemainTimeProperty
    {
        get { return this._privateRemainTimeProperty; }

    }

    public string RemainTime
    {
        get { return this.RemainTimeProperty.GetValue(); }

        set { this.RemainTimeProperty.SetValue(value); }

    }

    private readonly EZData.Property<int> _privateResTypeProperty = new EZData.Property<int>();
    public EZData.Property<int> ResTypeProperty
    {
        get { return this._privateResTypeProperty; }

    }

    public int ResType
    {
        get { return this.ResTypeProperty.GetValue(); }

        set { this.ResTypeProperty.SetValue(value); }

    }

    private readonly EZData.Collection<BountyTaskHeroItem> _privateHeros = new EZData.Collection<BountyTaskHeroItem>(false);
    public EZData.Collection<BountyTaskHeroItem> Heros
    {
        get { return this._privateHeros; }

    }

    private readonly EZData.Property<string> _privateHeadProperty = new EZData.Property<string>();
    public EZData.Property<string> HeadProperty
    {
        get { return this._privateHeadProperty; }

    }

    public string Head
    {
        get { return this.HeadProperty.GetValue(); }

        set { this.HeadProperty.SetValue(value); }

    }

    private readonly EZData.Property<string> _privateLevelProperty = new EZData.Property<string>();
    public EZData.Property<string> LevelProperty
    {
        get { return this._privateLevelProperty; }

    }

    public string Level
    {
        get { return this.LevelProperty.GetValue(); }

        set { this.LevelProperty.SetValue(value); }

    }

    private readonly EZData.Property<string> _privateFightValProperty = new EZData.Property<string>();
    public EZData.Property<string> FightValProperty
    {
        get { return this._privateFightValProperty; }

    }

    public string FightVal
    {
        get { return this.FightValProperty.GetValue(); }

        set { this.FightValProperty.SetValue(value); }

    }

    private readonly EZData.Collection<GodPvpFightLogItem> _privateLogs = new EZData.Collection<GodPvpFightLogItem>(false);
    public EZData.Collection<GodPvpFightLogItem> Logs
    {
        get { return this._privateLogs; }

    }

    public void OnClickGetRes()
    {
        // Both values are stored before SendRequest, so they are already in place by the time
        // anything handles request 2109.
        DataSingleton<UserRobMgr>.instance.getCurShip = this.index;
        DataSingleton<UserRobMgr>.instance.getCurShipId = this.id;
        // An immediatily value of 0 is what separates a normal collect from the paid path in
        // OnClickCostGet, which sends 1.
        var dic = new Dictionary<string, object>
                        {
                            { "shipId",id },
                          { "immediatily",0 },
                        };
        MonoSingleton<HttpRequestControl>.instance.SendRequest("2109", dic, true);
    }

    public void OnClickCostGet()
    {
        MonoSingleton<CommonPageMgr>.instance.BringMsgPageWithCost(string.Empty,
               DataSingleton<LocalizationMgr>.instance.GetValue("是否花费钻石立即完成？")
               , () =>
               {
                   // UserRobMgr is updated only inside this callback, so a dialog that is never
                   // confirmed leaves the stored ship selection unchanged.
                   MonoSingleton<CommonPageMgr>.instance.BringCostLimit(CommonPageMgr.CostLimitType.diamLimit, CostDiam, () =>
                {
                    DataSingleton<UserRobMgr>.instance.getCurShip = this.index;
                    DataSingleton<UserRobMgr>.instance.getCurShipId = this.id;
                    var dic = new Dictionary<string, object>
                        {
                            { "shipId",id },
                           { "immediatily",1 },
                        };
                    MonoSingleton<HttpRequestControl>.instance.SendRequest("2109", dic, true);
                }, string.Empty);
               },
               DataSingleton<LocalizationMgr>.instance.GetValue("确定"), null,
                 DataSingleton<LocalizationMgr>.instance.GetValue("取消"), false,
                "2", CostDiam+string.Empty);
    }

    public void OnClickOutShip()
    {
        // Passes index rather than this, unlike OnPressItem.
        MonoSingleton<MainPageMgr>.instance.Context.pageRob.OnClickOutShip(this.index);
    }

    public void OnClickDetailInfo()
    {
        var dic = new Dictionary<string, object>
        {
            { "shipId",id }
        };
        // The detail request sends only shipId and leaves UserRobMgr's current-ship fields
        // untouched.
        MonoSingleton<HttpRequestControl>.instance.SendRequest("2108", dic, true);
    }

    public void OnPressItem()
    {
        // A press hands this item over, while the release handler below passes nothing.
        MonoSingleton<MainPageMgr>.instance.Context.pageRob.OnPressItem(this);
    }
    public void OnPressUpItem()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageRob.OnPressUpItem();
    }
    public override void Copy(BaseUnitContext source)
    {
        // The plain fields are copied one by one here; a new field left out of this list keeps its
        // old value in copies.
        var s = (MyRobShipItem)source;
        this.cid = s.cid;
        this.id = s.id;
        this.index = s.index;
        this.Icon = s.Icon;
        this.ResType = s.ResType;
        this.RemainTime = s.RemainTime;
        this.RemainRes = s.RemainRes;
        this.RemainResProcess = s.RemainResProcess;
        this.State = s.State;
        this.Head = s.Head;
        this.Level = s.Level;
        this.hours = s.hours;
        this.startTime = s.startTime;
        this.FightVal = s.FightVal;
        this.IsDouble = s.IsDouble;
        this.HaveLog = s.HaveLog;
        this.CostDiam = s.CostDiam;
        // Logs and Heros are filled through Tools.CopyContextList into this item's own readonly
        // collections, so the collection objects are never shared with the source.
        Tools.CopyContextList(s.Logs, this.Logs);
        Tools.CopyContextList(s.Heros, this.Heros);
        base.Copy(source);
    }
}
