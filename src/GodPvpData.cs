/*
 * Holds the data contexts for a PvP screen: one root context, its fixed child panels, and the row
 * types used in its lists. Each displayed value sits in a readonly Property wrapper, and the plain
 * property beside it only forwards to GetValue and SetValue, so the wrapper holds the value. Child
 * contexts are created in constructors and have private setters, so they are present from
 * construction and are never swapped. Click handlers take one of two routes: they call a method on
 * MainPageMgr.instance.Context.pageGodPvp, or they send a request code through HttpRequestControl.
 * The two row types can copy each other's values through Copy overrides.
 */
using EZData;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// pvp预设队伍
/// </summary>
public class GodPvpPreTeam : Context
{

    /// <summary>
    /// One preset-team panel with three fight-value strings, three selection flags, and ban, main
    /// and minor hero lists. All of them are filled by other code; this class only changes the
    /// selection flags.
    /// </summary>
    private readonly Property<string> _privateTeamFightVal1Property = new Property<string>();
    /// <summary>
    /// The same three-part pattern is used throughout the file: a private readonly wrapper field, a
    /// getter that exposes the wrapper itself, and a plain property whose get and set go through
    /// the wrapper. Changing a value through either the plain property or the wrapper therefore
    /// changes the same stored value.
    /// </summary>
    public Property<string> TeamFightVal1Property { get { return _privateTeamFightVal1Property; } }
    public string TeamFightVal1
    {
        get { return TeamFightVal1Property.GetValue(); }
        set { TeamFightVal1Property.SetValue(value); }
    }
    private readonly Property<string> _privateTeamFightVal2Property = new Property<string>();
    public Property<string> TeamFightVal2Property { get { return _privateTeamFightVal2Property; } }
    public string TeamFightVal2
    {
        get { return TeamFightVal2Property.GetValue(); }
        set { TeamFightVal2Property.SetValue(value); }
    }
    private readonly Property<string> _privateTeamFightVal3Property = new Property<string>();
    public Property<string> TeamFightVal3Property { get { return _privateTeamFightVal3Property; } }
    public string TeamFightVal3
    {
        get { return TeamFightVal3Property.GetValue(); }
        set { TeamFightVal3Property.SetValue(value); }
    }
    /// <summary>
    /// The three lists are readonly fields. Callers can refill what they hold, but the Collection
    /// instances are never replaced, so anything holding a reference keeps seeing the same list.
    /// </summary>
    private readonly Collection<GodPvpBanHero> _privateBan = new Collection<GodPvpBanHero>(false);
    public Collection<GodPvpBanHero> Ban { get { return _privateBan; } }
    private readonly Collection<GodPvpBanHero> _privateMainTeam = new Collection<GodPvpBanHero>(false);
    public Collection<GodPvpBanHero> MainTeam { get { return _privateMainTeam; } }
    private readonly Collection<GodPvpBanHero> _privateMinorTeam = new Collection<GodPvpBanHero>(false);
    public Collection<GodPvpBanHero> MinorTeam { get { return _privateMinorTeam; } }

    /// <summary>
    /// Only the OnClickTeam handlers below keep IsSelect1 to IsSelect3 mutually exclusive. Setting
    /// one flag directly through its property leaves the other two as they were.
    /// </summary>
    private readonly Property<bool> _privateIsSelect1Property = new Property<bool>();
    public Property<bool> IsSelect1Property { get { return _privateIsSelect1Property; } }
    public bool IsSelect1
    {
        get { return IsSelect1Property.GetValue(); }
        set { IsSelect1Property.SetValue(value); }
    }
    private readonly Property<bool> _privateIsSelect2Property = new Property<bool>();
    public Property<bool> IsSelect2Property { get { return _privateIsSelect2Property; } }
    public bool IsSelect2
    {
        get { return IsSelect2Property.GetValue(); }
        set { IsSelect2Property.SetValue(value); }
    }
    private readonly Property<bool> _privateIsSelect3Property = new Property<bool>();
    public Property<bool> IsSelect3Property { get { return _privateIsSelect3Property; } }
    public bool IsSelect3
    {
        get { return IsSelect3Property.GetValue(); }
        set { IsSelect3Property.SetValue(value); }
    }
    /// <summary>
    /// 点击关闭预设队伍
    /// </summary>
    public void OnClickClosePreTeam()
    {
        // Only forwards to the page through the MainPageMgr singleton chain, and keeps no state of
        // its own. MainPageMgr.instance and its Context must already exist when the click arrives,
        // because each link in the chain is dereferenced.
        MainPageMgr.instance.Context.pageGodPvp.OnClickClosePreTeam();
    }
    public void OnClickTeam1()
    {
        // Clearing all flags first is what makes the choice exclusive. For example, with IsSelect1
        // true, a click on team 3 sets all three flags false, then sets IsSelect3 true, leaving
        // exactly one flag set. Swapping the two steps would clear the flag that was just chosen.
        ResetTeamState();
        IsSelect1 = true;
        // Logs the chosen slot number and has no effect on state. The other two team handlers do
        // the same.
        Debuger.Log( "1");
    }
    public void OnClickTeam2()
    {
        ResetTeamState();
        IsSelect2 = true;
        Debuger.Log("2");
    }
    public void OnClickTeam3()
    {
        ResetTeamState();
        IsSelect3 = true;
        Debuger.Log("3");
    }

