/*
 * Holds the bindable state of the star detail page: the drop list, the five difficulty entries,
 * the current stage in missionInfoCtx, play and sweep counts, reward popup text, cost, title and
 * two flags. Every value except missionInfoCtx sits in an EZData Property or Collection, exposed
 * both for binding and through plain accessors. Its button handlers check nothing but
 * HaveThreeStar. They forward to the PageStarDetail registered in
 * MainPageMgr.Context.pageStarDetail, which also fills these values.
 */
using EZData;

public class StarDetailContext : Context
{
    private readonly Collection<ActiveRewardItemContext> _privateRewardList = new Collection<ActiveRewardItemContext>(false);

    /// <summary>
    /// Created once in the constructor. The setter is private and nothing shown reassigns it, so
    /// references to it stay valid for the context's lifetime.
    /// </summary>
    public PageActivityLevelItemContext missionInfoCtx { get; private set; }

    private readonly global::EZData.Property<string> _privateRemainPlayTimeProperty = new global::EZData.Property<string>();

    public StarDetailContext()
    {
        missionInfoCtx = new PageActivityLevelItemContext();
    }

    public Collection<ActiveRewardItemContext> RewardList
    {
        get { return _privateRewardList; }
    }

    public Property<string> RemainPlayTimeProperty
    {
        get { return _privateRemainPlayTimeProperty; }
    }

    /// <summary>
    /// Text of the form remaining/daily, for example "2/6", written by
    /// PageStarDetail.RefreshMopUpData.
    /// </summary>
    public string RemainPlayTime
    {
        get { return RemainPlayTimeProperty.GetValue(); }
        set { RemainPlayTimeProperty.SetValue(value); }
    }

    private readonly global::EZData.Property<string> _privateEquipNameProperty = new global::EZData.Property<string>();

    public Property<string> EquipNameProperty
    {
        get { return _privateEquipNameProperty; }
    }

    public string EquipName
    {
        get { return EquipNameProperty.GetValue(); }
        set { EquipNameProperty.SetValue(value); }
    }

    private readonly global::EZData.Property<string> _privateEquipDescriptProperty = new global::EZData.Property<string>();

    public Property<string> EquipDescriptProperty
    {
        get { return _privateEquipDescriptProperty; }
    }

    public string EquipDescript
    {
        get { return EquipDescriptProperty.GetValue(); }
        set { EquipDescriptProperty.SetValue(value); }
    }

    private readonly global::EZData.Property<bool> _privateIsShowRewardInfoProperty = new global::EZData.Property<bool>();

    public Property<bool> IsShowRewardInfoProperty
    {
        get { return _privateIsShowRewardInfoProperty; }
    }

    public bool IsShowRewardInfo
    {
        get { return IsShowRewardInfoProperty.GetValue(); }
        set { IsShowRewardInfoProperty.SetValue(value); }
    }

    private readonly global::EZData.Property<string> _privateCostPowerProperty = new global::EZData.Property<string>();

    public Property<string> CostPowerProperty
    {
        get { return _privateCostPowerProperty; }
    }

    /// <summary>
    /// Stamina cost shown for the current stage. BindItems sets it from the refresh, and centering
    /// a difficulty replaces it with that entry's cost.
    /// </summary>
    public string CostPower
    {
        get { return CostPowerProperty.GetValue(); }
        set { CostPowerProperty.SetValue(value); }
    }

    private readonly Collection<PageActivityLevelItemContext> _privateLevelCollection = new Collection<PageActivityLevelItemContext>(false);

    public Collection<PageActivityLevelItemContext> LevelCollection
    {
        get { return _privateLevelCollection; }
    }

    private readonly global::EZData.Property<bool> _privateHaveThreeStarProperty = new global::EZData.Property<bool>();

    public Property<bool> HaveThreeStarProperty
    {
        get { return _privateHaveThreeStarProperty; }
    }

    /// <summary>
    /// True when UserCkpotMgr reports the current stage as passed; both sweep handlers do nothing
    /// while it is false.
    /// </summary>
    public bool HaveThreeStar
    {
        get { return HaveThreeStarProperty.GetValue(); }
        set { HaveThreeStarProperty.SetValue(value); }
    }

    private readonly global::EZData.Property<string> _privateMaxSweepTimeProperty = new global::EZData.Property<string>();

    public Property<string> MaxSweepTimeProperty
    {
        get { return _privateMaxSweepTimeProperty; }
    }

    /// <summary>
    /// Remaining play count as text. OnClickSweepTen parses it with int.Parse, so it must hold a
    /// number when that button is used.
    /// </summary>
    public string MaxSweepTime
    {
        get { return MaxSweepTimeProperty.GetValue(); }
        set { MaxSweepTimeProperty.SetValue(value); }
    }

    private readonly global::EZData.Property<string> _privateSweepTimeProperty = new global::EZData.Property<string>();

    public Property<string> SweepTimeProperty
    {
        get { return _privateSweepTimeProperty; }
    }

    public string SweepTime
    {
        get { return SweepTimeProperty.GetValue(); }
        set { SweepTimeProperty.SetValue(value); }
    }

    /// <summary>
    /// Forwards without any checks of its own; PageStarDetail.OnClickFight validates the selection,
    /// level, stamina and bag space.
    /// </summary>
    public void OnClickFight()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageStarDetail.OnClickFight();
    }

    /// <summary>
    /// Requests as many runs as MaxSweepTime holds, and PageStarDetail caps each request at 10.
    /// Example: 7 remaining plays request 7 runs, and 14 request 14 but send 10.
    /// </summary>
    public void OnClickSweepTen()
    {
        if (HaveThreeStar)
        {
            MonoSingleton<MainPageMgr>.instance.Context.pageStarDetail.OnClickSweep(int.Parse(MaxSweepTime));
        }
    }

    /// <summary>
    /// Uses the default of one run from PageStarDetail.OnClickSweep.
    /// </summary>
    public void OnClickSweep()
    {
        if (HaveThreeStar)
        {
            MonoSingleton<MainPageMgr>.instance.Context.pageStarDetail.OnClickSweep();
        }
    }

    private readonly global::EZData.Property<string> _privateActivityTitleProperty = new global::EZData.Property<string>();

    public Property<string> ActivityTitleProperty
    {
        get { return _privateActivityTitleProperty; }
    }

    public string ActivityTitle
    {
        get { return ActivityTitleProperty.GetValue(); }
        set { ActivityTitleProperty.SetValue(value); }
    }

    private readonly global::EZData.Property<bool> _privateCanChallengeProperty = new global::EZData.Property<bool>();

    public Property<bool> CanChallengeProperty
    {
        get { return _privateCanChallengeProperty; }
    }

    /// <summary>
    /// Set from remaining plays being greater than zero.
    /// </summary>
    public bool CanChallenge
    {
        get { return CanChallengeProperty.GetValue(); }
        set { CanChallengeProperty.SetValue(value); }
    }
}
