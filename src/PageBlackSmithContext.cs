/*
 * Root state for the blacksmith page, held in EZData Property or Collection objects. It covers the
 * tab number, display flags, title and info text, the equipment list, a HeroProCtx list and a
 * left-panel position. It also owns one child context per sub-panel, from suits to automatic star
 * raising. Each is built once in the constructor, and private setters stop outside code from
 * swapping them. The click handlers do no work of their own; each forwards to the blacksmith page
 * reached through the MainPageMgr singleton. SuitContext and the two star-raising contexts send
 * their clicks there too.
 */
using EZData;
using UnityEngine;

public class PageBlackSmithContext : Context {
    /// <summary>
    /// TabState is a plain int here, while ClosePage passes BlacksmithTabState.Strength to
    /// MainPageMgr; nothing in this class converts between the two.
    /// </summary>
    private readonly Property<int> _privateTabStateProperty = new Property<int>();
    /// <summary>
    /// Within this class each child context is assigned only in the constructor, so these
    /// references stay fixed and non-null for this context's lifetime.
    /// </summary>
    public SuitContext suitCtx { get; private set; }
    public StrengthenContext StrengthenCtx { get; private set; }
    public BlacksmithLevelUpInfo LevelUpInfoCtx { get; private set; }
    public BlacksmithAdvanceContext AdvanceCtx { get; private set; }
    public EquipSoulContext soulCtx { get; private set; }
    public EquipUpStarContext upStarCtx { get; private set; }
    public EquipAutoUpStarContext autoUpStarCtx { get; private set; }

    public Property<int> TabStateProperty {
        get { return _privateTabStateProperty; }
    }

    public int TabState {
        get { return TabStateProperty.GetValue(); }
        set { TabStateProperty.SetValue(value); }
    }

    private readonly Property<bool> _privateIsRightSameProperty = new Property<bool>();

    public Property<bool> IsRightSameProperty {
        get { return _privateIsRightSameProperty; }
    }

    public bool IsRightSame {
        get { return IsRightSameProperty.GetValue(); }
        set { IsRightSameProperty.SetValue(value); }
    }

    /// <summary>
    /// The field is readonly, so the list object itself is never replaced; only its contents
    /// change.
    /// </summary>
    private readonly Collection<BlacksmithItem> _privateEquipsCollection = new Collection<BlacksmithItem>(false);

    public Collection<BlacksmithItem> EquipsCollection {
        get { return _privateEquipsCollection; }
    }

    private readonly Property<string> _privateUpStarTipProperty = new Property<string>();

    public Property<string> UpStarTipProperty {
        get { return _privateUpStarTipProperty; }
    }

    public string UpStarTip {
        get { return UpStarTipProperty.GetValue(); }
        set { UpStarTipProperty.SetValue(value); }
    }

    private readonly Property<string> _privateUpStarTitleProperty = new Property<string>();

    public Property<string> UpStarTitleProperty {
        get { return _privateUpStarTitleProperty; }
    }

    public string UpStarTitle {
        get { return UpStarTitleProperty.GetValue(); }
        set { UpStarTitleProperty.SetValue(value); }
    }

    private readonly Property<bool> _privateIsShowEquipColorProperty = new Property<bool>();

    public Property<bool> IsShowEquipColorProperty {
        get { return _privateIsShowEquipColorProperty; }
    }

    public bool IsShowEquipColor {
        get { return IsShowEquipColorProperty.GetValue(); }
        set { IsShowEquipColorProperty.SetValue(value); }
    }

    private readonly Collection<HeroProCtx> _privateEquipColorCollection = new Collection<HeroProCtx>(false);

    public Collection<HeroProCtx> EquipColorCollection {
        get { return _privateEquipColorCollection; }
    }

    private readonly Property<bool> _privateIsShowHaveProperty = new Property<bool>();

    public Property<bool> IsShowHaveProperty {
        get { return _privateIsShowHaveProperty; }
    }

    public bool IsShowHave {
        get { return IsShowHaveProperty.GetValue(); }
        set { IsShowHaveProperty.SetValue(value); }
    }

    private readonly Property<string> _privateTitleNameProperty = new Property<string>();

    public Property<string> TitleNameProperty {
        get { return _privateTitleNameProperty; }
    }

    public string TitleName {
        get { return TitleNameProperty.GetValue(); }
        set { TitleNameProperty.SetValue(value); }
    }

    private readonly Property<string> _privateTitleDriProperty = new Property<string>();

    public Property<string> TitleDriProperty {
        get { return _privateTitleDriProperty; }
    }

    public string TitleDri {
        get { return TitleDriProperty.GetValue(); }
        set { TitleDriProperty.SetValue(value); }
    }

    private readonly Property<string> _privateInfoTitleProperty = new Property<string>();

    public Property<string> InfoTitleProperty {
        get { return _privateInfoTitleProperty; }
    }

