/*
 * Holds one leaderboard row as bindable data. Each displayed value (identifier, rank, icons, name,
 * fight value, score, currencies, level and three top-rank flags) sits in its own EZData Property,
 * and two HeroBottomCtx collections hold team entries. Rows are filled through Copy, which
 * transfers every scalar, then both collections, then the base state. GetPlayerInfo turns a click
 * on the row into a request for that player's details, unless the row's UID matches the logged-in
 * user's uid, in which case only a tip is shown.
 */
using System.Collections.Generic;
using EZData;

public class LeaderBoardItemContext : BaseUnitContext
{
	/// <summary>
	/// Backing stores for the bindable values. Each is created once with the instance and never
	/// replaced, so a Property object taken from a ...Property getter stays valid for the object's
	/// lifetime.
	/// </summary>
	private readonly Property<string> _privateUIDProperty = new Property<string>();
	private readonly Property<string> _privateRankProperty = new Property<string>();
	private readonly Property<string> _privateSummonerIconProperty = new Property<string>();
	private readonly Property<string> _privateHeroBgProperty = new Property<string>();
	private readonly Property<string> _privateHeroBoxProperty = new Property<string>();
	private readonly Property<string> _privateRankBoxProperty = new Property<string>();
	private readonly Property<string> _privateRankIconProperty = new Property<string>();
	private readonly Property<string> _privateNameProperty = new Property<string>();
	private readonly Property<string> _privateFightValProperty = new Property<string>();
	private readonly Property<bool> _privateIsShowScoreProperty = new Property<bool>();
	private readonly Property<string> _privateScoreProperty = new Property<string>();
	private readonly Property<string> _privateCoinsProperty = new Property<string>();
	private readonly Property<string> _privateDiamProperty = new Property<string>();
	private readonly Property<string> _privateGoldProperty = new Property<string>();
	/// <summary>
	/// The team lists are exposed only as collections, so callers change their contents rather than
	/// the reference; Copy fills them through Tools.CopyContextList.
	/// </summary>
	private readonly Collection<HeroBottomCtx> _privateTeams = new Collection<HeroBottomCtx>(false);
	private readonly Collection<HeroBottomCtx> _privateAddTeams = new Collection<HeroBottomCtx>(false);
	private readonly Property<string> _privateLevelProperty = new Property<string>();
	/// <summary>
	/// These are three independent flags kept apart from Rank. Nothing in this class derives them
	/// from Rank, so they change only when set directly or through Copy.
	/// </summary>
	private readonly Property<bool> _privateIsRank1Property = new Property<bool>();
	private readonly Property<bool> _privateIsRank2Property = new Property<bool>();
	private readonly Property<bool> _privateIsRank3Property = new Property<bool>();
	/// <summary>
	/// Each value is reachable two ways. The ...Property getter returns the Property object itself,
	/// while the plain property of the same name reads and writes through GetValue and SetValue, so
	/// both paths see one stored value.
	/// </summary>
	public Property<string> UIDProperty
	{
		get
		{
			return _privateUIDProperty;
		}
	}

	public string UID
	{
		get
		{
			return UIDProperty.GetValue();
		}

		set
		{
            UIDProperty.SetValue(value);
		}
	}

	public Property<string> RankProperty
	{
		get
		{
			return _privateRankProperty;
		}
	}

	public string Rank
	{
		get
		{
			return RankProperty.GetValue();
		}

		set
		{
			RankProperty.SetValue(value);
		}
	}

	public Property<string> SummonerIconProperty
	{
		get
		{
			return _privateSummonerIconProperty;
		}
	}

	public string SummonerIcon
	{
		get
		{
			return SummonerIconProperty.GetValue();
		}

		set
		{
			SummonerIconProperty.SetValue(value);
		}
	}

	public Property<string> HeroBgProperty
	{
		get
		{
			return _privateHeroBgProperty;
		}
	}

	public string HeroBg
	{
		get
		{
			return HeroBgProperty.GetValue();
		}

		set
		{
			HeroBgProperty.SetValue(value);
		}
	}

	public Property<string> HeroBoxProperty
	{
		get
		{
			return _privateHeroBoxProperty;
		}
	}

	public string HeroBox
	{
		get
		{
			return HeroBoxProperty.GetValue();
		}

		set
		{
			HeroBoxProperty.SetValue(value);
		}
	}

	public Property<string> RankBoxProperty
	{
		get
		{
			return _privateRankBoxProperty;
		}
	}

	public string RankBox
	{
		get
		{
			return RankBoxProperty.GetValue();
		}

		set
		{
			RankBoxProperty.SetValue(value);
		}
	}

	public Property<string> RankIconProperty
	{
		get
		{
			return _privateRankIconProperty;
		}
	}

	public string RankIcon
	{
		get
		{
			return RankIconProperty.GetValue();
		}

		set
		{
			RankIconProperty.SetValue(value);
		}
	}

	public Property<string> NameProperty
	{
		get
		{
			return _privateNameProperty;
		}
	}

	public string Name
	{
		get
		{
			return NameProperty.GetValue();
		}

		set
		{
			NameProperty.SetValue(value);
		}
	}

	public Property<string> FightValProperty
	{
		get
		{
			return _privateFightValProperty;
		}
	}

	public string FightVal
	{
		get
		{
			return FightValProperty.GetValue();
		}

		set
		{
			FightValProperty.SetValue(value);
		}
	}