    /// <summary>
    /// Sets all three selection flags to false. Each team click calls it before raising its own
    /// flag.
    /// </summary>
    void ResetTeamState()
    {
        IsSelect1 = false;
        IsSelect2 = false;
        IsSelect3 = false;
    }
}

public class GodPvpFightSelect : Context
{
    /// <summary>
    /// Both hero panels are built here, and their setters are private. As a result, left and right
    /// are non-null for the object's whole life and are never replaced; only their contents change.
    /// </summary>
    public GodPvpFightSelect()
    {
        left = new GodPvpFightSelectHero();
        right = new GodPvpFightSelectHero();
    }
    public GodPvpFightSelectHero left { get; private set; }
    public GodPvpFightSelectHero right { get; private set; }

    /// <summary>
    ///  发起/应战问词
    /// </summary>
    private readonly Property<string> _privateTipProperty = new Property<string>();
    /// <summary>
    /// Tip, TimeDown and SelectNotice are text fields held as strings, so any formatting must
    /// happen before they are assigned.
    /// </summary>
    public Property<string> TipProperty { get { return _privateTipProperty; } }
    public string Tip
    {
        get { return TipProperty.GetValue(); }
        set { TipProperty.SetValue(value); }
    }
    /// <summary>
    /// 战队是否为选择状态
    /// </summary>
    private readonly Property<bool> _privateIsSelectProperty = new Property<bool>();
    /// <summary>
    /// IsSelect, IsMySelect, IsEnemySelect and IsDone are independent flags. Nothing in this class
    /// ties them together or clears one when another is set.
    /// </summary>
    public Property<bool> IsSelectProperty { get { return _privateIsSelectProperty; } }
    public bool IsSelect
    {
        get { return IsSelectProperty.GetValue(); }
        set { IsSelectProperty.SetValue(value); }
    }
    private readonly Property<bool> _privateIsMySelectProperty = new Property<bool>();
    public Property<bool> IsMySelectProperty { get { return _privateIsMySelectProperty; } }
    public bool IsMySelect
    {
        get { return IsMySelectProperty.GetValue(); }
        set { IsMySelectProperty.SetValue(value); }
    }
    private readonly Property<bool> _privateIsEnemySelectProperty = new Property<bool>();
    public Property<bool> IsEnemySelectProperty { get { return _privateIsEnemySelectProperty; } }
    public bool IsEnemySelect
    {
        get { return IsEnemySelectProperty.GetValue(); }
        set { IsEnemySelectProperty.SetValue(value); }
    }

