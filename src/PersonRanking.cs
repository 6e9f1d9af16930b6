/*
 * Holds one row of the personal ranking list as view data. Most values are stored in EZData
 * Properties that plain accessors read and write: the rank badge, number and ring names, the
 * summoner's icon, level, name, fight number and total protoss, three reward icons with counts,
 * and hero background and frame names. Three plain IconID fields keep the reward item ids used by
 * the press handlers. Pressing a reward icon writes ShowTip, EquipName and EquipDescript on the
 * shared GuildRankingContext, resolving name and description by id through Tools, and releasing it
 * clears ShowTip. Copy transfers every field, ids included, from another row.
 */
using EZData;
using UnityEngine;

public class PersonRanking : BaseItemContext
{
	/// <summary>
	/// Item ids of reward slots 1 to 3, kept as plain strings outside the Property system. The page
	/// sets them from GuildProtossRewardMgr, and Copy carries them over.
	/// </summary>
	public string IconID1;
	public string IconID2;
	public string IconID3;
    private readonly Property<string> _privateRankingIconProperty = new Property<string>();
    private readonly Property<string> _privateRankingNumberProperty = new Property<string>();
    private readonly Property<string> _privateRankingLineProperty = new Property<string>();

    private readonly Property<string> _privateSummonerIconProperty = new Property<string>();
    private readonly Property<string> _privateSummonerLevelProperty = new Property<string>();
    private readonly Property<string> _privateSummonerNameProperty = new Property<string>();
    private readonly Property<string> _privateFightNumberProperty = new Property<string>();
    /// <summary>
    /// The total arrives already summed and formatted as a string by the page.
    /// </summary>
    private readonly Property<string> _privateTotalProtossProperty = new Property<string>();

    /// <summary>
    /// Reward slots 1 to 3, each pairing an icon name with a count string.
    /// </summary>
    private readonly Property<string> _privateRewardIcon1Property = new Property<string>();
    private readonly Property<string> _privateRewardNumber1Property = new Property<string>();
    private readonly Property<string> _privateRewardIcon2Property = new Property<string>();
    private readonly Property<string> _privateRewardNumber2Property = new Property<string>();
    private readonly Property<string> _privateRewardIcon3Property = new Property<string>();
    private readonly Property<string> _privateRewardNumber3Property = new Property<string>();
    private readonly Property<string> _privateHeroBgProperty = new Property<string>();
    private readonly Property<string> _privateHeroBoxProperty = new Property<string>();

    public Property<string> RankingIconProperty
    {
        get
        {
            return this._privateRankingIconProperty;
        }
    }

    public string RankingIcon
    {
        get
        {
            return this.RankingIconProperty.GetValue();
        }
        set
        {
            this.RankingIconProperty.SetValue(value);
        }
    }

    public Property<string> RankingNumberProperty
    {
        get
        {
            return this._privateRankingNumberProperty;
        }
    }

    public string RankingNumber
    {
        get
        {
            return this.RankingNumberProperty.GetValue();
        }
        set
        {
            this.RankingNumberProperty.SetValue(value);
        }
    }

    public Property<string> RankingLineProperty
    {
        get
        {
            return this._privateRankingLineProperty;
        }
    }

