/// <summary>
/// Holds the bindable state and the button handlers for the PVP page. Each scalar value pairs a
/// private EZData.Property with a plain property whose getter and setter forward to GetValue and
/// SetValue. Code assigns ordinary values while bound UI watches the Property object. Lists are
/// readonly EZData.Collection fields exposed through getters only. The constructor creates the four
/// PvpItem objects and the rule context, and it is the only place that assigns them. Click handlers
/// either send a server request by code through HttpRequestControl or forward to the pagePvp page
/// registered on MainPageMgr's context.
/// </summary>
public class PagePvpContext : EZData.Context
{

	public PagePvpContext()
	{
        // Created up front so these members are non-null from construction onward.
        MyItem = new PvpItem();
        ChampionItem1 = new PvpItem();
        ChampionItem2 = new PvpItem();
        ChampionItem3 = new PvpItem();

        // The rule page's context is owned by this one and reached through pagePvpRuleContext.
        pagePvpRuleContext = new PagePvpRuleContext();
    }

    /// <summary>
    /// Readonly and exposed through a getter only, so callers can change the contents but never
    /// replace the collection a binding holds.
    /// </summary>
    private readonly EZData.Collection<PvpItem> _privateLeftCollection = new EZData.Collection<PvpItem>(false);
    public EZData.Collection<PvpItem> LeftCollection
    {
        get { return _privateLeftCollection; }
    }

    private readonly EZData.Collection<PvpItem> _privateRightCollection = new EZData.Collection<PvpItem>(false);
    public EZData.Collection<PvpItem> RightCollection
    {
        get { return _privateRightCollection; }
    }

    private readonly EZData.Collection<GodPvpFightLogItem> _privateLogList = new EZData.Collection<GodPvpFightLogItem>(false);
    public EZData.Collection<GodPvpFightLogItem> LogList
    {
        get { return _privateLogList; }
    }
    public void OnClickCloseLog()
    {
        // Forwards to pagePvp, so that page must already be registered on the shared context when
        // this runs.
        MonoSingleton<MainPageMgr>.instance.Context.pagePvp.OnClickCloseLog();
    }
    public void OnClickLog()
    {
        // Only sends request 2070 with no parameters and changes no local state.
        MonoSingleton<HttpRequestControl>.instance.SendRequest("2070", null, true);
    }

    /// <summary>
    /// ChampionItems is a list separate from the three fixed ChampionItem1 to ChampionItem3 objects
    /// below.
    /// </summary>
    private readonly EZData.Collection<PvpItem> _privateChampionItems = new EZData.Collection<PvpItem>(false);
    public EZData.Collection<PvpItem> ChampionItems
    {
        get { return _privateChampionItems; }
    }

    private readonly EZData.Property<string> _privatePvpCdProperty = new EZData.Property<string>();
    public EZData.Property<string> PvpCdProperty
    {
        get { return _privatePvpCdProperty; }
    }
    public string PvpCd
    {
        // Reads and writes go through PvpCdProperty, so anything bound to it sees the new value.
        // The same pattern repeats for every scalar below.
        get { return this.PvpCdProperty.GetValue(); }
        set { this.PvpCdProperty.SetValue(value); }
    }

    private readonly EZData.Property<string> _privatePvpCountProperty = new EZData.Property<string>();
    public EZData.Property<string> PvpCountProperty
    {
        get { return _privatePvpCountProperty; }
    }
    public string PvpCount
    {
        // Counts, cooldowns and times are held as strings, so callers must format numbers before
        // assigning them.
        get { return this.PvpCountProperty.GetValue(); }
        set { this.PvpCountProperty.SetValue(value); }
    }

    private readonly EZData.Property<string> _privatePvpBackTimeProperty = new EZData.Property<string>();
    public EZData.Property<string> PvpBackTimeProperty
    {
        get { return _privatePvpBackTimeProperty; }
    }
    public string PvpBackTime
    {
        get { return this.PvpBackTimeProperty.GetValue(); }
        set { this.PvpBackTimeProperty.SetValue(value); }
    }

    private readonly EZData.Property<bool> _privateIsShowBuyNumberProperty = new EZData.Property<bool>();
    public EZData.Property<bool> IsShowBuyNumberProperty
    {
        get { return _privateIsShowBuyNumberProperty; }
    }
    public bool IsShowBuyNumber
    {
        get { return this.IsShowBuyNumberProperty.GetValue(); }
        set { this.IsShowBuyNumberProperty.SetValue(value); }
    }

    private readonly EZData.Property<bool> _privateIsChampionProperty = new EZData.Property<bool>();
    public EZData.Property<bool> IsChampionProperty
    {
        get { return _privateIsChampionProperty; }
    }
    public bool IsChampion
    {
        get { return this.IsChampionProperty.GetValue(); }
        set { this.IsChampionProperty.SetValue(value); }
    }

