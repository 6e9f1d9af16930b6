/*
 * Holds the bottom page's bindable state: an IsBan flag, the list of HeroBottomCtx slots, and a
 * list of banned heroes. It also keeps a plain reference to one selected slot.
 */
using EZData;

public class PageBottomContext : Context
{
    private readonly Property<bool> _privateIsBanProperty = new Property<bool>();

    private readonly Collection<HeroBottomCtx> _privateHeroCollection = new Collection<HeroBottomCtx>(false);

    private readonly Collection<GodPvpBanHero> _privateBanHeroCollection = new Collection<GodPvpBanHero>(false);

    /// <summary>
    /// A plain field, not a Property, so changing it does not go through an EZData value.
    /// </summary>
    public HeroBottomCtx selectHeroBottonCtx;

    public Property<bool> IsBanProperty
    {
        get
        {
            return this._privateIsBanProperty;
        }
    }

    public bool IsBan
    {
        get
        {
            return this.IsBanProperty.GetValue();
        }
        set
        {
            this.IsBanProperty.SetValue(value, false);
        }
    }

    public Collection<HeroBottomCtx> HeroCollection
    {
        get
        {
            return this._privateHeroCollection;
        }
    }

    public Collection<GodPvpBanHero> BanHeroCollection
    {
        get
        {
            return this._privateBanHeroCollection;
        }
    }
}