    private readonly Property<bool> _privateIsDoneProperty = new Property<bool>();
    public Property<bool> IsDoneProperty { get { return _privateIsDoneProperty; } }
    public bool IsDone
    {
        get { return IsDoneProperty.GetValue(); }
        set { IsDoneProperty.SetValue(value); }
    }
    private readonly Property<string> _privateTimeDownProperty = new Property<string>();
    public Property<string> TimeDownProperty { get { return _privateTimeDownProperty; } }
    public string TimeDown
    {
        get { return TimeDownProperty.GetValue(); }
        set { TimeDownProperty.SetValue(value); }
    }
    private readonly Property<string> _privateSelectNoticeProperty = new Property<string>();
    public Property<string> SelectNoticeProperty { get { return _privateSelectNoticeProperty; } }
    public string SelectNotice
    {
        get { return SelectNoticeProperty.GetValue(); }
        set { SelectNoticeProperty.SetValue(value); }
    }
    /// <summary>
    /// Three int fields stored per team, unlike the bool flags elsewhere in this file. The code
    /// here only stores and returns them and gives them no meaning.
    /// </summary>
    private readonly Property<int> _privateIsTeamBattle1Property = new Property<int>();
    public Property<int> IsTeamBattle1Property { get { return _privateIsTeamBattle1Property; } }
    public int IsTeamBattle1
    {
        get { return IsTeamBattle1Property.GetValue(); }
        set { IsTeamBattle1Property.SetValue(value); }
    }
    private readonly Property<int> _privateIsTeamBattle2Property = new Property<int>();
    public Property<int> IsTeamBattle2Property { get { return _privateIsTeamBattle2Property; } }
    public int IsTeamBattle2
    {
        get { return IsTeamBattle2Property.GetValue(); }
        set { IsTeamBattle2Property.SetValue(value); }
    }
    private readonly Property<int> _privateIsTeamBattle3Property = new Property<int>();
    public Property<int> IsTeamBattle3Property { get { return _privateIsTeamBattle3Property; } }
    public int IsTeamBattle3
    {
        get { return IsTeamBattle3Property.GetValue(); }
        set { IsTeamBattle3Property.SetValue(value); }
    }
    /// <summary>
    /// Each preset-team click only forwards to the matching numbered page method, and nothing in
    /// this class changes because of the click.
    /// </summary>
    public void OnClickPreTeam1()
    {
        MainPageMgr.instance.Context.pageGodPvp.OnClickPreTeam1();
    }
    public void OnClickPreTeam2()
    {
        MainPageMgr.instance.Context.pageGodPvp.OnClickPreTeam2();
    }
    public void OnClickPreTeam3()
    {
        MainPageMgr.instance.Context.pageGodPvp.OnClickPreTeam3();
    }
    public void OnClickPutHeros()
    {
        // Forwards to the page method OnClickPutHero; the name differs from this handler's name,
        // OnClickPutHeros.
        MainPageMgr.instance.Context.pageGodPvp.OnClickPutHero();
    }
}

/// <summary>
/// Data for one side of the selection screen: fight value, level, name, done and select flags, and
/// three hero lists. All of it is filled by other code. Each of the parent's left and right objects
/// owns its own fixed set of these lists.
/// </summary>
public class GodPvpFightSelectHero : Context
{
    private readonly Property<string> _privateFightValProperty = new Property<string>();
    public Property<string> FightValProperty { get { return _privateFightValProperty; } }
    public string FightVal
    {
        get { return FightValProperty.GetValue(); }
        set { FightValProperty.SetValue(value); }
    }
    private readonly Collection<GodPvpBanHero> _privateBan = new Collection<GodPvpBanHero>(false);
    public Collection<GodPvpBanHero> Ban { get { return _privateBan; } }
    private readonly Collection<GodPvpBanHero> _privateMainTeam = new Collection<GodPvpBanHero>(false);
    public Collection<GodPvpBanHero> MainTeam { get { return _privateMainTeam; } }
    private readonly Collection<GodPvpBanHero> _privateMinorTeam = new Collection<GodPvpBanHero>(false);
    public Collection<GodPvpBanHero> MinorTeam { get { return _privateMinorTeam; } }
    private readonly Property<bool> _privateIsSelectProperty = new Property<bool>();
    public Property<bool> IsSelectProperty { get { return _privateIsSelectProperty; } }
    public bool IsSelect
    {
        get { return IsSelectProperty.GetValue(); }
        set { IsSelectProperty.SetValue(value); }
    }
    private readonly Property<bool> _privateIsDoneProperty = new Property<bool>();
    public Property<bool> IsDoneProperty { get { return _privateIsDoneProperty; } }
    public bool IsDone
    {
        get { return IsDoneProperty.GetValue(); }
        set { IsDoneProperty.SetValue(value); }
    }
    private readonly Property<string> _privateLevelProperty = new Property<string>();
    public Property<string> LevelProperty { get { return _privateLevelProperty; } }
    public string Level
    {
        get { return LevelProperty.GetValue(); }
        set { LevelProperty.SetValue(value); }
    }
    private readonly Property<string> _privateNameProperty = new Property<string>();
    public Property<string> NameProperty { get { return _privateNameProperty; } }
    public string Name
    {
        get { return NameProperty.GetValue(); }
        set { NameProperty.SetValue(value); }
    }
}