    public string InfoTitle {
        get { return InfoTitleProperty.GetValue(); }
        set { InfoTitleProperty.SetValue(value); }
    }

    private readonly Property<string> _privateInfoContentProperty = new Property<string>();

    public Property<string> InfoContentProperty {
        get { return _privateInfoContentProperty; }
    }

    public string InfoContent {
        get { return InfoContentProperty.GetValue(); }
        set { InfoContentProperty.SetValue(value); }
    }

    /// <summary>
    /// Vector3 is a struct, so LeftPos returns a copy. Changing a component of the returned value
    /// does not update the stored position; assign a whole new Vector3 instead.
    /// </summary>
    private readonly Property<Vector3> _privateLeftPosProperty = new Property<Vector3>();

    public Property<Vector3> LeftPosProperty {
        get { return _privateLeftPosProperty; }
    }

    public Vector3 LeftPos {
        get { return LeftPosProperty.GetValue(); }
        set { LeftPosProperty.SetValue(value); }
    }

    private readonly Property<bool> _privateIsShowBgProperty = new Property<bool>();

    public Property<bool> IsShowBgProperty {
        get { return _privateIsShowBgProperty; }
    }

    public bool IsShowBg {
        get { return IsShowBgProperty.GetValue(); }
        set { IsShowBgProperty.SetValue(value); }
    }

    private readonly Property<bool> _privateIsShowRightProperty = new Property<bool>();

    public Property<bool> IsShowRightProperty {
        get { return _privateIsShowRightProperty; }
    }

    public bool IsShowRight {
        get { return IsShowRightProperty.GetValue(); }
        set { IsShowRightProperty.SetValue(value); }
    }

    /// <summary>
    /// Creates all seven child contexts, so none of the properties above is null once construction
    /// finishes.
    /// </summary>
    public PageBlackSmithContext() {
        this.StrengthenCtx = new StrengthenContext();
        this.LevelUpInfoCtx = new BlacksmithLevelUpInfo();
        this.AdvanceCtx = new BlacksmithAdvanceContext();
        this.soulCtx = new EquipSoulContext();
        suitCtx = new SuitContext();
        this.upStarCtx = new EquipUpStarContext();
        this.autoUpStarCtx = new EquipAutoUpStarContext();
    }

    public void OnClickShowHave() {
        MonoSingleton<MainPageMgr>.instance.Context.pageBlacksmith.OnClickShowHave();
    }

    public void OnClickHideHave() {
        MonoSingleton<MainPageMgr>.instance.Context.pageBlacksmith.OnClickHideHave();
    }

    /// <summary>
    /// Passes 1 to the page's OnClickInfo. OnClickUpStarInfo and OnClickAutoUpStarInfo below pass
    /// 5, and SuitContext.OnClickInfo passes 2, so the number is the only difference between these
    /// calls.
    /// </summary>
    public void OnClickInfo() {
        MonoSingleton<MainPageMgr>.instance.Context.pageBlacksmith.OnClickInfo(1);
    }

    public void OnClickUpStarInfo() {
        MonoSingleton<MainPageMgr>.instance.Context.pageBlacksmith.OnClickInfo(5);
    }

    /// <summary>
    /// Identical to OnClickUpStarInfo: the same call with the same argument, so both buttons
    /// produce the same result from the page.
    /// </summary>
    public void OnClickAutoUpStarInfo() {
        MonoSingleton<MainPageMgr>.instance.Context.pageBlacksmith.OnClickInfo(5);
    }

    public void OnClickCloseInfo() {
        MonoSingleton<MainPageMgr>.instance.Context.pageBlacksmith.OnClickCloseInfo();
    }
    /// <summary>
    /// A separate close path from OnClickCloseInfo; each forwards to its own page method.
    /// </summary>
    public void OnClickEquipAutoUpStarCloseInfo() {
        MonoSingleton<MainPageMgr>.instance.Context.pageBlacksmith.OnClickEquipAutoUpStarCloseInfo();
    }
    /// <summary>
    /// Does not touch TabState or any child context. MainPageMgr.BringPageBlacksmith receives
    /// false, null, BlacksmithTabState.Strength and 1.
    /// </summary>
    public void ClosePage() {
        MonoSingleton<MainPageMgr>.instance.BringPageBlacksmith(false, null, BlacksmithTabState.Strength, 1);
    }

    /// <summary>
    /// Both tab handlers pass true to the page, and the switch happens there; TabState is not set
    /// here.
    /// </summary>
    public void OnClickStrengthenTab() {
        MonoSingleton<MainPageMgr>.instance.Context.pageBlacksmith.OnClickStrengthen(true);
    }

    public void OnClickAdvanceTab() {
        MonoSingleton<MainPageMgr>.instance.Context.pageBlacksmith.OnClickAdvance(true);
    }
}
