/*
 * Backs the world boss main screen with bindable values: string and bool properties for the boss
 * model, countdowns, stage, button sprites and visibility, two collections for rewards and rank
 * rows, and two nested contexts for the player's own rank row and the boss health bars. The click
 * handlers do no work of their own; each forwards to the MainPageMgr singleton, mostly to its
 * pageWorldBoss. WorldBossRankItem is the row context for the rank list, and its Copy pulls one
 * row's values into another.
 */
using EZData;

public class WorldBossMainPanel : Context
{
    /// <summary>
    /// Context for the player's own rank row, separate from the rows in WorldBossItemList; it is
    /// created in the constructor and can be replaced only from inside this class.
    /// </summary>
    public WorldBossRankItem MyItemCtx { get; private set; }
    /// <summary>
    /// Health bar context whose bars are filled by SetHpVal; it is set once in the constructor.
    /// </summary>
    public WorldBossHpContext bossHpCtx { get; private set; }

    /// <summary>
    /// Each value here follows one pattern: a private Property object, a getter that exposes that
    /// object for binding, and a plain accessor that reads and writes through GetValue and
    /// SetValue.
    /// </summary>
    Property<string> _privateBossModelProperty = new Property<string>();
    public Property<string> BossModelProperty
    {
        get { return _privateBossModelProperty; }
    }
    public string BossModel
    {
        get { return BossModelProperty.GetValue(); }
        set { BossModelProperty.SetValue(value); }
    }

    /// <summary>
    /// DivisionTips and BossStage are free text set by whoever fills this context; no formatting
    /// happens here.
    /// </summary>
    Property<string> _privateDivisionTipsProperty = new Property<string>();
    public Property<string> DivisionTipsProperty
    {
        get { return _privateDivisionTipsProperty; }
    }
    public string DivisionTips
    {
        get { return DivisionTipsProperty.GetValue(); }
        set { DivisionTipsProperty.SetValue(value); }
    }

    /// <summary>
    /// Countdown texts are held as preformatted strings; nothing in this class parses or ticks
    /// them.
    /// </summary>
    Property<string> _privateCountDownProperty = new Property<string>();
    public Property<string> CountDownProperty
    {
        get { return _privateCountDownProperty; }
    }
    public string CountDown
    {
        get { return CountDownProperty.GetValue(); }
        set { CountDownProperty.SetValue(value); }
    }

    Property<string> _privateBossStageProperty = new Property<string>();
    public Property<string> BossStageProperty
    {
        get { return _privateBossStageProperty; }
    }
    public string BossStage
    {
        get { return BossStageProperty.GetValue(); }
        set { BossStageProperty.SetValue(value); }
    }

    Property<string> _privateBossCdProperty = new Property<string>();
    public Property<string> BossCdProperty
    {
        get { return _privateBossCdProperty; }
    }
    public string BossCd
    {
        get { return BossCdProperty.GetValue(); }
        set { BossCdProperty.SetValue(value); }
    }

    Property<string> _privateUserRobCdProperty = new Property<string>();
    public Property<string> UserRobCdProperty
    {
        get { return _privateUserRobCdProperty; }
    }
    public string UserRobCd
    {
        get { return UserRobCdProperty.GetValue(); }
        set { UserRobCdProperty.SetValue(value); }
    }

    /// <summary>
    /// Reward entries use the base item context type, so any BaseItemContext subclass can be added.
    /// </summary>
    private Collection<BaseItemContext> _privateWorldBossRewardList = new Collection<BaseItemContext>();
    public Collection<BaseItemContext> WorldBossRewardList
    {
        get { return _privateWorldBossRewardList; }
    }

    /// <summary>
    /// Rank rows for the list view, held apart from MyItemCtx.
    /// </summary>
    private Collection<WorldBossRankItem> _privateWorldBossItemList = new Collection<WorldBossRankItem>();
    public Collection<WorldBossRankItem> WorldBossItemList
    {
        get { return _privateWorldBossItemList; }
    }

    /// <summary>
    /// Sprite names for the two action buttons, stored as strings.
    /// </summary>
    Property<string> _privateChallengeSpriteProperty = new Property<string>();
    public Property<string> ChallengeSpriteProperty
    {
        get { return _privateChallengeSpriteProperty; }
    }
    public string ChallengeSprite
    {
        get { return ChallengeSpriteProperty.GetValue(); }
        set { ChallengeSpriteProperty.SetValue(value); }
    }

    Property<string> _privateRobSpriteProperty = new Property<string>();
    public Property<string> RobSpriteProperty
    {
        get { return _privateRobSpriteProperty; }
    }
    public string RobSprite
    {
        get { return RobSpriteProperty.GetValue(); }
        set { RobSpriteProperty.SetValue(value); }
    }

    /// <summary>
    /// Visibility flags for the challenge and rob buttons, paired with ChallengeSprite and
    /// RobSprite above.
    /// </summary>
    Property<bool> _privateChallengeIsShowProperty = new Property<bool>();
    public Property<bool> ChallengeIsShowProperty
    {
        get { return _privateChallengeIsShowProperty; }
    }
    public bool ChallengeIsShow
    {
        get { return ChallengeIsShowProperty.GetValue(); }
        set { ChallengeIsShowProperty.SetValue(value); }
    }