public class GodPvpHistoryItem : Context
{
    /// <summary>
    /// One history entry: a name, an IsEmpty flag and its own rank list, separate from the list in
    /// GodPvpRank. A row object placed in both lists would be the same object in each.
    /// </summary>
    private readonly Property<string> _privateNameProperty = new Property<string>();
    public Property<string> NameProperty { get { return _privateNameProperty; } }
    public string Name
    {
        get { return NameProperty.GetValue(); }
        set { NameProperty.SetValue(value); }
    }
    private readonly Property<bool> _privateIsEmptyProperty = new Property<bool>();
    public Property<bool> IsEmptyProperty { get { return _privateIsEmptyProperty; } }
    public bool IsEmpty
    {
        get { return IsEmptyProperty.GetValue(); }
        set { IsEmptyProperty.SetValue(value); }
    }
    private readonly Collection<GodPvpRankItem> _privateRankCollection = new Collection<GodPvpRankItem>(false);
    public Collection<GodPvpRankItem> RankCollection { get { return _privateRankCollection; } }
}

public class GodPvpHistory : Context
{
    /// <summary>
    /// Both entries are created in the constructor and are never replaced. The history view can
    /// therefore bind to Data1 and Data2 before any records are filled in.
    /// </summary>
    public GodPvpHistory()
    {
        Data1 = new GodPvpHistoryItem();
        Data2 = new GodPvpHistoryItem();
    }
    public GodPvpHistoryItem Data1 { get; private set; }
    public GodPvpHistoryItem Data2 { get; private set; }

    /// <summary>
    /// HavePre and HaveNext are only stored here. The paging handlers below do not read them.
    /// </summary>
    private readonly Property<bool> _privateHavePreProperty = new Property<bool>();
    public Property<bool> HavePreProperty { get { return _privateHavePreProperty; } }
    public bool HavePre
    {
        get { return HavePreProperty.GetValue(); }
        set { HavePreProperty.SetValue(value); }
    }
    private readonly Property<bool> _privateHaveNextProperty = new Property<bool>();
    public Property<bool> HaveNextProperty { get { return _privateHaveNextProperty; } }
    public bool HaveNext
    {
        get { return HaveNextProperty.GetValue(); }
        set { HaveNextProperty.SetValue(value); }
    }
    public void OnClickPre()
    {
        // Forwards to OnClickFrontPage without checking HavePre. OnClickNext likewise forwards to
        // OnClickBackPage without checking HaveNext.
        MainPageMgr.instance.Context.pageGodPvp.OnClickFrontPage();
    }
    public void OnClickNext()
    {
        MainPageMgr.instance.Context.pageGodPvp.OnClickBackPage();
    }
}

