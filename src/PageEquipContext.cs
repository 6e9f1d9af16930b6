/*
 * Holds the bindable state for the equipment detail page, plus handlers for its buttons. PageEquip
 * fills the values, the attribute collections and the red dot flags. The handlers read the eid set
 * there and forward to other pages through the main page manager. The strengthen, advance, up-star
 * and unequip handlers first copy the item's cid into the hero page context; soul and suit instead
 * check only that their module is open.
 */
using UnityEngine;
using EZData;

public class PageEquipContext : EquipCtx
{
    /// <summary>
    /// The box whose item is shown; PageEquip reloads from its eid at each bring-in unless the box
    /// is null or its eid is "0".
    /// </summary>
    public EquipBoxCtx currentBoxCtx;

    private readonly Property<bool> _privateShowUpStarProperty = new Property<bool>();

    public Property<bool> ShowUpStarProperty
    {
        get { return this._privateShowUpStarProperty; }
    }

    public bool ShowUpStar
    {
        get { return this.ShowUpStarProperty.GetValue(); }
        set { this.ShowUpStarProperty.SetValue(value); }
    }

    private readonly Property<bool> _privateCanEquipProperty = new Property<bool>();

    public Property<bool> CanEquipProperty
    {
        get { return this._privateCanEquipProperty; }
    }

    public bool CanEquip
    {
        get { return this.CanEquipProperty.GetValue(); }
        set { this.CanEquipProperty.SetValue(value); }
    }

    /// <summary>
    /// Both attribute collections are passed to SetEquipAttrs in PageEquip.RefreshEquipInfo, which
    /// fills them from the item's cid and config.
    /// </summary>
    private readonly Collection<EquipAttriCtx> _privateEquipAttriCollection = new Collection<EquipAttriCtx>(false);

    public Collection<EquipAttriCtx> EquipAttriCollection
    {
        get { return this._privateEquipAttriCollection; }
    }

    private readonly Collection<EquipAttriCtx> _privateRateAttriCollection = new Collection<EquipAttriCtx>(false);

    public Collection<EquipAttriCtx> RateAttriCollection
    {
        get { return this._privateRateAttriCollection; }
    }

    /// <summary>
    /// PageEquip sets this to 0 when the item is fully advanced, 1 when it can be strengthened, 2
    /// when it can be advanced, and 3 for three fixed cids.
    /// </summary>
    private readonly Property<int> _privateStrengthTypeProperty = new Property<int>();

    public Property<int> StrengthTypeProperty
    {
        get { return this._privateStrengthTypeProperty; }
    }

    public int StrengthType
    {
        get { return this.StrengthTypeProperty.GetValue(); }
        set { this.StrengthTypeProperty.SetValue(value); }
    }

    /// <summary>
    /// Both red dot flags are recomputed in PageEquip.RefreshRedPoint and forced to false when no
    /// item is loaded.
    /// </summary>
    private readonly Property<bool> _privateIsShowChangeRedPointProperty = new Property<bool>();

    public Property<bool> IsShowChangeRedPointProperty
    {
        get { return this._privateIsShowChangeRedPointProperty; }
    }

    public bool IsShowChangeRedPoint
    {
        get { return this.IsShowChangeRedPointProperty.GetValue(); }
        set { this.IsShowChangeRedPointProperty.SetValue(value); }
    }

    private readonly Property<bool> _privateIsShowUpStarRedPointProperty = new Property<bool>();

    public Property<bool> IsShowUpStarRedPointProperty
    {
        get { return this._privateIsShowUpStarRedPointProperty; }
    }

    public bool IsShowUpStarRedPoint
    {
        get { return this.IsShowUpStarRedPointProperty.GetValue(); }
        set { this.IsShowUpStarRedPointProperty.SetValue(value); }
    }

    /// <summary>
    /// Copied from PageEquip.isPvp at each bring-in.
    /// </summary>
    private readonly Property<bool> _privateIsPvpProperty = new Property<bool>();

    public Property<bool> IsPvpProperty
    {
        get { return this._privateIsPvpProperty; }
    }

    public bool IsPvp
    {
        get { return this.IsPvpProperty.GetValue(); }
        set { this.IsPvpProperty.SetValue(value); }
    }

