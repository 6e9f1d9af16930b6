/*
 * Holds the bindable state for the PVP team editing view. It keeps a collection of PvpTeamItem
 * slots, flags for whether the team is the attack team and whether input is accepted, a fight
 * value string, and two flag-plus-text pairs for locked slots. Each value is an EZData Property
 * holder exposed next to a plain property that reads and writes through GetValue and SetValue. The
 * two actions forward to the pagePvpTeam page stored on MainPageMgr's context, the same registry
 * PagePvpFight uses for itself.
 */
using EZData;
public class PagePvpTeamContext : Context
{
    /// <summary>
    /// Slot items, each carrying its own hid, position, icon and flags.
    /// </summary>
    private readonly Collection<PvpTeamItem> _privateTeamBoxCollection = new Collection<PvpTeamItem>(false);
    private readonly Property<bool> _privateIsAttackTeamProperty = new Property<bool>();
    /// <summary>
    /// A context-wide flag, separate from the per-slot CanClick on each PvpTeamItem.
    /// </summary>
    private readonly Property<bool> _privateCanClickProperty = new Property<bool>();
    /// <summary>
    /// Fight value kept as a string, as on the fight page context.
    /// </summary>
    private readonly Property<string> _privateFightValProperty = new Property<string>();
    /// <summary>
    /// Each IsLockSuperise flag pairs with the LockSuperise text of the same number, as
    /// IsLockSuperise and LockSuperise do on the fight page's slot items.
    /// </summary>
    private readonly Property<bool> _privateIsLockSuperise1Property = new Property<bool>();
    private readonly Property<bool> _privateIsLockSuperise2Property = new Property<bool>();
    private readonly Property<string> _privateLockSuperise1Property = new Property<string>();
    private readonly Property<string> _privateLockSuperise2Property = new Property<string>();
    public Collection<PvpTeamItem> TeamBoxCollection
    {
        get
        {
            return this._privateTeamBoxCollection;
        }
    }
    public Property<bool> IsAttackTeamProperty
    {
        get
        {
            return this._privateIsAttackTeamProperty;
        }
    }
    /// <summary>
    /// The setter goes through the Property holder rather than a field, so anything attached to
    /// IsAttackTeamProperty sees the change.
    /// </summary>
    public bool IsAttackTeam
    {
        get
        {
            return this.IsAttackTeamProperty.GetValue();
        }
        set
        {
            this.IsAttackTeamProperty.SetValue(value);
        }
    }
    public Property<bool> CanClickProperty
    {
        get
        {
            return this._privateCanClickProperty;
        }
    }
    public bool CanClick
    {
        get
        {
            return this.CanClickProperty.GetValue();
        }
        set
        {
            this.CanClickProperty.SetValue(value);
        }
    }
    public Property<string> FightValProperty
    {
        get
        {
            return this._privateFightValProperty;
        }
    }
    public string FightVal
    {
        get
        {
            return this.FightValProperty.GetValue();
        }
        set
        {
            this.FightValProperty.SetValue(value);
        }
    }
    public Property<bool> IsLockSuperise1Property
    {
        get
        {
            return this._privateIsLockSuperise1Property;
        }
    }
    public bool IsLockSuperise1
    {
        get
        {
            return this.IsLockSuperise1Property.GetValue();
        }
        set
        {
            this.IsLockSuperise1Property.SetValue(value);
        }
    }
    public Property<bool> IsLockSuperise2Property
    {
        get
        {
            return this._privateIsLockSuperise2Property;
        }
    }
    public bool IsLockSuperise2
    {
        get
        {
            return this.IsLockSuperise2Property.GetValue();
        }
        set
        {
            this.IsLockSuperise2Property.SetValue(value);
        }
    }
    public Property<string> LockSuperise1Property
    {
        get
        {
            return this._privateLockSuperise1Property;
        }
    }
    public string LockSuperise1
    {
        get
        {
            return this.LockSuperise1Property.GetValue();
        }
        set
        {
            this.LockSuperise1Property.SetValue(value);
        }
    }
    public Property<string> LockSuperise2Property
    {
        get
        {
            return this._privateLockSuperise2Property;
        }
    }
    public string LockSuperise2
    {
        get
        {
            return this.LockSuperise2Property.GetValue();
        }
        set
        {
            this.LockSuperise2Property.SetValue(value);
        }
    }
    public void SaveTeam()
    {
        // Forwarding needs pagePvpTeam to be set on MainPageMgr's context, and a null there
        // throws.
        MonoSingleton<MainPageMgr>.instance.Context.pagePvpTeam.SaveTeam();
    }
    public void OnClickCancel()
    {
        // Cancelling calls the page's mask-click handler, so both ways of dismissing run the same
        // code.
        MonoSingleton<MainPageMgr>.instance.Context.pagePvpTeam.OnClickMask();
    }
}