public class GodPvpRankItem : BaseUnitContext
{
    /// <summary>
    /// A ranked player row that can be copied from another BaseUnitContext. Besides its display
    /// strings it carries UID, which GetPlayerInfo uses to request details about that player.
    /// </summary>
    private readonly Property<string> _privateUIDProperty = new Property<string>();
    public Property<string> UIDProperty { get { return _privateUIDProperty; } }
    public string UID
    {
        get { return UIDProperty.GetValue(); }
        set { UIDProperty.SetValue(value); }
    }
    /// <summary>
    /// Three separate bool flags rather than one number. Nothing here keeps them exclusive, and
    /// Copy carries all three over exactly as they are.
    /// </summary>
    private readonly Property<bool> _privateIsRank1Property = new Property<bool>();
    public Property<bool> IsRank1Property { get { return _privateIsRank1Property; } }
    public bool IsRank1
    {
        get { return IsRank1Property.GetValue(); }
        set { IsRank1Property.SetValue(value); }
    }
    private readonly Property<bool> _privateIsRank2Property = new Property<bool>();
    public Property<bool> IsRank2Property { get { return _privateIsRank2Property; } }
    public bool IsRank2
    {
        get { return IsRank2Property.GetValue(); }
        set { IsRank2Property.SetValue(value); }
    }
    private readonly Property<bool> _privateIsRank3Property = new Property<bool>();
    public Property<bool> IsRank3Property { get { return _privateIsRank3Property; } }
    public bool IsRank3
    {
        get { return IsRank3Property.GetValue(); }
        set { IsRank3Property.SetValue(value); }
    }
    /// <summary>
    /// Rank, Win, Lost, WinPoint, FightVal and Level are all held as strings, so any counts or
    /// scores in them arrive already formatted.
    /// </summary>
    private readonly Property<string> _privateRankProperty = new Property<string>();
    public Property<string> RankProperty { get { return _privateRankProperty; } }
    public string Rank
    {
        get { return RankProperty.GetValue(); }
        set { RankProperty.SetValue(value); }
    }
    private readonly Property<string> _privateSummonerIconProperty = new Property<string>();
    public Property<string> SummonerIconProperty { get { return _privateSummonerIconProperty; } }
    public string SummonerIcon
    {
        get { return SummonerIconProperty.GetValue(); }
        set { SummonerIconProperty.SetValue(value); }
    }
    private readonly Property<string> _privateNameProperty = new Property<string>();
    public Property<string> NameProperty { get { return _privateNameProperty; } }
    public string Name
    {
        get { return NameProperty.GetValue(); }
        set { NameProperty.SetValue(value); }
    }
    private readonly Property<string> _privateFightValProperty = new Property<string>();
    public Property<string> FightValProperty { get { return _privateFightValProperty; } }
    public string FightVal
    {
        get { return FightValProperty.GetValue(); }
        set { FightValProperty.SetValue(value); }
    }
    private readonly Property<string> _privateWinProperty = new Property<string>();
    public Property<string> WinProperty { get { return _privateWinProperty; } }
    public string Win
    {
        get { return WinProperty.GetValue(); }
        set { WinProperty.SetValue(value); }
    }
    private readonly Property<string> _privateLostProperty = new Property<string>();
    public Property<string> LostProperty { get { return _privateLostProperty; } }
    public string Lost
    {
        get { return LostProperty.GetValue(); }
        set { LostProperty.SetValue(value); }
    }
    private readonly Property<string> _privateWinPointProperty = new Property<string>();
    public Property<string> WinPointProperty { get { return _privateWinPointProperty; } }
    public string WinPoint
    {
        get { return WinPointProperty.GetValue(); }
        set { WinPointProperty.SetValue(value); }
    }
    private readonly Property<string> _privateLevelProperty = new Property<string>();
    public Property<string> LevelProperty { get { return _privateLevelProperty; } }
    public string Level
    {
        get { return LevelProperty.GetValue(); }
        set { LevelProperty.SetValue(value); }
    }
    private readonly Property<string> _privateIconProperty = new Property<string>();
    public Property<string> IconProperty { get { return _privateIconProperty; } }
    public string Icon
    {
        get { return IconProperty.GetValue(); }
        set { IconProperty.SetValue(value); }
    }
    private readonly Property<string> _privateHeroBgProperty = new Property<string>();
    public Property<string> HeroBgProperty { get { return _privateHeroBgProperty; } }
    public string HeroBg
    {
        get { return HeroBgProperty.GetValue(); }
        set { HeroBgProperty.SetValue(value); }
    }
    private readonly Property<string> _privateHeroBoxProperty = new Property<string>();
    public Property<string> HeroBoxProperty { get { return _privateHeroBoxProperty; } }
    public string HeroBox
    {
        get { return HeroBoxProperty.GetValue(); }
        set { HeroBoxProperty.SetValue(value); }
    }

    /// <summary>
    /// Precondition: source must be a GodPvpRankItem. For any other type, or for null, the as-cast
    /// gives null and the next line throws NullReferenceException before anything is written. For a
    /// matching source, all fifteen properties declared in this class are copied one at a time.
    /// </summary>
    public override void Copy(BaseUnitContext source)
    {
        GodPvpRankItem item = source as GodPvpRankItem;
        UID = item.UID;
        WinPoint = item.WinPoint;
        Lost = item.Lost;
        Win = item.Win;
        FightVal = item.FightVal;
        Name = item.Name;
        SummonerIcon = item.SummonerIcon;
        Rank = item.Rank;
        IsRank1 = item.IsRank1;
        IsRank2 = item.IsRank2;
        IsRank3 = item.IsRank3;
        Level = item.Level;
        Icon = item.Icon;
        HeroBg = item.HeroBg;
        HeroBox = item.HeroBox;
        // Runs last, after every field of this class has been assigned, so whatever the base class
        // copies comes after them.
        base.Copy(source);
    }

