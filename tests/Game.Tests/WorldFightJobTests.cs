using System;
using System.Collections.Generic;
using System.IO;
using GamePlayer;
using Xunit;

// The world fight: the lobby player's guild (made through the guild pages, which open at level 15) holds the castle; a second
// account (Other, B below) has a guild that the player invites into its league and that takes the invitation over HTTP, as its client would.
public sealed class WorldFightJobFixture : LobbyFixture
{
    public WorldFightJobFixture() : base("--init-level 15", true) { }

    // The other account's request to the game server: the reply's data, which must not be refused.
    public object As(string cmd, params object[] kv)
    {
        var reply = ChatJobFixture.As(Other, cmd, kv);
        Assert.False(reply.ContainsKey("infocode"), cmd + ": " + MiniJSON.Json.Serialize(reply));
        return reply["data"];
    }
}

[Collection("PlayerLoop")]
[TestCaseOrderer("DeclarationOrder", "Game.Tests")]
public class WorldFightJobTests : IClassFixture<WorldFightJobFixture>
{
    const string Point = "PageWorldFightPoint/";
    static string Nick { get { return DataSingleton<UserMgr>.instance.GetValue("nickname"); } }
    readonly WorldFightJobFixture f;

    public WorldFightJobTests(WorldFightJobFixture f) { this.f = f; }

    void Run(params string[] lines)
    {
        int from = f.Log.ToString().Length;
        foreach (string l in lines) Assert.True(f.Player.Execute(l), l);
        Assert.DoesNotContain("error:", f.Log.ToString().Substring(from));
    }

    // Picks the first three heroes of the bottom bar for the fight info's team.
    void PickTeam()
    {
        for (int i = 0; i < 3; i++) Run("click pageBottomCtx.HeroCollection." + i + ".OnClick");
    }

