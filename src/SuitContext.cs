/*
 * Holds the state of the suit panel for one piece of equipment. It keeps icon, level, tag and name
 * text, a star level, material and gold costs, a filter list, the available SuitTicketItem entries
 * and a second item. Most values sit in EZData Property or Collection objects behind plain
 * properties, while eid, ecid and filterIndex are plain public fields. The three click handlers
 * forward to the blacksmith page reached through the MainPageMgr singleton. Nothing in this class
 * computes or checks any value itself.
 */
using UnityEngine;
using EZData;

public class SuitContext : Context {
    /// <summary>
    /// Plain fields rather than Property-backed values, so writing them goes through no Property
    /// object and its SetValue.
    /// </summary>
    public string eid;
    public string ecid;
    /// <summary>
    /// No range check is applied, and this class never reads or writes it.
    /// </summary>
    public int filterIndex;
    /// <summary>
    /// Only the constructor sets it within this class, so the same instance is kept and is never
    /// null here.
    /// </summary>
    public SuitTicketItem SecondItem { get; private set; }

    private readonly Property<string> _privateExtraAttriProperty = new Property<string>();

    public Property<string> ExtraAttriProperty {
        get { return _privateExtraAttriProperty; }
    }

    public string ExtraAttri {
        get { return ExtraAttriProperty.GetValue(); }
        set { ExtraAttriProperty.SetValue(value); }
    }

    /// <summary>
    /// IsCantSuit and IsCantSuitTip are stored independently; setting one never changes the other.
    /// </summary>
    private readonly Property<bool> _privateIsCantSuitProperty = new Property<bool>();

    public Property<bool> IsCantSuitProperty {
        get { return _privateIsCantSuitProperty; }
    }

    public bool IsCantSuit {
        get { return IsCantSuitProperty.GetValue(); }
        set { IsCantSuitProperty.SetValue(value); }
    }

    private readonly Property<string> _privateIsCantSuitTipProperty = new Property<string>();

    public Property<string> IsCantSuitTipProperty {
        get { return _privateIsCantSuitTipProperty; }
    }

    public string IsCantSuitTip {
        get { return IsCantSuitTipProperty.GetValue(); }
        set { IsCantSuitTipProperty.SetValue(value); }
    }

    /// <summary>
    /// Stored as a float, unlike the string Level; no conversion between them happens here.
    /// </summary>
    private readonly Property<float> _privateStarLvProperty = new Property<float>();

    public Property<float> StarLvProperty {
        get { return _privateStarLvProperty; }
    }

    public float StarLv {
        get { return StarLvProperty.GetValue(); }
        set { StarLvProperty.SetValue(value); }
    }

    private readonly Collection<HeroProCtx> _privatesuitFilterCollection = new Collection<HeroProCtx>(false);

    public Collection<HeroProCtx> suitFilterCollection {
        get { return _privatesuitFilterCollection; }
    }

    private readonly Collection<SuitTicketItem> _privateSuitTickets = new Collection<SuitTicketItem>(false);

    public Collection<SuitTicketItem> SuitTickets {
        get { return _privateSuitTickets; }
    }

    private readonly Property<bool> _privateIsEmptyProperty = new Property<bool>();

    public Property<bool> IsEmptyProperty {
        get { return _privateIsEmptyProperty; }
    }

    public bool IsEmpty {
        get { return IsEmptyProperty.GetValue(); }
        set { IsEmptyProperty.SetValue(value); }
    }

    private readonly Property<string> _privateIconProperty = new Property<string>();

    public Property<string> IconProperty {
        get { return _privateIconProperty; }
    }

    public string Icon {
        get { return IconProperty.GetValue(); }
        set { IconProperty.SetValue(value); }
    }

    private readonly Property<string> _privateLevelProperty = new Property<string>();

    public Property<string> LevelProperty {
        get { return _privateLevelProperty; }
    }

    public string Level {
        get { return LevelProperty.GetValue(); }
        set { LevelProperty.SetValue(value); }
    }

    private readonly Property<string> _privateEquipTagProperty = new Property<string>();

    public Property<string> EquipTagProperty {
        get { return _privateEquipTagProperty; }
    }

    public string EquipTag {
        get { return EquipTagProperty.GetValue(); }
        set { EquipTagProperty.SetValue(value); }
    }

    private readonly Property<string> _privateEquipNameProperty = new Property<string>();

    public Property<string> EquipNameProperty {
        get { return _privateEquipNameProperty; }
    }

    public string EquipName {
        get { return EquipNameProperty.GetValue(); }
        set { EquipNameProperty.SetValue(value); }
    }

    private readonly Property<string> _privateSuitTipProperty = new Property<string>();

    public Property<string> SuitTipProperty {
        get { return _privateSuitTipProperty; }
    }

    public string SuitTip {
        get { return SuitTipProperty.GetValue(); }
        set { SuitTipProperty.SetValue(value); }
    }

    /// <summary>
    /// ShowTip is a separate flag from SuitTip; changing one leaves the other as it was.
    /// </summary>
    private readonly Property<bool> _privateShowTipProperty = new Property<bool>();

    public Property<bool> ShowTipProperty {
        get { return _privateShowTipProperty; }
    }

    public bool ShowTip {
        get { return ShowTipProperty.GetValue(); }
        set { ShowTipProperty.SetValue(value); }
    }

    private readonly Property<string> _privateShowEffectProperty = new Property<string>();

    public Property<string> ShowEffectProperty {
        get { return _privateShowEffectProperty; }
    }

    public string ShowEffect {
        get { return ShowEffectProperty.GetValue(); }
        set { ShowEffectProperty.SetValue(value); }
    }

    /// <summary>
    /// Material costs are a list, while gold is a single preformatted string. Nothing here sums
    /// them or checks them against what the player holds.
    /// </summary>
    private readonly Collection<BaseItemContext> _privateCostMaterials = new Collection<BaseItemContext>(false);

    public Collection<BaseItemContext> CostMaterials {
        get { return _privateCostMaterials; }
    }

    private readonly Property<string> _privateCostGoldProperty = new Property<string>();

    public Property<string> CostGoldProperty {
        get { return _privateCostGoldProperty; }
    }

    public string CostGold {
        get { return CostGoldProperty.GetValue(); }
        set { CostGoldProperty.SetValue(value); }
    }

    /// <summary>
    /// Creates SecondItem only; every other value stays unset until outside code assigns it.
    /// </summary>
    public SuitContext() {
        SecondItem = new SuitTicketItem();
    }


    /// <summary>
    /// Passes 2 to the page's OnClickInfo, the same method PageBlackSmithContext calls with 1 and
    /// 5.
    /// </summary>
    public void OnClickInfo() {
        MonoSingleton<MainPageMgr>.instance.Context.pageBlacksmith.OnClickInfo(2);
    }

    public void OnClickSuit() {
        MonoSingleton<MainPageMgr>.instance.Context.pageBlacksmith.OnClickSuit();
    }

    /// <summary>
    /// Forwards to OnClickSuitEquip, not to a page method named OnClickEquip, while OnClickSuit
    /// above goes to the page's OnClickSuit.
    /// </summary>
    public void OnClickEquip() {
        MonoSingleton<MainPageMgr>.instance.Context.pageBlacksmith.OnClickSuitEquip();
    }
}
