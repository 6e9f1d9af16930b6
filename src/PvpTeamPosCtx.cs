/*
 * Models one position marker in the PVP team view with two bindable values: whether a hero is
 * shown, and the hero icon. Each is an EZData Property holder with a plain accessor.
 */
using EZData;
public class PvpTeamPosCtx : Context
{
    private readonly Property<bool> _privateIsShowHeroProperty = new Property<bool>();
    private readonly Property<string> _privateIconProperty = new Property<string>();
    public Property<bool> IsShowHeroProperty
    {
        get
        {
            return this._privateIsShowHeroProperty;
        }
    }
    public bool IsShowHero
    {
        get
        {
            return this.IsShowHeroProperty.GetValue();
        }
        set
        {
            this.IsShowHeroProperty.SetValue(value);
        }
    }
    public Property<string> IconProperty
    {
        get
        {
            return this._privateIconProperty;
        }
    }
    /// <summary>
    /// Icon and IsShowHero are set independently, and neither setter updates the other.
    /// </summary>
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
}
