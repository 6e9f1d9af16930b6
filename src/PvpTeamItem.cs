/*
 * Models one slot in the PVP team editor. hid is a plain field naming the hero in the slot.
 * Position, icon, visibility and clickability are EZData Property holders with plain accessors
 * that read and write through them.
 */
using EZData;
public class PvpTeamItem : Context
{
    /// <summary>
    /// A plain field, unlike the other values here, so setting it does not go through a Property
    /// holder.
    /// </summary>
    public string hid;
    private readonly Property<int> _privateposProperty = new Property<int>();
    private readonly Property<string> _privateIconProperty = new Property<string>();
    private readonly Property<bool> _privateIsShowProperty = new Property<bool>();
    private readonly Property<bool> _privateCanClickProperty = new Property<bool>();
    public Property<int> posProperty
    {
        get
        {
            return this._privateposProperty;
        }
    }
    public int pos
    {
        get
        {
            return this.posProperty.GetValue();
        }
        set
        {
            this.posProperty.SetValue(value);
        }
    }
    public Property<string> IconProperty
    {
        get
        {
            return this._privateIconProperty;
        }
    }
    public string Icon
    {
        get
        {
            return this.IconProperty.GetValue();
        }
        set
        {
            this.IconProperty.SetValue(value);
        }
    }
    public Property<bool> IsShowProperty
    {
        get
        {
            return this._privateIsShowProperty;
        }
    }
    public bool IsShow
    {
        get
        {
            return this.IsShowProperty.GetValue();
        }
        set
        {
            this.IsShowProperty.SetValue(value);
        }
    }
    public Property<bool> CanClickProperty
    {
        get
        {
            return this._privateCanClickProperty;
        }
    }
    /// <summary>
    /// A per-slot flag, independent of the CanClick on PagePvpTeamContext. Setting one does not
    /// change the other.
    /// </summary>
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
    public void OnClickDown()
    {
    }
}
