/*
 * Fills the hugemoney team result page: a header comparing a left and a right guild, plus one row
 * for each entry in Guild_team_winMgr's IdDataDic. Each row pairs a left and a right member by
 * that entry's id and shows each member's name, win or lose icon and three hero pictures. Fid
 * picks the title and is passed to Guild_winMgr to find the two guilds. The win and loss counts
 * come from the left guild's wins and the number of entries in IdDataDic. GetIconName turns a
 * member's crops JSON into icon, background or frame names for one hero, with a fixed fallback
 * name when no hero is found. The context classes hold the bound values.
 */
using System.Collections.Generic;
using EZData;
using MiniJSON;
using UnityEngine;

public class HugemoneyTeamResultContext : EZData.Context
{
    public HugemoneyTeamResultContext()
    {
        // GuildFSInfor is created once here and then only has its fields rewritten; its property
        // setter is private.
        GuildFSInfor = new GuildFightStateInfor();
    }

    /// <summary>
    /// One GuildMemberFightStateInfor per member row; BrushTeamData clears it and refills it from
    /// IdDataDic.
    /// </summary>
    private readonly Collection<GuildMemberFightStateInfor> _privateUserFightList = new Collection<GuildMemberFightStateInfor>(false);
    public GuildFightStateInfor GuildFSInfor { get; private set; }  // 战队页面数据
    /// <summary>
    /// Getter-only and always the same instance, so bindings attached to it stay valid across
    /// refreshes.
    /// </summary>
    public Collection<GuildMemberFightStateInfor> UserFightList  // 参赛队员列表（队列）
    {
        get
        {
            return _privateUserFightList;
        }
    }
    /// <summary>
    /// Backing value for Title; BrushTeamData sets it from Fid.
    /// </summary>
    private readonly Property<string> _privateTitleProperty = new Property<string>();

    public Property<string> TitleProperty
    {
        get
        {
            return _privateTitleProperty;
        }
    }

    /// <summary>
    /// Reads and writes go through TitleProperty, the object that is exposed beside it.
    /// </summary>
    public string Title
    {
        get
        {
            return TitleProperty.GetValue();
        }
        set
        {
            TitleProperty.SetValue(value);
        }
    }
}


/// <summary>
/// Header values for the two guilds: L is the guild that Guild_winMgr returns with true for Fid,
/// and R is the one it returns with false.
/// </summary>
public class GuildFightStateInfor : EZData.Context{
    /// <summary>
    /// Each private Property below backs one public string pair further down; the Property getters
    /// expose the same object every time.
    /// </summary>
    private readonly EZData.Property<string> _privateLGuildIconProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateLGuildNameProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateLwinProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateLLostProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateRGuildNameProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateRGuildIconProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateRWinProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateRLostProperty = new EZData.Property<string>();

    /// <summary>
    /// Bound object for the left guild's icon name.
    /// </summary>
    public EZData.Property<string> LGuildIconProperty
    {
        get
        {
            return _privateLGuildIconProperty;
        }
    }