    public void GetPlayerInfo()
    {
        // Compares this row's UID with the logged-in user's uid converted to a string. UID must be
        // non-null here, because calling Equals on null throws. When the two match, the player has
        // tapped their own row: a localized text tip is shown and the method returns without
        // sending a request.
        if (UID.Equals(UserMgr.instance.GetValue( UserKey.uid).ToString() ))
        {
            CommonPageMgr.instance.BringTextTip(LocalizationMgr.instance.GetValue("此乃本人!"));
            return;
        }
        // Builds the request body for another player. targetUid is this row's UID, title is a
        // localized heading, and pos is always 1. The dictionary is sent as request "7108", with
        // true as the third argument, the same flag every request in this file passes.
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("targetUid", this.UID);
        data.Add("title", LocalizationMgr.instance.GetValue("玩家信息"));
        data.Add("pos",  1);
        HttpRequestControl.instance.SendRequest("7108", data, true);
        // Logs through UnityEngine.Debug rather than the Debuger used in GodPvpPreTeam, and has no
        // other effect.
        Debug.Log("获取玩家信息");
    }
}

public class GodPvpRank : Context
{
    /// <summary>
    /// The full ranking view: the shared row list, one separate UserItem row for the current
    /// player, and an IsMyRank flag.
    /// </summary>
    private readonly Collection<GodPvpRankItem> _privateRankCollection = new Collection<GodPvpRankItem>(false);
    public Collection<GodPvpRankItem> RankCollection { get { return _privateRankCollection; } }
    public GodPvpRank()
    {
        // UserItem is created here and never replaced, so it always exists even when the list is
        // empty. Nothing in this class links it to any entry in RankCollection.
        UserItem = new GodPvpRankItem();
    }
    private readonly Property<bool> _privateIsMyRankProperty = new Property<bool>();
    public Property<bool> IsMyRankProperty { get { return _privateIsMyRankProperty; } }
    public bool IsMyRank
    {
        get { return IsMyRankProperty.GetValue(); }
        set { IsMyRankProperty.SetValue(value); }
    }
    public GodPvpRankItem UserItem { get; private set; }
}