    /// <summary>
    /// Quality text built from the item's color index plus a localized suffix.
    /// </summary>
    private readonly Property<string> _privateLimitStarProperty = new Property<string>();

    public Property<string> LimitStarProperty
    {
        get { return this._privateLimitStarProperty; }
    }

    public string LimitStar
    {
        get { return this.LimitStarProperty.GetValue(); }
        set { this.LimitStarProperty.SetValue(value); }
    }

    private readonly Property<bool> _privateCanAdvanceProperty = new Property<bool>();

    public Property<bool> CanAdvanceProperty
    {
        get { return this._privateCanAdvanceProperty; }
    }

    public bool CanAdvance
    {
        get { return this.CanAdvanceProperty.GetValue(); }
        set { this.CanAdvanceProperty.SetValue(value); }
    }

    private readonly Property<bool> _privateCanStrengeProperty = new Property<bool>();

    public Property<bool> CanStrengeProperty
    {
        get { return this._privateCanStrengeProperty; }
    }

    public bool CanStrenge
    {
        get { return this.CanStrengeProperty.GetValue(); }
        set { this.CanStrengeProperty.SetValue(value); }
    }

    #region feeds method

    public void OnClickUpStar()
    {
        // Module "31" is checked against fight-scene progress; when it is closed, its
        // missionLimitDes text appears as a tip and no page opens.
        if (!DataSingleton<ModuleMgr>.instance.IsOpenModuleByFightScene("31"))
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(
                DataSingleton<ModuleMgr>.instance._GetValueByPropertyName("31", ModuleKey.missionLimitDes));
            return;
        }

        // The item's cid is copied into the hero page context before the blacksmith page opens, so
        // that context holds this item's cid at that point.
        MonoSingleton<MainPageMgr>.instance.Context.pageHero.Context.cid =
            DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.cid);
        MonoSingleton<MainPageMgr>.instance.BringPageBlacksmith(true, eid, BlacksmithTabState.UpStar, 1);
    }

    public void OnClickChange()
    {
        // Delegates to PageEquip, which opens the equipment list.
        MonoSingleton<MainPageMgr>.instance.Context.pageEquip.OnClickChange();
    }

    public void OnClickDown()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageHero.Context.cid =
            DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.cid);
        // Unequips through the bag page, not through PageEquip.OnClickDown, so the request built
        // in PageEquip is not sent from here.
        MonoSingleton<MainPageMgr>.instance.Context.pageBage.OnClickDown(eid);

        Debug.Log("卸装的cid:" + eid);
    }

    public void OnClickStrengthen()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageHero.Context.cid =
            DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.cid);
        MonoSingleton<MainPageMgr>.instance.BringPageBlacksmith(true, eid, BlacksmithTabState.Strength, 3);
    }

    public void OnClickAdvance()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageHero.Context.cid =
            DataSingleton<UserEquipMgr>.instance._GetValueByPropertyName(eid, UserEquipKey.cid);
        MonoSingleton<MainPageMgr>.instance.BringPageBlacksmith(true, eid, BlacksmithTabState.Advance, 3);
    }

    public void OnClickSoul()
    {
        string tip = string.Empty;
        // ModuleIsOpenById fills tip with the message to show when module "35" is closed.
        if (!MonoSingleton<MainPageMgr>.instance.ModuleIsOpenById("35", ref tip))
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(tip);
            return;
        }

        MonoSingleton<MainPageMgr>.instance.BringPageBlacksmith(true, eid, BlacksmithTabState.Soul, 1);
    }

    public void OnClickSuit()
    {
        string tip = string.Empty;
        // Same gate as OnClickSoul, but for module "36".
        if (!MonoSingleton<MainPageMgr>.instance.ModuleIsOpenById("36", ref tip))
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(tip);
            return;
        }

        MonoSingleton<MainPageMgr>.instance.BringPageBlacksmith(true, eid, BlacksmithTabState.Suit, 1);
    }

    public void OnClickPvpOk()
    {
        // Closes the equipment page.
        MonoSingleton<MainPageMgr>.instance.BringEquipPage(false, false);
    }

    public void EquipUp()
    {
        // Equipping this eid is handled by the bag page.
        MonoSingleton<MainPageMgr>.instance.Context.pageBage.OnClickEquipUp(eid);
    }

    #endregion
}
