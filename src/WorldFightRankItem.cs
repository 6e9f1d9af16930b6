/*
 * Bindable row for the world output ranking, used for personal rows, guild rows and the player's
 * own rows. PageWorldFightRank.SetRankItem fills it. Copy transfers each field from another row of
 * the same type, then runs the base Copy.
 */
using UnityEngine;
using EZData;

/// <summary>
/// 世界战斗力界面排行listItem
/// </summary>
public class WorldFightRankItem : BaseUnitContext {

    /// <summary>
    /// 第1名
    /// </summary>
    public EZData.Property<bool> IsRank1Property = new EZData.Property<bool>();
    /// <summary>
    /// Set when the rank text is "1"; for ranks 1 to 3, Rank is cleared, so these flags carry the
    /// place instead.
    /// </summary>
    public bool IsRank1
    {
        get { return IsRank1Property.GetValue(); }
        set { IsRank1Property.SetValue(value); }
    }

    /// <summary>
    /// 第2名
    /// </summary>
    public EZData.Property<bool> IsRank2Property = new EZData.Property<bool>();
    public bool IsRank2
    {
        get { return IsRank2Property.GetValue(); }
        set { IsRank2Property.SetValue(value); }
    }

    /// <summary>
    /// 第3名
    /// </summary>
    public EZData.Property<bool> IsRank3Property = new EZData.Property<bool>();
    public bool IsRank3
    {
        get { return IsRank3Property.GetValue(); }
        set { IsRank3Property.SetValue(value); }
    }

    /// <summary>
    /// 排名
    /// </summary>
    public EZData.Property<string> RankProperty = new EZData.Property<string>();
    /// <summary>
    /// Empty for the top three places; otherwise the rank number as text.
    /// </summary>
    public string Rank
    {
        get { return RankProperty.GetValue(); }
        set { RankProperty.SetValue(value); }
    }

    /// <summary>
    /// 头像框图片id
    /// </summary>
    public EZData.Property<string> SummonerIconProperty = new EZData.Property<string>();
    /// <summary>
    /// For personal rows this is looked up from the head id; for guild rows it is the raw icon
    /// field from the reply.
    /// </summary>
    public string SummonerIcon
    {
        get { return SummonerIconProperty.GetValue(); }
        set { SummonerIconProperty.SetValue(value); }
    }

    /// <summary>
    /// 英雄背景图片id
    /// </summary>
    public EZData.Property<string> HeroBgProperty = new EZData.Property<string>();
    /// <summary>
    /// Left empty for guild rows.
    /// </summary>
    public string HeroBg
    {
        get { return HeroBgProperty.GetValue(); }
        set { HeroBgProperty.SetValue(value); }
    }

    /// <summary>
    /// 英雄背后的框图片id
    /// </summary>
    public EZData.Property<string> HeroBoxProperty = new EZData.Property<string>();
    public string HeroBox
    {
        get { return HeroBoxProperty.GetValue(); }
        set { HeroBoxProperty.SetValue(value); }
    }

    /// <summary>
    /// 姓名
    /// </summary>
    public EZData.Property<string> NameProperty = new EZData.Property<string>();
    public string Name
    {
        get { return NameProperty.GetValue(); }
        set { NameProperty.SetValue(value); }
    }

    /// <summary>
    /// 战斗力
    /// </summary>
    public EZData.Property<string> FightValProperty = new EZData.Property<string>();
    /// <summary>
    /// Only set for personal rows; guild rows keep whatever value the item already had.
    /// </summary>
    public string FightVal
    {
        get { return FightValProperty.GetValue(); }
        set { FightValProperty.SetValue(value); }
    }

    /// <summary>
    /// 是否是个人
    /// </summary>
    public EZData.Property<bool> IsSingleProperty = new EZData.Property<bool>();
    public bool IsSingle
    {
        get { return IsSingleProperty.GetValue(); }
        set { IsSingleProperty.SetValue(value); }
    }

    /// <summary>
    /// 是否挑战者
    /// </summary>
    public EZData.Property<bool> IsChallengeProperty = new EZData.Property<bool>();
    /// <summary>
    /// True only when the reply's camp field is "2".
    /// </summary>
    public bool IsChallenge
    {
        get { return IsChallengeProperty.GetValue(); }
        set { IsChallengeProperty.SetValue(value); }
    }

    /// <summary>
    /// 狩猎额度
    /// </summary>
    public EZData.Property<string> HuntValProperty = new EZData.Property<string>();
    /// <summary>
    /// Localized text built from the reply's totalHurt.
    /// </summary>
    public string HuntVal
    {
        get { return HuntValProperty.GetValue(); }
        set { HuntValProperty.SetValue(value); }
    }

    /// <summary>
    /// 是否有数据
    /// </summary>
	public EZData.Property<bool> HaveDataProperty = new EZData.Property<bool>();
	/// <summary>
	/// SetRankItem sets this to true; it is cleared when the reply has no entry for the player.
	/// </summary>
	public bool HaveData
	{
		get { return HaveDataProperty.GetValue(); }
		set { HaveDataProperty.SetValue(value); }
	}

    public override void Copy(BaseUnitContext source)
    {
        // Casting the source means that passing any other BaseUnitContext subtype throws
        // InvalidCastException.
        var tar = (WorldFightRankItem)source;
        FightVal = tar.FightVal;
        Name = tar.Name;
        SummonerIcon = tar.SummonerIcon;
        Rank = tar.Rank;
        IsRank1 = tar.IsRank1;
        IsRank2 = tar.IsRank2;
        IsRank3 = tar.IsRank3;
        IsSingle = tar.IsSingle;
        IsChallenge = tar.IsChallenge;
        HuntVal = tar.HuntVal;
        HaveData = tar.HaveData;
        HeroBg = tar.HeroBg;
        HeroBox = tar.HeroBox;
        
        base.Copy(source);
    }

}
