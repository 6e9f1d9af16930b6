/*
 * Holds one record row of view data: a name, an amount, an icon and time, a summoner icon and
 * level, hero background and frame names, and a boolean IsBest flag. Each value lives in an EZData
 * Property that the matching plain accessor reads and writes. Copy moves all of them from another
 * record of the same type before calling the base Copy.
 */
using EZData;
public class GuildRedBagRecordItem : BaseUnitContext
{
    /// <summary>
    /// Every display value here is a string, including Num and Level. Any number formatting must
    /// happen before assignment, because these accessors do no conversion.
    /// </summary>
    private readonly Property<string> _privateNameProperty = new Property<string>();
    private readonly Property<string> _privateNumProperty = new Property<string>();
    private readonly Property<string> _privateGetIconProperty = new Property<string>();
    private readonly Property<string> _privateGetTimeProperty = new Property<string>();

    private readonly Property<string> _privateSummonerIconProperty = new Property<string>();
    private readonly Property<string> _privateLevelProperty = new Property<string>();

    private readonly Property<string> _privateHeroBoxProperty = new Property<string>();
    private readonly Property<string> _privateHeroBgProperty = new Property<string>();

    /// <summary>
    /// The only non-string value in the record; Copy carries it over like the others.
    /// </summary>
    private readonly Property<bool> _privateIsBestProperty = new Property<bool>();

    /// <summary>
    /// Each Property getter returns the same stored object on every call. Code that binds to the
    /// Property and code that uses the plain accessor therefore see one shared value.
    /// </summary>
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

    public Property<string> NumProperty
    {
        get
        {
            return this._privateNumProperty;
        }
    }

    public string Num
    {
        get
        {
            return this.NumProperty.GetValue();
        }
        set
        {
            this.NumProperty.SetValue(value);
        }
    }

    public Property<string> GetIconProperty
    {
        get
        {
            return this._privateGetIconProperty;
        }
    }

    public string GetIcon
    {
        get
        {
            return this.GetIconProperty.GetValue();
        }
        set
        {
            this.GetIconProperty.SetValue(value);
        }
    }

    public Property<string> GetTimeProperty
    {
        get
        {
            return this._privateGetTimeProperty;
        }
    }

    public string GetTime
    {
        get
        {
            return this.GetTimeProperty.GetValue();
        }
        set
        {
            this.GetTimeProperty.SetValue(value);
        }
    }

    public Property<string> SummonerIconProperty
    {
        get
        {
            return this._privateSummonerIconProperty;
        }
    }

    public string SummonerIcon
    {
        get
        {
            return this.SummonerIconProperty.GetValue();
        }
        set
        {
            this.SummonerIconProperty.SetValue(value);
        }
    }

    public Property<string> LevelProperty
    {
        get
        {
            return this._privateLevelProperty;
        }
    }

    public string Level
    {
        get
        {
            return this.LevelProperty.GetValue();
        }
        set
        {
            this.LevelProperty.SetValue(value);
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

    public Property<bool> IsBestProperty
    {
        get
        {
            return this._privateIsBestProperty;
        }
    }

    public bool IsBest
    {
        get
        {
            return this.IsBestProperty.GetValue();
        }
        set
        {
            this.IsBestProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Casts source to GuildRedBagRecordItem, so any other BaseUnitContext throws
    /// InvalidCastException. Values are assigned through the setters, so each Property is set the
    /// same way an ordinary write would set it.
    /// </summary>
    public override void Copy(BaseUnitContext source)
    {
        GuildRedBagRecordItem target = (GuildRedBagRecordItem)source;

        this.Name = target.Name;
        this.Num = target.Num;
        this.GetIcon = target.GetIcon;
        this.GetTime = target.GetTime;
        this.HeroBg = target.HeroBg;
        this.HeroBox = target.HeroBox;
        this.SummonerIcon = target.SummonerIcon;
        this.Level = target.Level;
        this.GetTime = target.GetTime;
        this.IsBest = target.IsBest;
        // The base copy runs last, after every field of this type has been set from the source.
        base.Copy(source);
    }

}
