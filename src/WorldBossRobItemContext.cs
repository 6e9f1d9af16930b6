/*
 * Row context for a player who can be robbed in the world boss event: bindable identity, power,
 * point and protection texts, a team collection, and a plain remainTime counter. Copy clones one
 * row into another. OnClickRobMatch either refuses with a localized tip while remainTime is
 * positive, or records the target on the world boss page and sends a request carrying its Uid.
 */
using System.Collections.Generic;

using EZData;

public class WorldBossRobItemContext : BaseItemContext
{
    Property<string> _privateUidProperty = new Property<string>();
    public Property<string> UidProperty
    {
        get { return _privateUidProperty; }
    }
    public string Uid
    {
        get { return UidProperty.GetValue(); }
        set { UidProperty.SetValue(value); }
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

    Property<string> _privateFightValProperty = new Property<string>();
    public Property<string> FightValProperty
    {
        get { return _privateFightValProperty; }
    }
    public string FightVal
    {
        get { return FightValProperty.GetValue(); }
        set { FightValProperty.SetValue(value); }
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

    /// <summary>
    /// Team members of this target, filled from the source by Tools.CopyContextList in Copy.
    /// </summary>
    private Collection<HeroBottomCtx> _privateTeams = new Collection<HeroBottomCtx>();
    public Collection<HeroBottomCtx> Teams
    {
        get { return _privateTeams; }
    }

    Property<string> _privateProtectTimeProperty = new Property<string>();
    public Property<string> ProtectTimeProperty
    {
        get { return _privateProtectTimeProperty; }
    }
    public string ProtectTime
    {
        get { return ProtectTimeProperty.GetValue(); }
        set { ProtectTimeProperty.SetValue(value); }
    }

    Property<bool> _privateIsShowButtonProperty = new Property<bool>();
    public Property<bool> IsShowButtonProperty
    {
        get { return _privateIsShowButtonProperty; }
    }
    public bool IsShowButton
    {
        get { return IsShowButtonProperty.GetValue(); }
        set { IsShowButtonProperty.SetValue(value); }
    }

    /// <summary>
    /// Plain int, not a bound property, so changing it updates no view; OnClickRobMatch treats any
    /// value above zero as a block on robbing.
    /// </summary>
    public int remainTime;

    /// <summary>
    /// Copies every bound field, remainTime and the team list into this row, then the base fields;
    /// a source of any other type fails at the cast.
    /// </summary>
    public override void Copy(BaseUnitContext source)
    {
        WorldBossRobItemContext dataSource = (WorldBossRobItemContext)source;
        Uid = dataSource.Uid;
        GuildName = dataSource.GuildName;
        Name = dataSource.Name;
        FightVal = dataSource.FightVal;
        PointVal = dataSource.PointVal;
        ProtectTime = dataSource.ProtectTime;
        remainTime = dataSource.remainTime;
        IsShowButton = dataSource.IsShowButton;
        Tools.CopyContextList(dataSource.Teams, Teams);
        base.Copy(source);
    }

    public void OnClickRobMatch()
    {
        // Early exit: e.g. remainTime 30 shows the "worldboss_norob" text and sends nothing, while
        // 0 or below falls through to the request.
        if (remainTime > 0)
        {
            string message = DataSingleton<LocalizationMgr>.instance.GetValue("worldboss_norob");
            MonoSingleton<CommonPageMgr>.instance.BringTextTip(message);
            return;
        }
        // The target Uid is stored on the page before the request goes out, then sent under the
        // "tuid" key.
        MonoSingleton<MainPageMgr>.instance.Context.pageWorldBoss.robEnemyUserId = Uid;
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("tuid", Uid);
        MonoSingleton<HttpRequestControl>.instance.SendRequest("11011", data, true);
    }
}
