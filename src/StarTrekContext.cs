/*
 * Holds the bindable state of the star trek page: two activity entries, main and assist hero
 * collections, lock flags and level texts for two slots, a fight value, remaining plays, reward
 * popup text and an open-time flag. Each value lives in an EZData Property or Collection and is
 * exposed both for binding and through plain accessors that call GetValue and SetValue. The two
 * click handlers hand off to MainPageMgr. One opens the hero change page and the other opens the
 * star detail page for the star trek page's current activity.
 */
using EZData;

public class StarTrekContext : Context
{
    private readonly Collection<HeroBottomCtx> _privateHeroCollection = new Collection<HeroBottomCtx>(false);
    private readonly Collection<HeroBottomCtx> _privateAssistHeroCollection = new Collection<HeroBottomCtx>(false);

    private readonly Property<bool> _privateIsLock4Property = new Property<bool>();
    private readonly Property<string> _privateLockLevel4Property = new Property<string>();
    private readonly Property<bool> _privateIsLock5Property = new Property<bool>();
    private readonly Property<string> _privateLockLevel5Property = new Property<string>();
    private readonly Property<string> _privateFightValProperty = new Property<string>();
    private readonly Property<string> _privateRemainPlayTimeProperty = new Property<string>();
    private readonly Property<string> _privateEquipNameProperty = new Property<string>();
    private readonly Property<string> _privateEquipDescriptProperty = new Property<string>();
    private readonly Property<bool> _privateIsShowRewardInfoProperty = new Property<bool>();

    /// <summary>
    /// Both activity entries are created here, and the private setters with no other assignment
    /// keep them fixed, so bindings to item1 and item2 see the same objects for the context's
    /// lifetime.
    /// </summary>
    public StarTrekContext()
    {
        item1 = new ActivityInforContext();
        item2 = new ActivityInforContext();
    }

    public ActivityInforContext item1 { get; private set; }

    public ActivityInforContext item2 { get; private set; }

    public Collection<HeroBottomCtx> HeroCollection
    {
        get { return _privateHeroCollection; }
    }

    public Collection<HeroBottomCtx> AssistHeroCollection
    {
        get { return _privateAssistHeroCollection; }
    }

    /// <summary>
    /// IsLock4 and LockLevel4 are separate values, and nothing here keeps the text in step with the
    /// flag, so callers set both; the same holds for IsLock5 and LockLevel5.
    /// </summary>
    public Property<bool> IsLock4Property
    {
        get { return _privateIsLock4Property; }
    }

    public bool IsLock4
    {
        get { return IsLock4Property.GetValue(); }
        set { IsLock4Property.SetValue(value); }
    }

    public Property<string> LockLevel4Property
    {
        get { return _privateLockLevel4Property; }
    }

    public string LockLevel4
    {
        get { return LockLevel4Property.GetValue(); }
        set { LockLevel4Property.SetValue(value); }
    }

    public Property<bool> IsLock5Property
    {
        get { return _privateIsLock5Property; }
    }

    public bool IsLock5
    {
        get { return IsLock5Property.GetValue(); }
        set { IsLock5Property.SetValue(value); }
    }

    public Property<string> LockLevel5Property
    {
        get { return _privateLockLevel5Property; }
    }

    public string LockLevel5
    {
        get { return LockLevel5Property.GetValue(); }
        set { LockLevel5Property.SetValue(value); }
    }

    public Property<string> FightValProperty
    {
        get { return _privateFightValProperty; }
    }

    public string FightVal
    {
        get { return FightValProperty.GetValue(); }
        set { FightValProperty.SetValue(value); }
    }

    public void OnClickTeam()
    {
        MonoSingleton<MainPageMgr>.instance.BringHeroChangePage(true, PosType.pos);
    }

    public Property<string> RemainPlayTimeProperty
    {
        get { return _privateRemainPlayTimeProperty; }
    }

    /// <summary>
    /// Separate from StarDetailContext.RemainPlayTime; each page's context keeps its own copy of
    /// this text.
    /// </summary>
    public string RemainPlayTime
    {
        get { return RemainPlayTimeProperty.GetValue(); }
        set { RemainPlayTimeProperty.SetValue(value); }
    }

    public Property<string> EquipNameProperty
    {
        get { return _privateEquipNameProperty; }
    }

    public string EquipName
    {
        get { return EquipNameProperty.GetValue(); }
        set { EquipNameProperty.SetValue(value); }
    }

    public Property<string> EquipDescriptProperty
    {
        get { return _privateEquipDescriptProperty; }
    }

    public string EquipDescript
    {
        get { return EquipDescriptProperty.GetValue(); }
        set { EquipDescriptProperty.SetValue(value); }
    }

    public Property<bool> IsShowRewardInfoProperty
    {
        get { return _privateIsShowRewardInfoProperty; }
    }

    public bool IsShowRewardInfo
    {
        get { return IsShowRewardInfoProperty.GetValue(); }
        set { IsShowRewardInfoProperty.SetValue(value); }
    }

    private readonly Property<bool> _privateisInOpenTimeProperty = new Property<bool>();

    public Property<bool> isInOpenTimeProperty
    {
        get { return _privateisInOpenTimeProperty; }
    }

    /// <summary>
    /// Only a stored flag: nothing in this class reads it, and OnClickFight opens the detail page
    /// whatever its value.
    /// </summary>
    public bool isInOpenTime
    {
        get { return isInOpenTimeProperty.GetValue(); }
        set { isInOpenTimeProperty.SetValue(value); }
    }

    public void OnClickFight()
    {
        // Reads ActivityId from the star trek page at click time, so the detail page opens for
        // whatever activity that page last stored.
        MonoSingleton<MainPageMgr>.instance.BringPageStarDetail(true, MonoSingleton<MainPageMgr>.instance.Context.pageStarTrek.ActivityId);
    }
}
