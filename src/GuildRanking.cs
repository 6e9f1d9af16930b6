/*
 * Holds one row of the guild ranking list as view data. Each item is stored in an EZData
 * Property<string> that a plain string accessor reads and writes: the rank badge, number and ring
 * sprite names, and the guild's level, name, icon, total protoss and shortened manifesto. The full
 * manifesto text is the one value kept in a plain field instead. PageGuildRanking fills these rows
 * and the context's own-guild entry. Copy transfers every value from another row and then calls
 * the base Copy. The press handlers show and hide a tooltip through CommonPageMgr so the full
 * manifesto can be read while the row is held.
 */
using EZData;
using UnityEngine;

public class GuildRanking : BaseItemContext
{
	/// <summary>
	/// The full manifesto text, kept outside the Property system. GuildVows holds the version cut
	/// to 18 characters plus an ellipsis, and this field feeds the press-down tooltip instead.
	/// </summary>
	public string AllGuildVows;
    /// <summary>
    /// Rank display stores. For ranks 1 to 3 the page builds the icon and ring names from the rank
    /// and leaves the number unset. For higher ranks it sets the number and fixed sprite names.
    /// </summary>
    private readonly Property<string> _privateGRankingIconProperty = new Property<string>();
    private readonly Property<string> _privateGRankingNumberProperty = new Property<string>();
    private readonly Property<string> _privateGRankingLineProperty = new Property<string>();

    /// <summary>
    /// Guild details, all as ready-made strings. The level arrives already prefixed, such as "Lv
    /// 5", because the page formats it before assignment.
    /// </summary>
    private readonly Property<string> _privateGuildLevelProperty = new Property<string>();
    private readonly Property<string> _privateGuildNameProperty = new Property<string>();
    private readonly Property<string> _privateGuildIconProperty = new Property<string>();
    private readonly Property<string> _privateGTotalProtossProperty = new Property<string>();
    private readonly Property<string> _privateGuildVowsProperty = new Property<string>();

    /// <summary>
    /// Each public Property getter returns the same stored object every time, and the plain
    /// accessor goes through it. Writes made either way therefore land in one place.
    /// </summary>
    public Property<string> GRankingIconProperty
    {
        get
        {
            return this._privateGRankingIconProperty;
        }
    }

    public string GRankingIcon
    {
        get
        {
            return this.GRankingIconProperty.GetValue();
        }
        set
        {
            this.GRankingIconProperty.SetValue(value);
        }
    }

    public Property<string> GRankingNumberProperty
    {
        get
        {
            return this._privateGRankingNumberProperty;
        }
    }

    public string GRankingNumber
    {
        get
        {
            return this.GRankingNumberProperty.GetValue();
        }
        set
        {
            this.GRankingNumberProperty.SetValue(value);
        }
    }

    public Property<string> GRankingLineProperty
    {
        get
        {
            return this._privateGRankingLineProperty;
        }
    }

    public string GRankingLine
    {
        get
        {
            return this.GRankingLineProperty.GetValue();
        }
        set
        {
            this.GRankingLineProperty.SetValue(value);
        }
    }

    public Property<string> GuildLevelProperty
    {
        get
        {
            return this._privateGuildLevelProperty;
        }
    }

    public string GuildLevel
    {
        get
        {
            return this.GuildLevelProperty.GetValue();
        }
        set
        {
            this.GuildLevelProperty.SetValue(value);
        }
    }

    public Property<string> GuildNameProperty
    {
        get
        {
            return this._privateGuildNameProperty;
        }
    }

    public string GuildName
    {
        get
        {
            return this.GuildNameProperty.GetValue();
        }
        set
        {
            this.GuildNameProperty.SetValue(value);
        }
    }

    public Property<string> GuildIconProperty
    {
        get
        {
            return this._privateGuildIconProperty;
        }
    }

    public string GuildIcon
    {
        get
        {
            return this.GuildIconProperty.GetValue();
        }
        set
        {
            this.GuildIconProperty.SetValue(value);
        }
    }

    public Property<string> GTotalProtossProperty
    {
        get
        {
            return this._privateGTotalProtossProperty;
        }
    }

    public string GTotalProtoss
    {
        get
        {
            return this.GTotalProtossProperty.GetValue();
        }
        set
        {
            this.GTotalProtossProperty.SetValue(value);
        }
    }

    public Property<string> GuildVowsProperty
    {
        get
        {
            return this._privateGuildVowsProperty;
        }
    }
    public string GuildVows
    {
        get
        {
            return this.GuildVowsProperty.GetValue();
        }
        set
        {
            this.GuildVowsProperty.SetValue(value);
        }
    }
    /// <summary>
    /// Hides the tooltip opened by RewardOnPressDown, passing empty title and content strings with
    /// the Custom show type.
    /// </summary>
    public void RewardOnPressUp()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(false, string.Empty, PressDirection.Top,PressShowType.Custom,string.Empty);
    }
    /// <summary>
    /// Shows the full AllGuildVows text above the pressed element with a fixed title string, so a
    /// manifesto cut short in GuildVows can still be read in full.
    /// </summary>
    public void RewardOnPressDown()
    {
        MonoSingleton<CommonPageMgr>.instance.BringPressShowTips(true, "战队宣言", this.AllGuildVows, PressDirection.Top);
    }

    /// <summary>
    /// Casts source to GuildRanking, so passing any other BaseUnitContext throws
    /// InvalidCastException. Values go through the setters, then base.Copy runs with the same
    /// source.
    /// </summary>
    public override void Copy(BaseUnitContext source)
    {
        GuildRanking target = (GuildRanking)source;

        this.GRankingIcon = target.GRankingIcon;
        this.GRankingNumber = target.GRankingNumber;
        this.GRankingLine = target.GRankingLine;

        this.GuildLevel = target.GuildLevel;
        this.GuildName = target.GuildName;
        this.GuildIcon = target.GuildIcon;
        this.GTotalProtoss = target.GTotalProtoss;
        this.GuildVows = target.GuildVows;
        // AllGuildVows is a plain field, so it must be copied here explicitly or the tooltip would
        // keep showing the previous row's text.
        this.AllGuildVows = target.AllGuildVows;

        base.Copy(source);

    }
}