public class GodPvpFight : Context
{
    /// <summary>
    /// Root context for the PvP screen. All seven child contexts are created here, once, so
    /// bindings can reach match, select, ban, log, preTeam, rule and MyInfo at any time, and the
    /// private setters keep those objects fixed.
    /// </summary>
    public GodPvpFight()
    {
        match = new GodPvpFightMatch();

        select = new GodPvpFightSelect();

        ban = new GodPvpFightBan();
        log = new GodPvpFightLog();
        preTeam = new GodPvpPreTeam();

        rule = new GodPvpFightRule();

        MyInfo = new GodPvpInfo();
    }
    public GodPvpFightMatch match { get; private set; }
    public GodPvpFightSelect select { get; private set; }
    public GodPvpFightBan ban { get; private set; }
    public GodPvpFightLog log { get; private set; }
    public GodPvpPreTeam preTeam { get; private set; }
    public GodPvpFightRule rule { get; private set; }
    public GodPvpInfo MyInfo { get; private set; }
    /// <summary>
    /// The remaining fields are display values set by other code. Division, Pot, NextPot, GetTime
    /// and RemainTimes are strings, while IsShowTime and IsShowRiseLogo are independent flags.
    /// </summary>
    private readonly Property<string> _privateDivisionTipProperty = new Property<string>();
    public Property<string> DivisionTipProperty { get { return _privateDivisionTipProperty; } }
    public string DivisionTip
    {
        get { return DivisionTipProperty.GetValue(); }
        set { DivisionTipProperty.SetValue(value); }
    }
    private readonly Property<bool> _privateIsShowTimeProperty = new Property<bool>();
    public Property<bool> IsShowTimeProperty { get { return _privateIsShowTimeProperty; } }
    public bool IsShowTime
    {
        get { return IsShowTimeProperty.GetValue(); }
        set { IsShowTimeProperty.SetValue(value); }
    }
    private readonly Property<string> _privateGetTimeProperty = new Property<string>();
    public Property<string> GetTimeProperty { get { return _privateGetTimeProperty; } }
    public string GetTime
    {
        get { return GetTimeProperty.GetValue(); }
        set { GetTimeProperty.SetValue(value); }
    }
    private readonly Property<string> _privateRemainTimesProperty = new Property<string>();
    public Property<string> RemainTimesProperty { get { return _privateRemainTimesProperty; } }
    public string RemainTimes
    {
        get { return RemainTimesProperty.GetValue(); }
        set { RemainTimesProperty.SetValue(value); }
    }
    private readonly Property<string> _privateRankLogoProperty = new Property<string>();
    public Property<string> RankLogoProperty { get { return _privateRankLogoProperty; } }
    public string RankLogo
    {
        get { return RankLogoProperty.GetValue(); }
        set { RankLogoProperty.SetValue(value); }
    }
    private readonly Property<bool> _privateIsShowRiseLogoProperty = new Property<bool>();
    public Property<bool> IsShowRiseLogoProperty { get { return _privateIsShowRiseLogoProperty; } }
    public bool IsShowRiseLogo
    {
        get { return IsShowRiseLogoProperty.GetValue(); }
        set { IsShowRiseLogoProperty.SetValue(value); }
    }
    private readonly Property<string> _privateDivisionProperty = new Property<string>();
    public Property<string> DivisionProperty { get { return _privateDivisionProperty; } }
    public string Division
    {
        get { return DivisionProperty.GetValue(); }
        set { DivisionProperty.SetValue(value); }
    }
    private readonly Property<string> _privatePotProperty = new Property<string>();
    public Property<string> PotProperty { get { return _privatePotProperty; } }
    public string Pot
    {
        get { return PotProperty.GetValue(); }
        set { PotProperty.SetValue(value); }
    }
    private readonly Property<string> _privateNextPotProperty = new Property<string>();
    public Property<string> NextPotProperty { get { return _privateNextPotProperty; } }
    public string NextPot
    {
        get { return NextPotProperty.GetValue(); }
        set { NextPotProperty.SetValue(value); }
    }
    /// <summary>
    /// Two row lists. GodPvpList holds GodPvpItemContext rows and GodPvpRiseList holds
    /// GodPvpRiseItemContext rows. Both fields are readonly, so a refresh changes their contents,
    /// not the instances.
    /// </summary>
    private readonly Collection<GodPvpItemContext> _privateGodPvpList = new Collection<GodPvpItemContext>(false);
    public Collection<GodPvpItemContext> GodPvpList { get { return _privateGodPvpList; } }
    private readonly Collection<GodPvpRiseItemContext> _privateGodPvpRiseList = new Collection<GodPvpRiseItemContext>(false);
    public Collection<GodPvpRiseItemContext> GodPvpRiseList { get { return _privateGodPvpRiseList; } }
    /// <summary>
    /// 点击匹配
    /// </summary>
    public void RiseMatchOnClick()
    {
        // Forwards to the page's rise-match list handler. OnClickMatch, OnClickInfo,
        // OnClickBuyTimes and OnClickCloseRiseMatch also go straight to pageGodPvp methods.
        MainPageMgr.instance.Context.pageGodPvp.OnClickRiseMatchList();
    }

    public void OnClickMatch()
    {
        MainPageMgr.instance.Context.pageGodPvp.OnClickMatch();
    }
    public void OnClickPreTeam()
    {
        // Takes the request route instead of the page route. It sends code "2155" with null data
        // and true, so the preset-team panel is not opened here, while GodPvpPreTeam's close
        // button goes through the page.
        HttpRequestControl.instance.SendRequest("2155", null, true); ;
    }
    public void OnClickInfo()
    {
        MainPageMgr.instance.Context.pageGodPvp.ShowRule();
    }
    public void OnClickNote()
    {
        // Same request route as OnClickPreTeam, with code "2060" and no body. OnClickStore and
        // OnClickRanking below follow the same pattern with "2062" and "2058".
        HttpRequestControl.instance.SendRequest("2060", null, true); ;
    }
    public void OnClickBuyTimes()
    {
        MainPageMgr.instance.Context.pageGodPvp.OnClickBuyTimes();
    }
    public void OnClickStore()
    {
        HttpRequestControl.instance.SendRequest("2062", null, true); ;
    }
    public void OnClickRanking()
    {
        HttpRequestControl.instance.SendRequest("2058", null, true); ;
    }
    public void OnClickCloseRiseMatch()
    {
        MainPageMgr.instance.Context.pageGodPvp.OnClickCloseRiseMatch();
    }
}