    [Fact]
    public void LeagueIsJoinedACrystalAttackedAndHeld()
    {
        // B's guild, and the player's own, made on its guild page: the first guild at the war holds the castle.
        string bGuild = ((Dictionary<string, object>)((Dictionary<string, object>)f.As("7201", "name", "Ravens", "icon", "1", "manifesto", "caw"))["guildInfo"])["id"].ToString();
        Run("click pageLobbyCtx.OnClickGuild", "wait 2",
            "click PageCreateGuild/MainPageTab(Clone)/vAnchor/ScrollView/Grid/MainPageTabButton(Clone)[1]", "wait 1",
            "type PageCreateGuild/Create/Name Wolves", "click PageCreateGuild/Create/Confirm", "wait 2");
        // A third hero, hero131 from the 30-day gift (the crystal's page sends teams of three; hero131's fight reads its type_heroAtkstep row).
        Run("click pageLobbyCtx.OnClick30GetHero", "wait 2", "click Page30GetHero/Get", "wait 3", "click pageGetHeroCtx.OnClickMask", "wait 2",
            "click getRewardCtx.OnClickOK", "wait 1", "click rewardGetHeroContext.ClosePlane", "wait 1");
        // The lobby loads the bottom hero bar that the crystal's page picks its team from.
        Run("click pageLobbyCtx.OnClickWorldFight", "wait 2");
        string show = f.Player.Show();
        Assert.Contains("label PageWorldFight/Fight/GuildName: Wolves", show);

        // The league: the player invites B's guild by its id; B takes the invitation; the league tab lists it as joined.
        Run("click PageWorldFight/MainPageTab(Clone)/vAnchor/ScrollView/Grid/MainPageTabButton(Clone)[3]", "wait 2",
            "click PageWorldFight/League/LookId", "type PageWorldFight/Invite/Id " + bGuild, "click PageWorldFight/Invite/Confirm", "wait 2");
        var war = (Dictionary<string, object>)f.As("7305");
        Assert.Equal("1", war["state"]);
        // Still a challenger, B's fight takes 500 off the castellan's tower (2), and its second hero takes the contested crystal's (5)
        // second position; then it takes the invitation and, in the castellan's camp, holds that tower's first position with its first.
        var bHeros = (List<object>)((Dictionary<string, object>)f.As("7316"))["heros"];
        f.As("7310", "id", "2", "hp", 500, "heros", "");
        f.As("7309", "id", "5", "position", 2, "heros", ((Dictionary<string, object>)bHeros[1])["id"] + ":100");
        f.As("7303", "guildId", war["guildId"], "result", 1);
        f.As("7313", "id", "2", "position", 1, "heros", ((Dictionary<string, object>)bHeros[0])["id"] + ":100");
        Run("click PageWorldFight/MainPageTab(Clone)/vAnchor/ScrollView/Grid/MainPageTabButton(Clone)[1]", "wait 1", "click PageWorldFight/MainPageTab(Clone)/vAnchor/ScrollView/Grid/MainPageTabButton(Clone)[3]", "wait 2");
        show = f.Player.Show();
        Assert.Contains("label PageWorldFight/League/Grid/000/Name: Ravens", show);
        Assert.Contains("label PageWorldFight/League/Grid/000/State: 1", show);

        Run("click PageWorldFight/MainPageTab(Clone)/vAnchor/ScrollView/Grid/MainPageTabButton(Clone)", "wait 1", "click PageWorldFight/Fight/Go", "wait 3");
        show = f.Player.Show();
        Assert.Contains("PageWorldFight, PageWorldFightField", show);
        // The map shows each crystal's state (2 the castellan's, 3 the challengers', 1 contested) and the castellan's links.
        Assert.Contains("list States (Items): 5 items", show);
        var battleMap = MonoSingleton<MainPageMgr>.instance.battleMap;
        var map = (BattleMapSceneContext)battleMap.GetComponent<NguiRootContext>().Context;
        for (int i = 0; i < 5; i++) Assert.Equal(new[] { 2, 2, 3, 3, 1 }[i], map.Items.GetItem(i).State);
        Assert.True(battleMap.transform.Find("Lines/red1_2").gameObject.activeSelf);
        Assert.False(battleMap.transform.Find("Lines/red2_3").gameObject.activeSelf);

        // The challengers' main crystal (4) is not reached while they hold their tower (3): its positions show 5, which the page
        // sends no fight for (no 7326, no scene loaded) once a team is picked; their tower is reached: its positions show 3, attack.
        Run("click BattleMap/Map/4", "wait 2");
        show = f.Player.Show();
        Assert.Contains("label " + Point + "Title: 联军大营", show);
        Assert.Contains("label " + Point + "Holds/Grid/000/State: 5", show);
        Run("click " + Point + "Holds/Grid/000/Attack", "wait 2");
        PickTeam();
        Run("click " + Point + "FightInfo/Fight", "wait 3");
        show = f.Player.Show();
        Assert.StartsWith("scene MainGUI", show);
        Assert.Contains("label " + Point + "Holds/Grid/000/State: 5", show);
        Run("click " + Point + "Close", "wait 1", "click BattleMap/Map/3", "wait 2");
        show = f.Player.Show();
        Assert.Contains("label " + Point + "Title: 联军哨塔", show);
        Assert.Contains("label " + Point + "Holds/Grid/000/State: 3", show);

        // The attack: a team of three from the bottom bar (7316, 7326), the crystal's fight in Gvg1.1 on auto, and the hp it
        // took (7310): the tower falls to the castellan's camp.
        Run("click " + Point + "Holds/Grid/000/Attack", "wait 2");
        Assert.Contains("label " + Point + "FightInfo/Title: 进攻英雄", f.Player.Show());
        PickTeam();
        int exceptions = UnityEngine.PlayerLoop.exceptionCount;
        Run("click " + Point + "FightInfo/Fight", "wait 2");
        show = BattleJobTests.WaitFor(f.Player, "page UI Root (2D)/Camera/UI_fight (UIFightContext)", 30);
        Assert.Equal(exceptions, UnityEngine.PlayerLoop.exceptionCount);
        for (int i = 0; i < 3 && show.Contains("IsAutoFight = False") && show.Contains("IsHalfAutoFight = False"); i++)
        {
            Run("click ClickAutoFightBtn");
            show = f.Player.Show();
        }
        show = BattleJobTests.WaitFor(f.Player, "HurtNumber = 600", 120);
        Run("click PageLordPVESettlement(Clone)/Back");
        show = BattleJobTests.WaitFor(f.Player, "PageWorldFight, PageWorldFightField", 40);

        // The recovery house (7317): a hero the fight hurt, from the bottom bar, starts its recovery in the first position (7318),
        // then is whole at once (7319): the player has no sky crystals, so it pays the row's 20 diamonds; the third position waits
        // for VIP 1 (state 2).
        long diam = long.Parse(DataSingleton<UserMgr>.instance.GetValue("diam"));
        Run("click PageWorldFightField/OpenGoHome", "wait 2");
        var home = MonoSingleton<MainPageMgr>.instance.Context.pageWorldFightFieldCtx.goHome;
        Assert.Equal("0", home.ResNum);
        Assert.Equal(2, home.Items.GetItem(2).State);
        Run("click pageBottomCtx.HeroCollection.0.OnClick", "click PageWorldFightField/GoHome/Grid/000/Begin", "wait 2");
        show = f.Player.Show();
        Assert.Contains("label PageWorldFightField/GoHome/Grid/000/State: 1", show);
        Assert.Contains("label PageWorldFightField/GoHome/Grid/000/Time: 00:09:5", show);
        Run("click PageWorldFightField/GoHome/Grid/000/Recover", "wait 1", "click CommonPageMgr Temp/PageMsgBox/center/oneBtn/btn_ok", "wait 2");
        Assert.Equal(0, home.Items.GetItem(0).State);
        Assert.Equal(diam - 20, long.Parse(DataSingleton<UserMgr>.instance.GetValue("diam")));
        Run("click PageWorldFightField/GoHome/Close", "wait 1");

        // The contested crystal (5): a free position taken (7309) shows the castellan's team against B's; the team is called back and
        // fights B's (7326, scene Gvg1.2 on auto): won, its position is the player's (7309 from the fight).
        Run("click BattleMap/Map/5", "wait 2", "click " + Point + "Holds/Grid/000/Hold", "wait 2");
        PickTeam();
        Run("click " + Point + "FightInfo/Fight", "wait 2");
        show = f.Player.Show();
        Assert.Contains("label " + Point + "Holds/Grid/000/State: 2", show);
        Assert.Contains("label " + Point + "HoldTitle: 领主1 VS 联盟1", show);
        Assert.Equal(3, MonoSingleton<MainPageMgr>.instance.Context.pageWorldFightPointCtx.Items.GetItem(1).State);
        Run("click " + Point + "Holds/Grid/000/Down", "wait 2", "click " + Point + "Holds/Grid/001/Attack", "wait 2");
        PickTeam();
        Run("click " + Point + "FightInfo/Fight", "wait 2");
        BattleJobTests.WaitFor(f.Player, "page UI Root (2D)/PvpCamera/UI_fight (UIFightContext)", 30);
        BattleJobTests.WaitFor(f.Player, "PageLordPVPSuccess(Clone) (LordPVPSuccessContext)", 120);
        Run("click PageLordPVPSuccess(Clone)/Back");
        BattleJobTests.WaitFor(f.Player, "PageWorldFight, PageWorldFightField", 40);
        // The lobby is loaded anew, with its bottom bar: the crystal opens on the field with its positions.
        exceptions = UnityEngine.PlayerLoop.exceptionCount;
        Run("click BattleMap/Map/5", "wait 2");
        Assert.Equal(exceptions, UnityEngine.PlayerLoop.exceptionCount);
        Assert.Equal(2, MonoSingleton<MainPageMgr>.instance.Context.pageWorldFightPointCtx.Items.GetItem(1).State);
        Run("click " + Point + "Holds/Grid/001/Down", "wait 2", "click " + Point + "Close", "wait 1");

        // The castellan's tower (2), 500 short: 30 diamonds give back 20% of its durability (7322); B's team on it (an ally's, 4)
        // gives way to the player's (7311). The tower taken (3), whole, shows no repair button.
        diam = long.Parse(DataSingleton<UserMgr>.instance.GetValue("diam"));
        var addBlood = MonoSingleton<MainPageMgr>.instance.Context.pageWorldFightPoint.transform.Find("AddBlood").GetComponent<UnityEngine.Collider>();
        Run("click BattleMap/Map/3", "wait 2");
        Assert.False(addBlood.enabled);
        Run("click " + Point + "Close", "wait 1");
        Run("click BattleMap/Map/2", "wait 2");
        Assert.True(addBlood.enabled);
        show = f.Player.Show();
        Assert.Contains("label " + Point + "Blood: 7500/8000", show);
        Assert.Contains("label " + Point + "Holds/Grid/000/State: 4", show);
        Run("click " + Point + "AddBlood", "wait 1", "click CommonPageMgr Temp/PageMsgBox/center/oneBtn/btn_ok", "wait 2");
        Assert.Contains("label " + Point + "Blood: 8000/8000", f.Player.Show());
        Assert.Equal(diam - 30, long.Parse(DataSingleton<UserMgr>.instance.GetValue("diam")));
        Run("click " + Point + "Holds/Grid/000/Replace", "wait 2");
        Assert.Contains("label " + Point + "FightInfo/Title: 替换英雄", f.Player.Show());
        PickTeam();
        Run("click " + Point + "FightInfo/Fight", "wait 2");
        Assert.Contains("label " + Point + "Holds/Grid/000/State: 2", f.Player.Show());
        Run("click " + Point + "Holds/Grid/000/Down", "wait 2", "click " + Point + "Close", "wait 1");

        // Held: the fallen tower is the castellan's; a free position (1) takes a team (7313) and shows it as the player's (2).
        Run("click BattleMap/Map/3", "wait 2");
        show = f.Player.Show();
        Assert.Contains("label " + Point + "HoldTitle: 领主方占领", show);
        Assert.Contains("label " + Point + "Holds/Grid/000/State: 1", show);
        Run("click " + Point + "Holds/Grid/000/Hold", "wait 2");
        Assert.Contains("label " + Point + "FightInfo/Title: 占据英雄", f.Player.Show());
        PickTeam();
        Run("click " + Point + "FightInfo/Fight", "wait 2");
        show = f.Player.Show();
        Assert.Contains("label " + Point + "Holds/Grid/000/State: 2", show);
        Assert.Contains("HoldTitle: 领主方占领", show);

        // The log and the rank show it.
        Run("click " + Point + "Close", "wait 2", "click PageWorldFightField/Log", "wait 2");
        show = f.Player.Show();
        Assert.Contains("label PageWorldFightLog/Scroll/Table/000/Text: " + Nick + " 驻守 联军哨塔", show);
        var logs = MonoSingleton<MainPageMgr>.instance.Context.pageWorldFightLogCtx.Logs;
        Assert.Equal(11, logs.Count);
        Assert.StartsWith(Nick + " 替换 ", logs.GetItem(1).LContent);
        Assert.Equal(Nick + " 修复 领主哨塔 +500", logs.GetItem(2).LContent);
        Assert.Equal(Nick + " 争夺 中立水晶", logs.GetItem(3).LContent);
        Assert.StartsWith(Nick + " 击败 ", logs.GetItem(4).LContent);
        Assert.Equal(Nick + " 争夺 中立水晶", logs.GetItem(5).LContent);
        Assert.Equal(Nick + " 攻占 联军哨塔", logs.GetItem(6).LContent);
        Assert.Equal(Nick + " 攻击 联军哨塔 -600", logs.GetItem(7).LContent);
        Run("click pageWorldFightCtx.OnClickLookRank", "wait 2");
        show = f.Player.Show();
        Assert.Contains("label PageWorldFightRank/Single/Scroll/Grid/000/Name: " + Nick, show);
        Assert.Contains("label PageWorldFightRank/Single/My/Hurt: 输出水晶：600", show);
        Assert.Contains("label PageWorldFightRank/Society/Scroll/Grid/000/Name: Wolves", show);

        // The prize (type_castellanprize 1's diamonds) shared equally between the castellan's guild and its league (7320, 7321):
        // each guild's leader takes its share.
        int pool = 500;
        var teams = MonoSingleton<MainPageMgr>.instance.Context.pageWorldFightCtx.assign.AssignTeams;
        Run("click pageWorldFightCtx.OnClickLookAssign", "wait 2");
        Assert.Contains("label PageWorldFight/Assign/Total: " + pool, f.Player.Show());
        Assert.Equal(2, teams.Count);
        Assert.Equal("Ravens", teams.GetItem(0).Name);
        Assert.Equal("Wolves", teams.GetItem(1).Name);
        Assert.Equal((pool / 2).ToString(), teams.GetItem(1).ResNum);
        Run("click PageWorldFight/Assign/Confirm", "wait 2", "click pageWorldFightCtx.OnClickLookAssign", "wait 2");
        Assert.Equal(3, teams.GetItem(0).State);
        Assert.Equal((pool / 2).ToString(), teams.GetItem(0).ResNum);
        var shares = (List<object>)((Dictionary<string, object>)f.As("7320"))["rewards"];
        Assert.Equal((pool / 2).ToString(), ((Dictionary<string, object>)shares[0])["rewards"].ToString());
    }

    [Fact]
    public void HistoryOfNoWarEndedOpensEmpty()
    {
        // The history tab (7324: no war ended yet) shows no castellan.
        int exceptions = UnityEngine.PlayerLoop.exceptionCount;
        Run("click PageWorldFight/MainPageTab(Clone)/vAnchor/ScrollView/Grid/MainPageTabButton(Clone)[2]", "wait 2");
        Assert.Equal(exceptions, UnityEngine.PlayerLoop.exceptionCount);
        var history = MonoSingleton<MainPageMgr>.instance.Context.pageWorldFightCtx.history;
        Assert.True(history.Data1.IsEmpty);
    }
}