    private readonly EZData.Property<string> _privateChampionIconProperty = new EZData.Property<string>();
    public EZData.Property<string> ChampionIconProperty
    {
        get { return _privateChampionIconProperty; }
    }
    public string ChampionIcon
    {
        get { return this.ChampionIconProperty.GetValue(); }
        set { this.ChampionIconProperty.SetValue(value); }
    }

    private readonly EZData.Property<string> _privateChampionLvProperty = new EZData.Property<string>();
    public EZData.Property<string> ChampionLvProperty
    {
        get { return _privateChampionLvProperty; }
    }
    public string ChampionLv
    {
        get { return this.ChampionLvProperty.GetValue(); }
        set { this.ChampionLvProperty.SetValue(value); }
    }
    /// <summary>
    /// The private setter keeps outside code from swapping the object the page is bound to; only
    /// the constructor assigns it.
    /// </summary>
    public PvpItem MyItem { private set; get; }

    private readonly EZData.Property<string> _privateChampionNameProperty = new EZData.Property<string>();
    public EZData.Property<string> ChampionNameProperty
    {
        get { return _privateChampionNameProperty; }
    }
    public string ChampionName
    {
        get { return this.ChampionNameProperty.GetValue(); }
        set { this.ChampionNameProperty.SetValue(value); }
    }

    private readonly EZData.Property<string> _privateFightValProperty = new EZData.Property<string>();
    public EZData.Property<string> FightValProperty
    {
        get { return _privateFightValProperty; }
    }
    public string FightVal
    {
        get { return this.FightValProperty.GetValue(); }
        set { this.FightValProperty.SetValue(value); }
    }

    /// <summary>
    /// Three separate HeroBottomCtx collections, each starting as its own empty list.
    /// </summary>
    private readonly EZData.Collection<HeroBottomCtx> _privateHeroIconCollection = new EZData.Collection<HeroBottomCtx>(false);
    public EZData.Collection<HeroBottomCtx> HeroIconCollection
    {
        get { return _privateHeroIconCollection; }
    }

    private readonly EZData.Collection<HeroBottomCtx> _privateAddHeroIconCollection = new EZData.Collection<HeroBottomCtx>(false);
    public EZData.Collection<HeroBottomCtx> AddHeroIconCollection
    {
        get { return _privateAddHeroIconCollection; }
    }

    private readonly EZData.Property<bool> _privateIsShowResetBtnProperty = new EZData.Property<bool>();
    public EZData.Property<bool> IsShowResetBtnProperty
    {
        get { return _privateIsShowResetBtnProperty; }
    }
    public bool IsShowResetBtn
    {
        get { return this.IsShowResetBtnProperty.GetValue(); }
        set { this.IsShowResetBtnProperty.SetValue(value); }
    }

    private readonly EZData.Collection<HeroBottomCtx> _privateHeroItemCollection = new EZData.Collection<HeroBottomCtx>(false);
    public EZData.Collection<HeroBottomCtx> HeroItemCollection
    {
        get { return _privateHeroItemCollection; }
    }

    private readonly EZData.Property<bool> _privateIsShowTeamInfoProperty = new EZData.Property<bool>();
    public EZData.Property<bool> IsShowTeamInfoProperty
    {
        get { return _privateIsShowTeamInfoProperty; }
    }
    public bool IsShowTeamInfo
    {
        get { return this.IsShowTeamInfoProperty.GetValue(); }
        set { this.IsShowTeamInfoProperty.SetValue(value); }
    }

    public PagePvpRuleContext pagePvpRuleContext { private set; get; }

    private readonly EZData.Collection<BaseItemContext> _privateRankRewardList = new EZData.Collection<BaseItemContext>(false);
    public EZData.Collection<BaseItemContext> RankRewardList
    {
        get { return _privateRankRewardList; }
    }

    private readonly EZData.Property<bool> _privateGetReweardStateProperty = new EZData.Property<bool>();
    public EZData.Property<bool> GetReweardStateProperty
    {
        get { return _privateGetReweardStateProperty; }
    }
    public bool GetReweardState
    {
        get { return this.GetReweardStateProperty.GetValue(); }
        set { this.GetReweardStateProperty.SetValue(value); }
    }

    private readonly EZData.Property<string> _privateCangetRewardTipProperty = new EZData.Property<string>();
    public EZData.Property<string> CangetRewardTipProperty
    {
        get { return _privateCangetRewardTipProperty; }
    }
    public string CangetRewardTip
    {
        get { return this.CangetRewardTipProperty.GetValue(); }
        set { this.CangetRewardTipProperty.SetValue(value); }
    }

    private readonly EZData.Property<bool> _privateIsLockSuperise1Property = new EZData.Property<bool>();
    public EZData.Property<bool> IsLockSuperise1Property
    {
        get { return _privateIsLockSuperise1Property; }
    }
    /// <summary>
    /// Each numbered lock flag has a matching string property of the same number, and the two are
    /// set independently.
    /// </summary>
    public bool IsLockSuperise1
    {
        get { return this.IsLockSuperise1Property.GetValue(); }
        set { this.IsLockSuperise1Property.SetValue(value); }
    }

