/*
 * Holds the data for the world boss popups: WorldBossRuleInfo for the rules text and reward table,
 * WorldBossOverNotice for the end-of-event ranking summary, and OverNoticeItemData as one name and
 * point row in that summary. Both popup contexts close by calling back into the world boss page
 * held by MainPageMgr, and the notice can also jump to the auction page.
 */
using EZData;

public class WorldBossRuleInfo : Context
{
    Property<string> _privateRuleContentProperty = new Property<string>();
    public Property<string> RuleContentProperty
    {
        get { return _privateRuleContentProperty; }
    }
    public string RuleContent
    {
        get { return RuleContentProperty.GetValue(); }
        set { RuleContentProperty.SetValue(value); }
    }

    /// <summary>
    /// One WorldBossRewardItem per reward band, each with its own title and item list.
    /// </summary>
    private Collection<WorldBossRewardItem> _privateRewardCollection = new Collection<WorldBossRewardItem>();
    public Collection<WorldBossRewardItem> RewardCollection
    {
        get { return _privateRewardCollection; }
    }

    /// <summary>
    /// Closing is done by the world boss page, not here; this only forwards the click.
    /// </summary>
    public void OnClickCloseInfo()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageWorldBoss.CloseRuleInfo();
    }
}


/// <summary>
/// User and guild rankings use the same row type, kept in two separate collections.
/// </summary>
public class WorldBossOverNotice : Context
{
    private Collection<OverNoticeItemData> _privateNoticeUserRankCollection = new Collection<OverNoticeItemData>(); 
    public Collection<OverNoticeItemData> NoticeUserRankCollection
    {
        get { return _privateNoticeUserRankCollection; }
    }

    private Collection<OverNoticeItemData> _privateNoticeGuildRankCollection = new Collection<OverNoticeItemData>();
    public Collection<OverNoticeItemData> NoticeGuildRankCollection
    {
        get { return _privateNoticeGuildRankCollection; }
    }

    /// <summary>
    /// The player's own standing is given as plain strings, with no link to the rows in the
    /// collections.
    /// </summary>
    Property<string> _privateMyRankProperty = new Property<string>();
    public Property<string> MyRankProperty
    {
        get { return _privateMyRankProperty; }
    }
    public string MyRank
    {
        get { return MyRankProperty.GetValue(); }
        set { MyRankProperty.SetValue(value); }
    }

    Property<string> _privateMyNameProperty = new Property<string>();
    public Property<string> MyNameProperty
    {
        get { return _privateMyNameProperty; }
    }
    public string MyName
    {
        get { return MyNameProperty.GetValue(); }
        set { MyNameProperty.SetValue(value); }
    }

    Property<string> _privateMyPointProperty = new Property<string>();
    public Property<string> MyPointProperty
    {
        get { return _privateMyPointProperty; }
    }
    public string MyPoint
    {
        get { return MyPointProperty.GetValue(); }
        set { MyPointProperty.SetValue(value); }
    }

    /// <summary>
    /// MyGRank, MyGName and MyGPoint form a second set of the same three strings, held apart from
    /// the row collections.
    /// </summary>
    Property<string> _privateMyGRankProperty = new Property<string>();
    public Property<string> MyGRankProperty
    {
        get { return _privateMyGRankProperty; }
    }
    public string MyGRank
    {
        get { return MyGRankProperty.GetValue(); }
        set { MyGRankProperty.SetValue(value); }
    }

    Property<string> _privateMyGNameProperty = new Property<string>();
    public Property<string> MyGNameProperty
    {
        get { return _privateMyGNameProperty; }
    }
    public string MyGName
    {
        get { return MyGNameProperty.GetValue(); }
        set { MyGNameProperty.SetValue(value); }
    }

    Property<string> _privateMyGPointProperty = new Property<string>();
    public Property<string> MyGPointProperty
    {
        get { return _privateMyGPointProperty; }
    }
    public string MyGPoint
    {
        get { return MyGPointProperty.GetValue(); }
        set { MyGPointProperty.SetValue(value); }
    }

    /// <summary>
    /// Hides the world boss page first by passing false, then opens the auction page with true and
    /// 1, both directly on MainPageMgr.
    /// </summary>
    public void GoToAuction()
    {
        MonoSingleton<MainPageMgr>.instance.BringPageWorldBoss(false);
        MonoSingleton<MainPageMgr>.instance.BringPageAuction(true, 1);
    }

    /// <summary>
    /// Forwards to the page's OnClickCloseNotice, the same way the rule popup closes.
    /// </summary>
    public void OnClickCloseNotice()
    {
        MonoSingleton<MainPageMgr>.instance.Context.pageWorldBoss.OnClickCloseNotice();
    }
}

/// <summary>
/// A single row of a notice ranking: a name and a point value, both as display strings.
/// </summary>
public class OverNoticeItemData : Context
{
    Property<string> _privateBossNoticeNameProperty = new Property<string>();
    public Property<string> BossNoticeNameProperty
    {
        get { return _privateBossNoticeNameProperty; }
    }
    public string BossNoticeName
    {
        get { return BossNoticeNameProperty.GetValue(); }
        set { BossNoticeNameProperty.SetValue(value); }
    }

    Property<string> _privateBossNoticePointProperty = new Property<string>();
    public Property<string> BossNoticePointProperty
    {
        get { return _privateBossNoticePointProperty; }
    }
    public string BossNoticePoint
    {
        get { return BossNoticePointProperty.GetValue(); }
        set { BossNoticePointProperty.SetValue(value); }
    }
}