    public string RankingLine
    {
        get
        {
            return this.RankingLineProperty.GetValue();
        }
        set
        {
            this.RankingLineProperty.SetValue(value);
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

    public Property<string> SummonerLevelProperty
    {
        get
        {
            return this._privateSummonerLevelProperty;
        }
    }

    public string SummonerLevel
    {
        get
        {
            return this.SummonerLevelProperty.GetValue();
        }
        set
        {
            this.SummonerLevelProperty.SetValue(value);
        }
    }

    public Property<string> SummonerNameProperty
    {
        get
        {
            return this._privateSummonerNameProperty;
        }
    }

    public string SummonerName
    {
        get
        {
            return this.SummonerNameProperty.GetValue();
        }
        set
        {
            this.SummonerNameProperty.SetValue(value);
        }
    }

    public Property<string> FightNumberProperty
    {
        get
        {
            return this._privateFightNumberProperty;
        }
    }

    public string FightNumber
    {
        get
        {
            return this.FightNumberProperty.GetValue();
        }
        set
        {
            this.FightNumberProperty.SetValue(value);
        }
    }

    public Property<string> TotalProtossProperty
    {
        get
        {
            return this._privateTotalProtossProperty;
        }
    }

    public string TotalProtoss
    {
        get
        {
            return this.TotalProtossProperty.GetValue();
        }
        set
        {
            this.TotalProtossProperty.SetValue(value);
        }
    }

    public Property<string> RewardIcon1Property
    {
        get
        {
            return this._privateRewardIcon1Property;
        }
    }

    public string RewardIcon1
    {
        get
        {
            return this.RewardIcon1Property.GetValue();
        }
        set
        {
            this.RewardIcon1Property.SetValue(value);
        }
    }

    public Property<string> RewardNumber1Property
    {
        get
        {
            return this._privateRewardNumber1Property;
        }
    }

    public string RewardNumber1
    {
        get
        {
            return this.RewardNumber1Property.GetValue();
        }
        set
        {
            this.RewardNumber1Property.SetValue(value);
        }
    }

    public Property<string> RewardIcon2Property
    {
        get
        {
            return this._privateRewardIcon2Property;
        }
    }

    public string RewardIcon2
    {
        get
        {
            return this.RewardIcon2Property.GetValue();
        }
        set
        {
            this.RewardIcon2Property.SetValue(value);
        }
    }

    public Property<string> RewardNumber2Property
    {
        get
        {
            return this._privateRewardNumber2Property;
        }
    }

    public string RewardNumber2
    {
        get
        {
            return this.RewardNumber2Property.GetValue();
        }
        set
        {
            this.RewardNumber2Property.SetValue(value);
        }
    }

    public Property<string> RewardIcon3Property
    {
        get
        {
            return this._privateRewardIcon3Property;
        }
    }

    public string RewardIcon3
    {
        get
        {
            return this.RewardIcon3Property.GetValue();
        }
        set
        {
            this.RewardIcon3Property.SetValue(value);
        }
    }

    public Property<string> RewardNumber3Property
    {
        get
        {
            return this._privateRewardNumber3Property;
        }
    }

    public string RewardNumber3
    {
        get
        {
            return this.RewardNumber3Property.GetValue();
        }
        set
        {
            this.RewardNumber3Property.SetValue(value);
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

    /// <summary>
    /// Casts source to PersonRanking, so any other BaseUnitContext throws InvalidCastException.
    /// Every Property and the three id fields are set before base.Copy runs.
    /// </summary>
    public override void Copy(BaseUnitContext source)
    {
        PersonRanking target = (PersonRanking)source;

        this.RankingIcon = target.RankingIcon;
        this.RankingNumber = target.RankingNumber;
        this.RankingLine = target.RankingLine;

        this.SummonerIcon = target.SummonerIcon;
        this.SummonerLevel = target.SummonerLevel;
        this.SummonerName = target.SummonerName;
        this.FightNumber = target.FightNumber;
        this.TotalProtoss = target.TotalProtoss;

        this.RewardIcon1 = target.RewardIcon1;
        this.RewardNumber1 = target.RewardNumber1;
        this.RewardIcon2 = target.RewardIcon2;
        this.RewardNumber2 = target.RewardNumber2;
        this.RewardIcon3 = target.RewardIcon3;
        this.RewardNumber3 = target.RewardNumber3;
        this.HeroBg = target.HeroBg;
        this.HeroBox = target.HeroBox;
        // The ids are plain fields, so without these lines a copied row would open the tooltip for
        // the previous row's items.
        this.IconID1 = target.IconID1;
        this.IconID2 = target.IconID2;
        this.IconID3 = target.IconID3;
        base.Copy(source);
    }
    /// <summary>
    /// Shows the tip for slot 1 by writing to the one context shared by every row. The tip
    /// therefore always reflects the last pressed item.
    /// </summary>
    public void OnPressDown1()
    {
        MonoSingleton<MainPageMgr>.instance.Context.guildRankingContext.ShowTip = true;
        MonoSingleton<MainPageMgr>.instance.Context.guildRankingContext.EquipName = Tools.GetNameByDataId(IconID1);
        MonoSingleton<MainPageMgr>.instance.Context.guildRankingContext.EquipDescript = Tools.GetDesByDataId(IconID1);

    }
    /// <summary>
    /// Only hides the tip; EquipName and EquipDescript keep their values until the next press
    /// overwrites them.
    /// </summary>
    public void OnPressUp1()
    {
        MonoSingleton<MainPageMgr>.instance.Context.guildRankingContext.ShowTip = false;
    }
    /// <summary>
    /// Same as slot 1, but resolves the name and description from IconID2.
    /// </summary>
    public void OnPressDown2()
    {
        MonoSingleton<MainPageMgr>.instance.Context.guildRankingContext.ShowTip = true;
        MonoSingleton<MainPageMgr>.instance.Context.guildRankingContext.EquipName = Tools.GetNameByDataId(IconID2);
        MonoSingleton<MainPageMgr>.instance.Context.guildRankingContext.EquipDescript = Tools.GetDesByDataId(IconID2);

    }
    /// <summary>
    /// Hides the tip opened by OnPressDown2.
    /// </summary>
    public void OnPressUp2()
    {
        MonoSingleton<MainPageMgr>.instance.Context.guildRankingContext.ShowTip = false;
    }
    /// <summary>
    /// Same as slot 1, but resolves the name and description from IconID3.
    /// </summary>
    public void OnPressDown3()
    {
        MonoSingleton<MainPageMgr>.instance.Context.guildRankingContext.ShowTip = true;
        MonoSingleton<MainPageMgr>.instance.Context.guildRankingContext.EquipName = Tools.GetNameByDataId(IconID3);
        MonoSingleton<MainPageMgr>.instance.Context.guildRankingContext.EquipDescript = Tools.GetDesByDataId(IconID3);

    }
    /// <summary>
    /// Hides the tip opened by OnPressDown3.
    /// </summary>
    public void OnPressUp3()
    {
        MonoSingleton<MainPageMgr>.instance.Context.guildRankingContext.ShowTip = false;
    }
}