    private readonly EZData.Property<bool> _privateIsLockSuperise2Property = new EZData.Property<bool>();
    public EZData.Property<bool> IsLockSuperise2Property
    {
        get { return _privateIsLockSuperise2Property; }
    }
    public bool IsLockSuperise2
    {
        get { return this.IsLockSuperise2Property.GetValue(); }
        set { this.IsLockSuperise2Property.SetValue(value); }
    }

    private readonly EZData.Property<string> _privateLockSuperise1Property = new EZData.Property<string>();
    public EZData.Property<string> LockSuperise1Property
    {
        get { return _privateLockSuperise1Property; }
    }
    public string LockSuperise1
    {
        get { return this.LockSuperise1Property.GetValue(); }
        set { this.LockSuperise1Property.SetValue(value); }
    }

    private readonly EZData.Property<string> _privateLockSuperise2Property = new EZData.Property<string>();
    public EZData.Property<string> LockSuperise2Property
    {
        get { return _privateLockSuperise2Property; }
    }
    public string LockSuperise2
    {
        get { return this.LockSuperise2Property.GetValue(); }
        set { this.LockSuperise2Property.SetValue(value); }
    }

    public PvpItem ChampionItem1 { private set; get; }
    public PvpItem ChampionItem2 { private set; get; }
    public PvpItem ChampionItem3 { private set; get; }


    /// <summary>
    /// 请求data
    /// </summary>
    public void OnClickRefresh()
    {
        // Sends request 2014 with no parameters. Every request sent from this context passes true
        // as the third argument.
        MonoSingleton<HttpRequestControl>.instance.SendRequest("2014", null, true);
    }

    /// <summary>
    /// 攻击 队伍
    /// </summary>
    public void OnClickAttackTeam()
    {
        // Attack and defence both open the team page with PosType.defpos; only the third argument
        // differs, true here and false in OnClickDefTeam.
        MonoSingleton<MainPageMgr>.instance.BringPvpTeamPage(true, PosType.defpos, true);
    }

    /// <summary>
    /// 防守 队伍
    /// </summary>
    public void OnClickDefTeam()
    {
        MonoSingleton<MainPageMgr>.instance.BringPvpTeamPage(true, PosType.defpos, false);
    }

    /// <summary>
    /// 排行榜
    /// </summary>
    public void OnClickLeaderboard()
    {
        MonoSingleton<HttpRequestControl>.instance.SendRequest("2016", null, true);
    }

    /// <summary>
    /// 敬请期待
    /// </summary>
    public void OnClickNoFunc()
    {
        // Shows a one-button message box with an empty title, the localised not-open text and a 确定
        // button label.
        MonoSingleton<CommonPageMgr>.instance.BringMsgBoxPageOne(string.Empty, DataSingleton<LocalizationMgr>.instance.GetValue("功能暂未开放"), null, "确定", true, true);
    }

    /// <summary>
    /// 商店
    /// </summary>
    public void OnClickStore()
    {
        MonoSingleton<HttpRequestControl>.instance.SendRequest("2040", null, true);
    }


    /// <summary>
    /// 规则
    /// </summary>
    public void OnClickInfo()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pagePvp.OnClickInfo(true);
    }

    /// <summary>
    /// 冠军
    /// </summary>
    public void OnClickChampionPage()
    {
        // The champion and match views share one page method, called with false here and true in
        // OnClickMatchPage.
        MonoSingleton<MainPageMgr>.instance.Context.pagePvp.BringMatchOrChampionPage(false);
    }

    /// <summary>
    /// 匹配
    /// </summary>
    public void OnClickMatchPage()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pagePvp.BringMatchOrChampionPage(true);
    }
    public void OnClickBuyPvpTime()
    {
        // Buying attempts and resetting the cooldown are both handled by pagePvp; this context
        // keeps no state for them.
        MonoSingleton<MainPageMgr>.instance.Context.pagePvp.OnClickBuyPvpTime();
    }

    public void OnClickResetPvpCD()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pagePvp.OnClickResetPvpCD();
    }


    /// <summary>
    /// 获取排名宝箱奖励
    /// </summary>
    public void OnClickGetChestReward()
    {
        // Pvp50State picks the action: 0 opens the chest panel locally, and 1 sends request 2067.
        // Any other value, null included, does nothing.
        if (DataSingleton<RankRewardMgr>.instance.Pvp50State == "0")
        {
            MonoSingleton<MainPageMgr>.instance.Context.pagePvp.OpenRankChest(true);
        }
        else if (DataSingleton<RankRewardMgr>.instance.Pvp50State == "1")
        {
            MonoSingleton<HttpRequestControl>.instance.SendRequest("2067", null, true);
        }
    }

    public void OnClickMask()
    {
        // Clicking the mask closes the chest panel opened by the 0 branch of
        // OnClickGetChestReward.
        MonoSingleton<MainPageMgr>.instance.Context.pagePvp.OpenRankChest(false);
    }
}