    /// <summary>
    /// Set to the left guild's gicon, or to the fixed fallback name when gicon is empty.
    /// </summary>
    public string LGuildIcon
    {
        get
        {
            return LGuildIconProperty.GetValue();
        }
        set
        {
            LGuildIconProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Bound object for the left guild's name.
    /// </summary>
    public EZData.Property<string> LGuildNameProperty
    {
        get
        {
            return _privateLGuildNameProperty;
        }
    }

    /// <summary>
    /// Set to the left guild's gname, or to the localized "暂无战队" text when gname is empty.
    /// </summary>
    public string LGuildName
    {
        get
        {
            return LGuildNameProperty.GetValue();
        }
        set
        {
            LGuildNameProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Bound object for the left win text.
    /// </summary>
    public EZData.Property<string> LwinProperty
    {
        get
        {
            return _privateLwinProperty;
        }
    }

    /// <summary>
    /// Holds the localized "{0}胜" text filled with the left guild's win count.
    /// </summary>
    public string Lwin
    {
        get
        {
            return LwinProperty.GetValue();
        }
        set
        {
            LwinProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Bound object for the left loss text.
    /// </summary>
    public EZData.Property<string> LLostProperty
    {
        get
        {
            return _privateLLostProperty;
        }
    }

    /// <summary>
    /// Holds the number of IdDataDic entries minus the left wins. Example: 5 entries and 3 left
    /// wins give 2.
    /// </summary>
    public string LLost
    {
        get
        {
            return LLostProperty.GetValue();
        }
        set
        {
            LLostProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Bound object for the right guild's name.
    /// </summary>
    public EZData.Property<string> RGuildNameProperty
    {
        get
        {
            return _privateRGuildNameProperty;
        }
    }

    /// <summary>
    /// Set to the right guild's gname, or to the localized "暂无战队" text when it is empty.
    /// </summary>
    public string RGuildName
    {
        get
        {
            return RGuildNameProperty.GetValue();
        }
        set
        {
            RGuildNameProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Bound object for the right guild's icon name.
    /// </summary>
    public EZData.Property<string> RGuildIconProperty
    {
        get
        {
            return _privateRGuildIconProperty;
        }
    }

    /// <summary>
    /// Set to the right guild's gicon, or to a fallback literal when it is empty.
    /// </summary>
    public string RGuildIcon
    {
        get
        {
            return RGuildIconProperty.GetValue();
        }
        set
        {
            RGuildIconProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Bound object for the right win text.
    /// </summary>
    public EZData.Property<string> RWinProperty
    {
        get
        {
            return _privateRWinProperty;
        }
    }

    /// <summary>
    /// Mirrors the left losses: the entry count minus the left wins.
    /// </summary>
    public string RWin
    {
        get
        {
            return RWinProperty.GetValue();
        }
        set
        {
            RWinProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Bound object for the right loss text.
    /// </summary>
    public EZData.Property<string> RLostProperty
    {
        get
        {
            return _privateRLostProperty;
        }
    }

    /// <summary>
    /// Mirrors the left wins, so the right side's win and loss counts add up to the same total as
    /// the left side's.
    /// </summary>
    public string RLost
    {
        get
        {
            return RLostProperty.GetValue();
        }
        set
        {
            RLostProperty.SetValue(value);
        }
    }
}

/// <summary>
/// One result row: for each side, the member's name, a win or lose icon name, and three heroes with
/// an icon, background and frame each.
/// </summary>
public class GuildMemberFightStateInfor : EZData.Context
{
    /// <summary>
    /// Fields and pairs repeat one pattern: a private Property, a getter that exposes it, and a
    /// string that reads and writes through it.
    /// </summary>
    private readonly EZData.Property<string> _privateLUserNameProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateLHeroIcon1Property = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateLHeroBg1Property = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateLHeroBox1Property = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateLHeroIcon2Property = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateLHeroBg2Property = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateLHeroBox2Property = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateLHeroIcon3Property = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateLHeroBg3Property = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateLHeroBox3Property = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateLIconProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateRUserNameProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateRHeroIcon1Property = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateRHeroBg1Property = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateRHeroBox1Property = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateRHeroIcon2Property = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateRHeroBg2Property = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateRHeroBox2Property = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateRHeroIcon3Property = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateRHeroBg3Property = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateRHeroBox3Property = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateRIconProperty = new EZData.Property<string>();

    /// <summary>
    /// Bound object for the left member's nickname.
    /// </summary>
    public EZData.Property<string> LUserNameProperty
    {
        get
        {
            return _privateLUserNameProperty;
        }
    }

    /// <summary>
    /// Filled from the left guild's member data for this row's id.
    /// </summary>
    public string LUserName
    {
        get
        {
            return LUserNameProperty.GetValue();
        }
        set
        {
            LUserNameProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Bound object for the first left hero's icon.
    /// </summary>
    public EZData.Property<string> LHeroIcon1Property
    {
        get
        {
            return _privateLHeroIcon1Property;
        }
    }

    /// <summary>
    /// GetIconName with Types "1" for hero 1 of the left crops.
    /// </summary>
    public string LHeroIcon1
    {
        get
        {
            return LHeroIcon1Property.GetValue();
        }
        set
        {
            LHeroIcon1Property.SetValue(value);
        }
    }

    /// <summary>
    /// Bound object for the first left hero's background.
    /// </summary>
    public EZData.Property<string> LHeroBg1Property
    {
        get
        {
            return _privateLHeroBg1Property;
        }
    }

    /// <summary>
    /// GetIconName with Types "2": the "head_box0…b" name built from the hero's cid.
    /// </summary>
    public string LHeroBg1
    {
        get
        {
            return LHeroBg1Property.GetValue();
        }
        set
        {
            LHeroBg1Property.SetValue(value);
        }
    }

    /// <summary>
    /// Bound object for the first left hero's frame.
    /// </summary>
    public EZData.Property<string> LHeroBox1Property
    {
        get
        {
            return _privateLHeroBox1Property;
        }
    }

    /// <summary>
    /// GetIconName with Types "3": the "head_box0…1a" name built from the hero's cid.
    /// </summary>
    public string LHeroBox1
    {
        get
        {
            return LHeroBox1Property.GetValue();
        }
        set
        {
            LHeroBox1Property.SetValue(value);
        }
    }

    /// <summary>
    /// Second left hero: the same three values as the first, taken from hero 2 in the crops array.
    /// </summary>
    public EZData.Property<string> LHeroIcon2Property
    {
        get
        {
            return _privateLHeroIcon2Property;
        }
    }

    public string LHeroIcon2
    {
        get
        {
            return LHeroIcon2Property.GetValue();
        }
        set
        {
            LHeroIcon2Property.SetValue(value);
        }
    }

    /// <summary>
    /// Background for the second left hero, from GetIconName with Types "2".
    /// </summary>
    public EZData.Property<string> LHeroBg2Property
    {
        get
        {
            return _privateLHeroBg2Property;
        }
    }

    public string LHeroBg2
    {
        get
        {
            return LHeroBg2Property.GetValue();
        }
        set
        {
            LHeroBg2Property.SetValue(value);
        }
    }

    /// <summary>
    /// Frame for the second left hero, from GetIconName with Types "3".
    /// </summary>
    public EZData.Property<string> LHeroBox2Property
    {
        get
        {
            return _privateLHeroBox2Property;
        }
    }

    public string LHeroBox2
    {
        get
        {
            return LHeroBox2Property.GetValue();
        }
        set
        {
            LHeroBox2Property.SetValue(value);
        }
    }

    /// <summary>
    /// Third left hero: taken from hero 3 in the crops array, or the fallback name when the array
    /// is shorter.
    /// </summary>
    public EZData.Property<string> LHeroIcon3Property
    {
        get
        {
            return _privateLHeroIcon3Property;
        }
    }

    public string LHeroIcon3
    {
        get
        {
            return LHeroIcon3Property.GetValue();
        }
        set
        {
            LHeroIcon3Property.SetValue(value);
        }
    }

    public EZData.Property<string> LHeroBg3Property
    {
        get
        {
            return _privateLHeroBg3Property;
        }
    }

    public string LHeroBg3
    {
        get
        {
            return LHeroBg3Property.GetValue();
        }
        set
        {
            LHeroBg3Property.SetValue(value);
        }
    }

    public EZData.Property<string> LHeroBox3Property
    {
        get
        {
            return _privateLHeroBox3Property;
        }
    }

    public string LHeroBox3
    {
        get
        {
            return LHeroBox3Property.GetValue();
        }
        set
        {
            LHeroBox3Property.SetValue(value);
        }
    }

    /// <summary>
    /// Bound object for the left member's result icon.
    /// </summary>
    public EZData.Property<string> LIconProperty
    {
        get
        {
            return _privateLIconProperty;
        }
    }

    /// <summary>
    /// Set to "icon_win" or "icon_lose" from GetUserWinOrLose for the left guild and this row's id.
    /// </summary>
    public string LIcon
    {
        get
        {
            return LIconProperty.GetValue();
        }
        set
        {
            LIconProperty.SetValue(value);
        }
    }

    /// <summary>
    /// The R properties repeat the L layout for the member of the right guild with the same id.
    /// </summary>
    public EZData.Property<string> RUserNameProperty
    {
        get
        {
            return _privateRUserNameProperty;
        }
    }

    public string RUserName
    {
        get
        {
            return RUserNameProperty.GetValue();
        }
        set
        {
            RUserNameProperty.SetValue(value);
        }
    }

    public EZData.Property<string> RHeroIcon1Property
    {
        get
        {
            return _privateRHeroIcon1Property;
        }
    }

    /// <summary>
    /// Right hero icons, backgrounds and frames are filled from RCrops exactly as the left ones are
    /// from LCrops.
    /// </summary>
    public string RHeroIcon1
    {
        get
        {
            return RHeroIcon1Property.GetValue();
        }
        set
        {
            RHeroIcon1Property.SetValue(value);
        }
    }

    public EZData.Property<string> RHeroBg1Property
    {
        get
        {
            return _privateRHeroBg1Property;
        }
    }

    public string RHeroBg1
    {
        get
        {
            return RHeroBg1Property.GetValue();
        }
        set
        {
            RHeroBg1Property.SetValue(value);
        }
    }

    public EZData.Property<string> RHeroBox1Property
    {
        get
        {
            return _privateRHeroBox1Property;
        }
    }

    public string RHeroBox1
    {
        get
        {
            return RHeroBox1Property.GetValue();
        }
        set
        {
            RHeroBox1Property.SetValue(value);
        }
    }

    public EZData.Property<string> RHeroIcon2Property
    {
        get
        {
            return _privateRHeroIcon2Property;
        }
    }

    public string RHeroIcon2
    {
        get
        {
            return RHeroIcon2Property.GetValue();
        }
        set
        {
            RHeroIcon2Property.SetValue(value);
        }
    }

    public EZData.Property<string> RHeroBg2Property
    {
        get
        {
            return _privateRHeroBg2Property;
        }
    }

    public string RHeroBg2
    {
        get
        {
            return RHeroBg2Property.GetValue();
        }
        set
        {
            RHeroBg2Property.SetValue(value);
        }
    }

    public EZData.Property<string> RHeroBox2Property
    {
        get
        {
            return _privateRHeroBox2Property;
        }
    }

    public string RHeroBox2
    {
        get
        {
            return RHeroBox2Property.GetValue();
        }
        set
        {
            RHeroBox2Property.SetValue(value);
        }
    }

    public EZData.Property<string> RHeroIcon3Property
    {
        get
        {
            return _privateRHeroIcon3Property;
        }
    }

    public string RHeroIcon3
    {
        get
        {
            return RHeroIcon3Property.GetValue();
        }
        set
        {
            RHeroIcon3Property.SetValue(value);
        }
    }

    public EZData.Property<string> RHeroBg3Property
    {
        get
        {
            return _privateRHeroBg3Property;
        }
    }

    public string RHeroBg3
    {
        get
        {
            return RHeroBg3Property.GetValue();
        }
        set
        {
            RHeroBg3Property.SetValue(value);
        }
    }

    public EZData.Property<string> RHeroBox3Property
    {
        get
        {
            return _privateRHeroBox3Property;
        }
    }

    public string RHeroBox3
    {
        get
        {
            return RHeroBox3Property.GetValue();
        }
        set
        {
            RHeroBox3Property.SetValue(value);
        }
    }

    public EZData.Property<string> RIconProperty
    {
        get
        {
            return _privateRIconProperty;
        }
    }

    /// <summary>
    /// Set to "icon_win" or "icon_lose" from GetUserWinOrLose for the right guild and this row's
    /// id.
    /// </summary>
    public string RIcon
    {
        get
        {
            return RIconProperty.GetValue();
        }
        set
        {
            RIconProperty.SetValue(value);
        }
    }
}

public class PageHugemoneyTeamResult : TweenPage {
    HugemoneyTeamResultContext hugemoneyTeamResultContext;

    /// <summary>
    /// Optional scroll view; BrushHugemoneyTeamResult resets its position only when it is assigned.
    /// </summary>
    public UIScrollView uv;
    /// <summary>
    /// Set from outside before the page is shown; it selects the title and is passed to every
    /// Guild_winMgr lookup.
    /// </summary>
    public string Fid;

    //   初始化
    protected override void Awake()
    {
        base.Awake();
        hugemoneyTeamResultContext = MonoSingleton<MainPageMgr>.instance.Context.hugemoneyTeamResultContext;
        MonoSingleton<MainPageMgr>.instance.Context.pageHugemoneyTeamResult = this;
    }

    protected override void OnPreBringIn()
    {
        base.OnPreBringIn();
        // The title, header and rows are rebuilt every time the page comes in.
        BrushTeamData();
    }

    /// <summary>
    /// Resets the scroll view to its start before rebuilding the data, so a refreshed list is not
    /// left scrolled partway down.
    /// </summary>
    void BrushHugemoneyTeamResult() {
        if (uv != null)
        {
            uv.ResetPosition();
        }
        BrushTeamData();
    }

    void BrushTeamData()
    {
        // Only "1" to "4" have titles; any other Fid leaves the title from the last fill
        // unchanged.
        switch (Fid)
        {
            case "1":
                hugemoneyTeamResultContext.Title = DataSingleton<LocalizationMgr>.instance.GetValue("冠军战斗结果");
                break;
            case "2":
                hugemoneyTeamResultContext.Title = DataSingleton<LocalizationMgr>.instance.GetValue("季军战斗结果");
                break;
            case "3":
                hugemoneyTeamResultContext.Title = DataSingleton<LocalizationMgr>.instance.GetValue("A组战斗结果");
                break;
            case "4":
                hugemoneyTeamResultContext.Title = DataSingleton<LocalizationMgr>.instance.GetValue("B组战斗结果");
                break;
        }
        string gicon = DataSingleton<Guild_winMgr>.instance.GetGuildInfor(Fid, true, Guild_battle_rankKey.gicon);
        // Empty guild data falls back to a fixed icon name and a localized placeholder name rather
        // than an empty string.
        hugemoneyTeamResultContext.GuildFSInfor.LGuildIcon = string.IsNullOrEmpty(gicon) ? ("AAAACCCC") : gicon;
        string gname = DataSingleton<Guild_winMgr>.instance.GetGuildInfor(Fid, true, Guild_battle_rankKey.gname);
        hugemoneyTeamResultContext.GuildFSInfor.LGuildName = string.IsNullOrEmpty(gname) ? ("暂无战队") : gname;
        // The left and right guild ids are the keys for every per-member lookup in the loop below.
        string Lgid = DataSingleton<Guild_winMgr>.instance.GetGuildInfor(Fid, true, Guild_battle_rankKey.gid);
        string Rgid = DataSingleton<Guild_winMgr>.instance.GetGuildInfor(Fid, false, Guild_battle_rankKey.gid);

        // GetWinNumber's text is parsed with int.Parse, so a non-numeric value throws here before
        // any counts are written.
        int LWin = int.Parse(DataSingleton<Guild_team_winMgr>.instance.GetWinNumber(Lgid, true));
        hugemoneyTeamResultContext.GuildFSInfor.Lwin = DataSingleton<LocalizationMgr>.instance.GetValue("{0}胜", LWin);
        // Losses are the entry count minus wins. Example: 5 entries and LWin 3 give the left side
        // "3胜" and "2负" and the right side "2胜" and "3负".
        hugemoneyTeamResultContext.GuildFSInfor.LLost = DataSingleton<LocalizationMgr>.instance.GetValue("{0}负", DataSingleton<Guild_team_winMgr>.instance.IdDataDic.Count - LWin);
        hugemoneyTeamResultContext.GuildFSInfor.RWin = DataSingleton<LocalizationMgr>.instance.GetValue("{0}胜", DataSingleton<Guild_team_winMgr>.instance.IdDataDic.Count - LWin);
        hugemoneyTeamResultContext.GuildFSInfor.RLost = DataSingleton<LocalizationMgr>.instance.GetValue("{0}负", LWin);

        string ricon = DataSingleton<Guild_winMgr>.instance.GetGuildInfor(Fid, false, Guild_battle_rankKey.gicon);
        hugemoneyTeamResultContext.GuildFSInfor.RGuildIcon = string.IsNullOrEmpty(ricon) ? ("AAAACCC") : ricon;
        string rname = DataSingleton<Guild_winMgr>.instance.GetGuildInfor(Fid, false, Guild_battle_rankKey.gname);
        hugemoneyTeamResultContext.GuildFSInfor.RGuildName = string.IsNullOrEmpty(rname) ? ("暂无战队") : rname;

        // Cleared rather than replaced, so the collection that bindings hold stays the same
        // object.
        if (hugemoneyTeamResultContext.UserFightList != null && hugemoneyTeamResultContext.UserFightList.Count >= 1) {
            hugemoneyTeamResultContext.UserFightList.Clear();
        }
        // Rows follow IdDataDic's entries; each entry's id field is used to look up the member on
        // both sides.
        foreach (KeyValuePair<string, Dictionary<string, string>> kv in DataSingleton<Guild_team_winMgr>.instance.IdDataDic)
        {
            GuildMemberFightStateInfor userFightList = new GuildMemberFightStateInfor();
            userFightList.LUserName = DataSingleton<Guild_team_winMgr>.instance.GetUserInforByGuildID(Lgid,GuildUserDataKey.nickname,kv.Value[Guild_team_winKey.id.ToString()]);
            userFightList.LIcon = DataSingleton<Guild_team_winMgr>.instance.GetUserWinOrLose(Lgid, kv.Value[Guild_team_winKey.id.ToString()]) ? "icon_win" : "icon_lose";
            userFightList.RUserName = DataSingleton<Guild_team_winMgr>.instance.GetUserInforByGuildID(Rgid, GuildUserDataKey.nickname, kv.Value[Guild_team_winKey.id.ToString()]);
            userFightList.RIcon = DataSingleton<Guild_team_winMgr>.instance.GetUserWinOrLose(Rgid, kv.Value[Guild_team_winKey.id.ToString()]) ? "icon_win" : "icon_lose";

            // crops is a member's JSON array of heroes; empty text sends every hero value for that
            // side to the fallback name below.
            string LCrops = DataSingleton<Guild_team_winMgr>.instance.GetUserInforByGuildID(Lgid, GuildUserDataKey.crops, kv.Value[Guild_team_winKey.id.ToString()]);
            string RCrops = DataSingleton<Guild_team_winMgr>.instance.GetUserInforByGuildID(Rgid, GuildUserDataKey.crops, kv.Value[Guild_team_winKey.id.ToString()]);
            if (!string.IsNullOrEmpty(LCrops))
            {
                // Each GetIconName call parses LCrops again; Number picks the hero (1 to 3) and
                // Types picks icon "1", background "2" or frame "3".
                userFightList.LHeroIcon1 = GetIconName(1, LCrops, "1");
                userFightList.LHeroBg1 = GetIconName(1, LCrops, "2");
                userFightList.LHeroBox1 = GetIconName(1, LCrops, "3");

                userFightList.LHeroIcon2 = GetIconName(2, LCrops, "1");
                userFightList.LHeroBg2 = GetIconName(2, LCrops, "2");
                userFightList.LHeroBox2 = GetIconName(2, LCrops, "3");

                userFightList.LHeroIcon3 = GetIconName(3, LCrops, "1");
                userFightList.LHeroBg3 = GetIconName(3, LCrops, "2");
                userFightList.LHeroBox3 = GetIconName(3, LCrops, "3");
            }
            else
            {
                // With no crops data, every hero picture on the left side uses the same fallback
                // name.
                userFightList.LHeroIcon1 = "AAAACCCC";
                userFightList.LHeroBg1 = "AAAACCCC";
                userFightList.LHeroBox1 = "AAAACCCC";

                userFightList.LHeroIcon2 = "AAAACCCC";
                userFightList.LHeroBg2 = "AAAACCCC";
                userFightList.LHeroBox2 = "AAAACCCC";

                userFightList.LHeroIcon3 = "AAAACCCC";
                userFightList.LHeroBg3 = "AAAACCCC";
                userFightList.LHeroBox3 = "AAAACCCC";
            }

            if (!string.IsNullOrEmpty(RCrops))
            {
                // Same nine lookups as the left side, using the right member's crops.
                userFightList.RHeroIcon1 = GetIconName(1, RCrops, "1");
                userFightList.RHeroBg1 = GetIconName(1, RCrops, "2");
                userFightList.RHeroBox1 = GetIconName(1, RCrops, "3");

                userFightList.RHeroIcon2 = GetIconName(2, RCrops, "1");
                userFightList.RHeroBg2 = GetIconName(2, RCrops, "2");
                userFightList.RHeroBox2 = GetIconName(2, RCrops, "3");

                userFightList.RHeroIcon3 = GetIconName(3, RCrops, "1");
                userFightList.RHeroBg3 = GetIconName(3, RCrops, "2");
                userFightList.RHeroBox3 = GetIconName(3, RCrops, "3");
            }
            else
            {
                // With no crops data, every hero picture on the right side uses the same fallback
                // name.
                userFightList.RHeroIcon1 = "AAAACCCC";
                userFightList.RHeroBg1 =  "AAAACCCC";
                userFightList.RHeroBox1 = "AAAACCCC";

                userFightList.RHeroIcon2 = "AAAACCCC";
                userFightList.RHeroBg2 = "AAAACCCC";
                userFightList.RHeroBox2 = "AAAACCCC";

                userFightList.RHeroIcon3 = "AAAACCCC";
                userFightList.RHeroBg3 = "AAAACCCC";
                userFightList.RHeroBox3 = "AAAACCCC";
            }

            // Each row is added only after both sides are filled.
            hugemoneyTeamResultContext.UserFightList.Add(userFightList);
        }
    }

    /// <summary>
    /// Number is 1-based. Example: Number 2 reads array index 1, the second hero.
    /// </summary>
    public string GetIconName(int Number,string StrContent,string Types) { 
        string icon = string.Empty;
        // The content must deserialize to a list; callers pass only non-empty crops strings.
        List<object> heroData = Json.Deserialize(StrContent) as List<object>;
        for (int i = 0; i < heroData.Count; i++)
        {
            // Only the item at index Number-1 is read; when the array has fewer items, icon stays
            // empty.
            if (Number-1 == i)
            {
                Dictionary<string, object> heroDic = heroData[i] as Dictionary<string, object>;
                HeroBottomCtx newHeroInfor = new HeroBottomCtx();
                icon = heroDic["cid"].ToString();
            }
        }
        // No hero at that position, or an empty cid, returns the fallback name for all three
        // Types.
        if (string.IsNullOrEmpty(icon))
        {
            return "AAAACCCC";
        }
        // Type "1" maps the cid to a skin icon through HeroSkinMgr.
        if (Types == "1")
        {
            icon = DataSingleton<HeroSkinMgr>.instance.GetHeroIconByHeroId(icon);
        }
        if (Types == "2")
        {
            // Types "2" and "3" use the last character of cid. Example: cid "1053" gives
            // "head_box03b" for "2" and "head_box031a" for "3".
            icon = "head_box0" + icon.Substring(icon.Length - 1, 1) + "b";
        }
        if (Types == "3")
        {
            icon = "head_box0" + icon.Substring(icon.Length - 1, 1) + "1a";
        }
        // A Types value other than "1", "2" or "3" returns the raw cid.
        return icon;
    }

    #region Unity事件


    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    #endregion
}