	/// <summary>
	/// This flag is stored apart from Score, and Copy transfers both, so a copied row keeps the
	/// same pairing of flag and text.
	/// </summary>
	public Property<bool> IsShowScoreProperty
	{
		get
		{
			return _privateIsShowScoreProperty;
		}
	}

	public bool IsShowScore
	{
		get
		{
			return IsShowScoreProperty.GetValue();
		}

		set
		{
			IsShowScoreProperty.SetValue(value);
		}
	}

	public Property<string> ScoreProperty
	{
		get
		{
			return _privateScoreProperty;
		}
	}

	public string Score
	{
		get
		{
			return ScoreProperty.GetValue();
		}

		set
		{
			ScoreProperty.SetValue(value);
		}
	}

	public Property<string> CoinsProperty
	{
		get
		{
			return _privateCoinsProperty;
		}
	}

	public string Coins
	{
		get
		{
			return CoinsProperty.GetValue();
		}

		set
		{
			CoinsProperty.SetValue(value);
		}
	}

	public Property<string> DiamProperty
	{
		get
		{
			return _privateDiamProperty;
		}
	}

	public string Diam
	{
		get
		{
			return DiamProperty.GetValue();
		}

		set
		{
			DiamProperty.SetValue(value);
		}
	}

	public Property<string> GoldProperty
	{
		get
		{
			return _privateGoldProperty;
		}
	}

	public string Gold
	{
		get
		{
			return GoldProperty.GetValue();
		}

		set
		{
			GoldProperty.SetValue(value);
		}
	}

	public Collection<HeroBottomCtx> Teams
	{
		get
		{
			return _privateTeams;
		}
	}

	public Collection<HeroBottomCtx> AddTeams
	{
		get
		{
			return _privateAddTeams;
		}
	}

	public Property<string> LevelProperty
	{
		get
		{
			return _privateLevelProperty;
		}
	}

	public string Level
	{
		get
		{
			return LevelProperty.GetValue();
		}

		set
		{
			LevelProperty.SetValue(value);
		}
	}

	public Property<bool> IsRank1Property
	{
		get
		{
			return _privateIsRank1Property;
		}
	}

	public bool IsRank1
	{
		get
		{
			return IsRank1Property.GetValue();
		}

		set
		{
			IsRank1Property.SetValue(value);
		}
	}

	public Property<bool> IsRank2Property
	{
		get
		{
			return _privateIsRank2Property;
		}
	}

	public bool IsRank2
	{
		get
		{
			return IsRank2Property.GetValue();
		}

		set
		{
			IsRank2Property.SetValue(value);
		}
	}

	public Property<bool> IsRank3Property
	{
		get
		{
			return _privateIsRank3Property;
		}
	}

	public bool IsRank3
	{
		get
		{
			return IsRank3Property.GetValue();
		}

		set
		{
			IsRank3Property.SetValue(value);
		}
	}


    /// <summary>
    /// Overwrites this row in place with another row's values. The order is all scalars, then both
    /// team lists, then base.Copy last.
    /// </summary>
    public override void Copy(BaseUnitContext source)
    {
        // The direct cast throws InvalidCastException if source is any other BaseUnitContext type,
        // before any field has been changed.
        LeaderBoardItemContext context = (LeaderBoardItemContext)source;

        this.UID = context.UID;
        this.Rank = context.Rank;
        this.SummonerIcon = context.SummonerIcon;
        this.RankBox = context.RankBox;
        this.RankIcon = context.RankIcon;
        this.HeroBg = context.HeroBg;
        this.HeroBox = context.HeroBox;
        this.Name = context.Name;
        this.FightVal = context.FightVal;
        this.Coins = context.Coins;
        this.Diam = context.Diam;
        this.Gold = context.Gold;
        this.Level = context.Level;
        this.IsShowScore = context.IsShowScore;
        this.Score = context.Score;
        this.IsRank1 = context.IsRank1;
        this.IsRank2 = context.IsRank2;
        this.IsRank3 = context.IsRank3;
        // Lists go through Tools.CopyContextList rather than reference assignment, because Teams
        // and AddTeams have no setters and return this row's own collections.
        Tools.CopyContextList(context.Teams, this.Teams);
        Tools.CopyContextList(context.AddTeams, this.AddTeams);
        base.Copy(source);
    }

    /// <summary>
    /// 查看玩家信息
    /// </summary>
    public void GetPlayerInfo()
    {
        // The logged-in user's uid is turned into a string for the comparison because UID is
        // stored as text. A match shows a localized tip and returns without sending any request.
        if (UID.Equals(DataSingleton<UserMgr>.instance.GetValue(UserKey.uid).ToString()) == true)
        {
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(DataSingleton<LocalizationMgr>.instance.GetValue("此乃本人!"));
            return;
        }

        // pos defaults to 1 and becomes 2 only when the ranking page exists and its Types is the
        // string "3". The null check keeps this working when that page has not been set.
        int pos = 1;
        if (MonoSingleton<MainPageMgr>.instance.Context.pageRanking != null && MonoSingleton<MainPageMgr>.instance.Context.pageRanking.Types == "3")
        {
            pos = 2;
        }
        // Request 7108 carries the target UID, a localized title and pos. Nothing in this method
        // waits for the reply.
        Dictionary<string, object> ct7108Data = new Dictionary<string, object>();
        ct7108Data.Add("targetUid", UID);
        ct7108Data.Add("title", DataSingleton<LocalizationMgr>.instance.GetValue("玩家信息"));
        ct7108Data.Add("pos", pos);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("7108", ct7108Data);
        UnityEngine.Debug.Log("获取玩家信息");
    }
}