    Property<bool> _privateRobIsShowProperty = new Property<bool>();
    public Property<bool> RobIsShowProperty
    {
        get { return _privateRobIsShowProperty; }
    }
    public bool RobIsShow
    {
        get { return RobIsShowProperty.GetValue(); }
        set { RobIsShowProperty.SetValue(value); }
    }

    /// <summary>
    /// Bool flag kept apart from the string texts below; nothing in this class reads or sets it.
    /// </summary>
    Property<bool> _privateActivityIsOverProperty = new Property<bool>();
    public Property<bool> ActivityIsOverProperty
    {
        get { return _privateActivityIsOverProperty; }
    }
    public bool ActivityIsOver
    {
        get { return ActivityIsOverProperty.GetValue(); }
        set { ActivityIsOverProperty.SetValue(value); }
    }

    /// <summary>
    /// Start countdown for the next boss, kept as a ready-made string like the other timers.
    /// </summary>
    Property<string> _privateNextBossStartCdProperty = new Property<string>();
    public Property<string> NextBossStartCdProperty
    {
        get { return _privateNextBossStartCdProperty; }
    }
    public string NextBossStartCd
    {
        get { return NextBossStartCdProperty.GetValue(); }
        set { NextBossStartCdProperty.SetValue(value); }
    }

    Property<string> _privateActivityOverNoticeProperty = new Property<string>();
    public Property<string> ActivityOverNoticeProperty
    {
        get { return _privateActivityOverNoticeProperty; }
    }
    public string ActivityOverNotice
    {
        get { return ActivityOverNoticeProperty.GetValue(); }
        set { ActivityOverNoticeProperty.SetValue(value); }
    }

    /// <summary>
    /// Builds the two nested contexts up front so that bindings to MyItemCtx and bossHpCtx find an
    /// object from the start.
    /// </summary>
    public WorldBossMainPanel()
    {
        MyItemCtx = new WorldBossRankItem();
        bossHpCtx = new WorldBossHpContext();
    }

    /// <summary>
    /// Logs the click, then hands it to the world boss page through the MainPageMgr singleton's
    /// context; that page does the actual work.
    /// </summary>
    public void OnClickChallenge()
    {
        Debuger.Log("OnClickChallenge");
        MonoSingleton<MainPageMgr>.instance.Context.pageWorldBoss.OnClickChallengeBoss();
    }

    /// <summary>
    /// Uses the same forwarding pattern as OnClickChallenge, routed to the page's rob handler.
    /// </summary>
    public void OnClickRobIntegral()
    {
        Debuger.Log("OnClickRobIntegral");
        MonoSingleton<MainPageMgr>.instance.Context.pageWorldBoss.OnClickRobIntegral();
    }

    /// <summary>
    /// Opens the talent page directly on MainPageMgr rather than through pageWorldBoss, passing
    /// true and 2.
    /// </summary>
    public void OnClickTeamSkill()
    {
        MonoSingleton<MainPageMgr>.instance.BringPageTalent(true, 2);
    }

    /// <summary>
    /// Opens the hero change page with PosType.pos, again directly on MainPageMgr.
    /// </summary>
    public void OnClickPreTeam()
    {
        MonoSingleton<MainPageMgr>.instance.BringHeroChangePage(true, PosType.pos);
    }

    /// <summary>
    /// Asks the world boss page to show its rules; the matching close goes through CloseRuleInfo
    /// from WorldBossRuleInfo.
    /// </summary>
    public void OnClickInfo()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageWorldBoss.ShowWorldBossRule();
    }
}


/// <summary>
/// Row context for a world boss ranking entry, used both in WorldBossItemList and as MyItemCtx; the
/// display values are bindable properties, while Uid and Gid are plain fields.
/// </summary>
public class WorldBossRankItem : BaseItemContext
{
    /// <summary>
    /// IsUserRank, IsMyInfo and IsRank are separate bool flags, and Copy carries all three.
    /// </summary>
    Property<bool> _privateIsUserRankProperty = new Property<bool>();
    public Property<bool> IsUserRankProperty
    {
        get { return _privateIsUserRankProperty; }
    }
    public bool IsUserRank
    {
        get { return IsUserRankProperty.GetValue(); }
        set { IsUserRankProperty.SetValue(value); }
    }

    Property<string> _privateJoinCountProperty = new Property<string>();
    public Property<string> JoinCountProperty
    {
        get { return _privateJoinCountProperty; }
    }
    public string JoinCount
    {
        get { return JoinCountProperty.GetValue(); }
        set { JoinCountProperty.SetValue(value); }
    }

    Property<string> _privateRankProperty = new Property<string>();
    public Property<string> RankProperty
    {
        get { return _privateRankProperty; }
    }
    public string Rank
    {
        get { return RankProperty.GetValue(); }
        set { RankProperty.SetValue(value); }
    }