/// <summary>
/// A row in GodPvpList. Because it overrides Copy(BaseUnitContext), BaseItemContext must derive
/// from BaseUnitContext, so these rows copy values into each other the same way GodPvpRankItem
/// does.
/// </summary>
public class GodPvpItemContext : BaseItemContext
{
    private readonly Property<string> _privateRankProperty = new Property<string>();
    public Property<string> RankProperty { get { return _privateRankProperty; } }
    public string Rank
    {
        get { return RankProperty.GetValue(); }
        set { RankProperty.SetValue(value); }
    }
    private readonly Property<string> _privateSummonerIconProperty = new Property<string>();
    public Property<string> SummonerIconProperty { get { return _privateSummonerIconProperty; } }
    public string SummonerIcon
    {
        get { return SummonerIconProperty.GetValue(); }
        set { SummonerIconProperty.SetValue(value); }
    }
    /// <summary>
    /// IsMyInfo and IsRank are plain flags set by other code, and Copy carries them across
    /// unchanged.
    /// </summary>
    private readonly Property<bool> _privateIsMyInfoProperty = new Property<bool>();
    public Property<bool> IsMyInfoProperty { get { return _privateIsMyInfoProperty; } }
    public bool IsMyInfo
    {
        get { return IsMyInfoProperty.GetValue(); }
        set { IsMyInfoProperty.SetValue(value); }
    }
    private readonly Property<bool> _privateIsRankProperty = new Property<bool>();
    public Property<bool> IsRankProperty { get { return _privateIsRankProperty; } }
    public bool IsRank
    {
        get { return IsRankProperty.GetValue(); }
        set { IsRankProperty.SetValue(value); }
    }
    private readonly Property<string> _privateHeroBgProperty = new Property<string>();
    public Property<string> HeroBgProperty { get { return _privateHeroBgProperty; } }
    public string HeroBg
    {
        get { return HeroBgProperty.GetValue(); }
        set { HeroBgProperty.SetValue(value); }
    }
    private readonly Property<string> _privateHeroBoxProperty = new Property<string>();
    public Property<string> HeroBoxProperty { get { return _privateHeroBoxProperty; } }
    public string HeroBox
    {
        get { return HeroBoxProperty.GetValue(); }
        set { HeroBoxProperty.SetValue(value); }
    }
    private readonly Property<string> _privateRankBoxProperty = new Property<string>();
    public Property<string> RankBoxProperty { get { return _privateRankBoxProperty; } }
    public string RankBox
    {
        get { return RankBoxProperty.GetValue(); }
        set { RankBoxProperty.SetValue(value); }
    }
    private readonly Property<string> _privateRankIconProperty = new Property<string>();
    public Property<string> RankIconProperty { get { return _privateRankIconProperty; } }
    public string RankIcon
    {
        get { return RankIconProperty.GetValue(); }
        set { RankIconProperty.SetValue(value); }
    }
    private readonly Property<string> _privateNameProperty = new Property<string>();
    public Property<string> NameProperty { get { return _privateNameProperty; } }
    public string Name
    {
        get { return NameProperty.GetValue(); }
        set { NameProperty.SetValue(value); }
    }
    private readonly Property<string> _privateFightValProperty = new Property<string>();
    public Property<string> FightValProperty { get { return _privateFightValProperty; } }
    public string FightVal
    {
        get { return FightValProperty.GetValue(); }
        set { FightValProperty.SetValue(value); }
    }
    private readonly Property<string> _privatePointValProperty = new Property<string>();
    public Property<string> PointValProperty { get { return _privatePointValProperty; } }
    public string PointVal
    {
        get { return PointValProperty.GetValue(); }
        set { PointValProperty.SetValue(value); }
    }

    /// <summary>
    /// Same rule as GodPvpRankItem.Copy: source must be a GodPvpItemContext, or the as-cast gives
    /// null and the next line throws. All eleven properties declared in this class are copied, and
    /// base.Copy runs last.
    /// </summary>
    public override void Copy(BaseUnitContext source)
    {
        GodPvpItemContext item = source as GodPvpItemContext;
        Rank = item.Rank;
        SummonerIcon = item.SummonerIcon;
        RankBox = item.RankBox;
        RankIcon = item.RankIcon;
        HeroBg = item.HeroBg;
        PointVal = item.PointVal;
        HeroBox = item.HeroBox;
        Name = item.Name;
        FightVal = item.FightVal;
        IsRank = item.IsRank;
        IsMyInfo = item.IsMyInfo;
        base.Copy(source);
    }
}
