/*
 * Holds the bindable state of one equipment row in a scrollable list and turns the row's input
 * events into calls on the main page manager. Each string or bool value sits in an EZData
 * Property. A plain property reads and writes through that Property, and a second property exposes
 * the Property object itself for binding. A click refreshes the equipment page for this row's eid,
 * and the equip button hands the whole row to the equipment list page. A press-and-hold sequence
 * shows a tip, which a release or a drag hides again.
 */
using EZData;
using UnityEngine;

public class EquipScrollItemCtx : EquipCtx
{
    private readonly Property<string> _privateHeroNameProperty = new Property<string>();

    public Property<string> HeroNameProperty
    {
        get { return this._privateHeroNameProperty; }
    }

    public string HeroName
    {
        get { return this.HeroNameProperty.GetValue(); }
        set { this.HeroNameProperty.SetValue(value); }
    }

    private readonly Property<string> _privateBtnNameProperty = new Property<string>();

    public Property<string> BtnNameProperty
    {
        get { return this._privateBtnNameProperty; }
    }

    public string BtnName
    {
        get { return this.BtnNameProperty.GetValue(); }
        set { this.BtnNameProperty.SetValue(value); }
    }

    private readonly Property<bool> _privateIsBeEquiptProperty = new Property<bool>();

    public Property<bool> IsBeEquiptProperty
    {
        get { return this._privateIsBeEquiptProperty; }
    }

    public bool IsBeEquipt
    {
        get { return this.IsBeEquiptProperty.GetValue(); }
        set { this.IsBeEquiptProperty.SetValue(value); }
    }

    private readonly Property<bool> _privateIsShowProperty = new Property<bool>();

    public Property<bool> IsShowProperty
    {
        get { return this._privateIsShowProperty; }
    }

    public bool IsShow
    {
        get { return this.IsShowProperty.GetValue(); }
        set { this.IsShowProperty.SetValue(value); }
    }

    private readonly Property<bool> _privateNoReachStarProperty = new Property<bool>();

    public Property<bool> NoReachStarProperty
    {
        get { return this._privateNoReachStarProperty; }
    }

    public bool NoReachStar
    {
        get { return this.NoReachStarProperty.GetValue(); }
        set { this.NoReachStarProperty.SetValue(value); }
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

    private readonly Property<string> _privateLimiteStarProperty = new Property<string>();

    public Property<string> LimiteStarProperty
    {
        get { return this._privateLimiteStarProperty; }
    }

    public string LimiteStar
    {
        get { return this.LimiteStarProperty.GetValue(); }
        set { this.LimiteStarProperty.SetValue(value); }
    }

    /// <summary>
    /// Set on press down and cleared on release or drag, so OnPressItem opens the tip only between
    /// those two events.
    /// </summary>
    private bool canPress = false;
    /// <summary>
    /// Always loads the non-PvP data for the row, because the second argument to RefreshEquipInfo
    /// is false.
    /// </summary>
    public void OnClickItem()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageEquip.RefreshEquipInfo(this.eid, false);
    }

    public void OnClickEquip()
    {
        // Passes this whole context rather than only its eid, so the list page can read any of the
        // row's fields.
        MonoSingleton<MainPageMgr>.instance.Context.pageShowEquipList.OnClickEquip(this);
    }

    public void OnPressItemDown()
    {
        this.canPress = true;
    }

    public void OnPressItem()
    {
        if (!this.canPress)
        {
            return;
        }

        // Opens the equipment tip for this row's eid, anchored to the right.
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, string.Empty, PressDirection.Right,
            PressShowType.Equip, eid);
    }

    public void OnPressItemUp()
    {
        // The flag is cleared first, so later OnPressItem calls do nothing until the next press
        // down; the tip itself is hidden by passing false as the first argument.
        this.canPress = false;
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty, PressDirection.Top,
            PressShowType.Custom, string.Empty);
    }
    public void OnDragItem()
    {
        // A drag is treated as a release, so the tip closes and the flag resets once a drag is
        // reported.
        OnPressItemUp();
    }
}
