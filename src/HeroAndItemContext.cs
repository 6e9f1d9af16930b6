/*
 * Holds the display data for one reward tile that can show either a hero or a plain item, with
 * each field kept in a bindable EZData Property and wrapped by a plain get/set accessor. A page
 * sets Name, Icon and Id for every entry, and for heroes also IsHero, Stars, HeroBg and HeroBox.
 * Copy moves all of these onto another instance when a list is copied, and OnClickItem uses Id to
 * open the info view for that entry.
 */
using EZData;

public class HeroAndItemContext : BaseItemContext
{
    private readonly Property<string> _privateNameProperty = new Property<string>();
    private readonly Property<string> _privateIconProperty = new Property<string>();
    private readonly Property<string> _privateStarsProperty = new Property<string>();
    private readonly Property<string> _privateHeroBgProperty = new Property<string>();
    private readonly Property<string> _privateHeroBoxProperty = new Property<string>();
    private readonly Property<bool> _privateIsHeroProperty = new Property<bool>();
    /// <summary>
    /// Id is a plain field, not a Property, so changing it notifies no binding. Only Copy and
    /// OnClickItem read it.
    /// </summary>
    public string Id = string.Empty;
    public HeroAndItemContext()
    {
    }
    public Property<string> NameProperty
    {
        get
        {
            return this._privateNameProperty;
        }
    }
    public string Name
    {
        get
        {
            return this.NameProperty.GetValue();
        }
        set
        {
            this.NameProperty.SetValue(value);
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
    public Property<string> StarsProperty
    {
        get
        {
            return this._privateStarsProperty;
        }
    }
    public string Stars
    {
        get
        {
            return this.StarsProperty.GetValue();
        }
        set
        {
            this.StarsProperty.SetValue(value);
        }
    }
    public Property<string> HeroBgProperty
    {
        get
        {
            return this._privateHeroBgProperty;
        }
    }
    public string HeroBg
    {
        get
        {
            return this.HeroBgProperty.GetValue();
        }
        set
        {
            this.HeroBgProperty.SetValue(value);
        }
    }
    public Property<string> HeroBoxProperty
    {
        get
        {
            return this._privateHeroBoxProperty;
        }
    }
    public string HeroBox
    {
        get
        {
            return this.HeroBoxProperty.GetValue();
        }
        set
        {
            this.HeroBoxProperty.SetValue(value);
        }
    }
    public Property<bool> IsHeroProperty
    {
        get
        {
            return this._privateIsHeroProperty;
        }
    }
    public bool IsHero
    {
        get
        {
            return this.IsHeroProperty.GetValue();
        }
        set
        {
            this.IsHeroProperty.SetValue(value);
        }
    }
    /// <summary>
    /// The cast throws InvalidCastException if source is any other BaseUnitContext subtype, so
    /// callers must pass a HeroAndItemContext. This class's own fields are copied before base.Copy
    /// runs on the same source.
    /// </summary>
    public override void Copy(BaseUnitContext source)
    {
        HeroAndItemContext other = (HeroAndItemContext)source;
        this.Name = other.Name;
        this.Icon = other.Icon;
        this.Stars = other.Stars;
        this.HeroBg = other.HeroBg;
        this.HeroBox = other.HeroBox;
        this.IsHero = other.IsHero;
        this.Id = other.Id;
        base.Copy(source);
    }
    public void OnClickItem()
    {
        // Sends the stored Id with an empty second argument. An entry whose Id was never set sends
        // string.Empty.
        MonoSingleton<MainPageMgr>.instance.GotoGetInfo(this.Id, string.Empty, true);
    }
}