    Property<string> _privateGuildIconProperty = new Property<string>();
    public Property<string> GuildIconProperty
    {
        get { return _privateGuildIconProperty; }
    }
    public string GuildIcon
    {
        get { return GuildIconProperty.GetValue(); }
        set { GuildIconProperty.SetValue(value); }
    }

    Property<string> _privateSummonerIconProperty = new Property<string>();
    public Property<string> SummonerIconProperty
    {
        get { return _privateSummonerIconProperty; }
    }
    public string SummonerIcon
    {
        get { return SummonerIconProperty.GetValue(); }
        set { SummonerIconProperty.SetValue(value); }
    }

    Property<bool> _privateIsMyInfoProperty = new Property<bool>();
    public Property<bool> IsMyInfoProperty
    {
        get { return _privateIsMyInfoProperty; }
    }
    public bool IsMyInfo
    {
        get { return IsMyInfoProperty.GetValue(); }
        set { IsMyInfoProperty.SetValue(value); }
    }

    Property<bool> _privateIsRankProperty = new Property<bool>();
    public Property<bool> IsRankProperty
    {
        get { return _privateIsRankProperty; }
    }
    public bool IsRank
    {
        get { return IsRankProperty.GetValue(); }
        set { IsRankProperty.SetValue(value); }
    }

    /// <summary>
    /// HeroBg, HeroBox, RankBox and RankIcon hold asset names as strings; Copy moves them like any
    /// other text.
    /// </summary>
    Property<string> _privateHeroBgProperty = new Property<string>();
    public Property<string> HeroBgProperty
    {
        get { return _privateHeroBgProperty; }
    }
    public string HeroBg
    {
        get { return HeroBgProperty.GetValue(); }
        set { HeroBgProperty.SetValue(value); }
    }

    Property<string> _privateHeroBoxProperty = new Property<string>();
    public Property<string> HeroBoxProperty
    {
        get { return _privateHeroBoxProperty; }
    }
    public string HeroBox
    {
        get { return HeroBoxProperty.GetValue(); }
        set { HeroBoxProperty.SetValue(value); }
    }

    Property<string> _privateRankBoxProperty = new Property<string>();
    public Property<string> RankBoxProperty
    {
        get { return _privateRankBoxProperty; }
    }
    public string RankBox
    {
        get { return RankBoxProperty.GetValue(); }
        set { RankBoxProperty.SetValue(value); }
    }

    Property<string> _privateRankIconProperty = new Property<string>();
    public Property<string> RankIconProperty
    {
        get { return _privateRankIconProperty; }
    }
    public string RankIcon
    {
        get { return RankIconProperty.GetValue(); }
        set { RankIconProperty.SetValue(value); }
    }

    Property<string> _privateNameProperty = new Property<string>();
    public Property<string> NameProperty
    {
        get { return _privateNameProperty; }
    }
    public string Name
    {
        get { return NameProperty.GetValue(); }
        set { NameProperty.SetValue(value); }
    }

    Property<string> _privateGuildNameProperty = new Property<string>();
    public Property<string> GuildNameProperty
    {
        get { return _privateGuildNameProperty; }
    }
    public string GuildName
    {
        get { return GuildNameProperty.GetValue(); }
        set { GuildNameProperty.SetValue(value); }
    }

    Property<string> _privatePointValProperty = new Property<string>();
    public Property<string> PointValProperty
    {
        get { return _privatePointValProperty; }
    }
    public string PointVal
    {
        get { return PointValProperty.GetValue(); }
        set { PointValProperty.SetValue(value); }
    }

    Property<string> _privateGuildPointValProperty = new Property<string>();
    public Property<string> GuildPointValProperty
    {
        get { return _privateGuildPointValProperty; }
    }
    public string GuildPointVal
    {
        get { return GuildPointValProperty.GetValue(); }
        set { GuildPointValProperty.SetValue(value); }
    }

    /// <summary>
    /// Plain identifier fields, not bound properties; Copy does not carry them, so a copied row
    /// keeps its own Uid and Gid.
    /// </summary>
    public string Uid = string.Empty;
    public string Gid = string.Empty;

    /// <summary>
    /// Copies every bound property from source, then lets base.Copy copy the state the base class
    /// holds. source must be a WorldBossRankItem; any other type makes the cast throw
    /// InvalidCastException.
    /// </summary>
    public override void Copy(BaseUnitContext source)
    {
        WorldBossRankItem dataSource = (WorldBossRankItem)source;
        Rank = dataSource.Rank;
        IsUserRank = dataSource.IsUserRank;
        JoinCount = dataSource.JoinCount;
        GuildIcon = dataSource.GuildIcon;
        SummonerIcon = dataSource.SummonerIcon;

        RankBox = dataSource.RankBox;
        RankIcon = dataSource.RankIcon;
        HeroBg = dataSource.HeroBg;
        HeroBox = dataSource.HeroBox;
        Name = dataSource.Name;
        GuildName = dataSource.GuildName;
        PointVal = dataSource.PointVal;
        GuildPointVal = dataSource.GuildPointVal;
        IsRank = dataSource.IsRank;
        IsMyInfo = dataSource.IsMyInfo;
        base.Copy(source);
    }
}
