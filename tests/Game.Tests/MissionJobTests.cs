using System;
using System.Collections.Generic;
using System.IO;
using GamePlayer;
using UnityEngine;
using Xunit;

// The stage map: its stars, chapter chests, first-pass rewards, sweeps, elite resets and the level check, as the player drives
// the pages. The player starts at level 12 (elite stages open) with 1-2 passed (2-1 open), and stage 1-1 is won with three stars
// through the fight first.
public sealed class MissionJobFixture : LobbyFixture
{
    public MissionJobFixture() : base("--init-level 12 --init-ckpot 10100,10101,10102")
    {
        Run("click page30SignInCtx.OnClickBack", "wait 1", "click pageLobbyCtx.OnClickMission", "wait 3");
        Fight("1_1");
        Run("click ComeInSettlementExp", "wait 3", "click BackMainGUI");
        WaitFor("pages shown: PageLobby, PageSummonerInformation, PageMission", 30);
        Run("wait 2");
    }

    public void Run(params string[] lines) { foreach (string l in lines) Assert.True(Player.Execute(l), l); }

    public string WaitFor(string text, int seconds) { return BattleJobTests.WaitFor(Player, text, seconds); }

    // Fights the stage of a map point with the game's auto fight, sped up, until the settlement's stars show.
    public string Fight(string point)
    {
        Run("click missionMap(Clone)/" + point, "wait 1", "click pageMissionInfoCtx.OnClickFight");
        string show = WaitFor("page UI Root (2D)/Camera/UI_fight (UIFightContext)", 20);
        for (int i = 0; i < 3 && show.Contains("IsAutoFight = False") && show.Contains("IsHalfAutoFight = False"); i++)
        {
            Run("click ClickAutoFightBtn");
            show = Player.Show();
        }
        if (!show.Contains("AddRate = button_speed_open")) Run("click OnClickAddRate");
        return WaitFor("SettlementBigStar1 = star", 90);
    }

}

[Collection("PlayerLoop")]
public class MissionJobTests : IClassFixture<MissionJobFixture>
{
    const string Map = "missionMap(Clone)/";
    readonly MissionJobFixture f;

    public MissionJobTests(MissionJobFixture f) { this.f = f; }

    static int User(string key) { return int.Parse(DataSingleton<UserMgr>.instance.GetValue(key)); }

    static int Items(string id) { return DataSingleton<UserMgr>.instance.GetItemCtn(id); }

    static bool Shown(string path) { GameObject go = GameObject.Find(path); return go != null && go.activeInHierarchy; }

    [Fact]
    public void MapShowsTheWonStagesStars()
    {
        string show = f.Player.Show();
        Assert.Contains("label PageMission/Chapters/Grid/000/Stars: 3/15", show);
        // 1-1's badge shows its three stars; 1-2, not won yet, shows none.
        string stars = Map + "missionStars_1(Clone)/missionStars_1_";
        Assert.True(Shown(stars + "1/objs/star3"));
        Assert.False(Shown(stars + "2/objs"));
    }

    [Fact]
    public void ChapterChestOpensTheBoxesWhoseStarsAreReached()
    {
        f.Run("click " + Map + "other/map_1(Clone)/box_1", "wait 1");
        string show = f.Player.Show();
        Assert.Contains("list PageMission/Reward/Grid (pageMissionCtx.MissionRewardBoxCollection): 3 items", show);
        Assert.Contains("label PageMission/Reward/Grid/000/Name: 金币x500", show);
        var boxes = MonoSingleton<MainPageMgr>.instance.Context.pageMissionCtx.MissionRewardBoxCollection;

        // type_sceneReward 101: box 2 needs 6 stars, chapter 1 holds 3: the server refuses it.
        int gold = User("gold"), diam = User("diam");
        Assert.Equal(1, boxes.GetItem(1).IsCanGet);
        f.Run("click pageMissionCtx.MissionRewardBoxCollection.1.OnClickGet", "wait 2");
        Assert.Equal(diam, User("diam"));
        Assert.Equal(1, boxes.GetItem(1).IsCanGet);

        // Box 1 needs 3: its 500 gold come once.
        Assert.Equal(0, boxes.GetItem(0).IsCanGet);
        f.Run("click pageMissionCtx.MissionRewardBoxCollection.0.OnClickGet", "wait 2");
        Assert.Equal(gold + 500, User("gold"));
        Assert.Equal(2, boxes.GetItem(0).IsCanGet);
        Assert.Contains("label PageGetReward/ScrollView/Grid/000/Amount: 500", f.Player.Show());
        f.Run("click getRewardCtx.OnClickOK", "wait 1", "click pageMissionCtx.MissionRewardBoxCollection.0.OnClickGet", "wait 2");
        Assert.Equal(gold + 500, User("gold"));
        f.Run("click pageMissionCtx.OnClickRewardMask", "wait 1");
    }

    [Fact]
    public void FirstPassRewardThenSweepOfAThreeStarStage()
    {
        // 1-1's first-pass reward (type_scene firstPassDrop: two sweep tickets) is taken by tapping its badge, once.
        string badge = Map + "missionStars_1(Clone)/missionStars_1_1";
        Assert.Contains("label " + badge + "/FirstPass/Amount: 2", f.Player.Show());
        int tickets = Items("121998");
        f.Run("click " + badge, "wait 2");
        Assert.Equal(tickets + 2, Items("121998"));
        Assert.False(Shown(badge + "/FirstPass"));
        f.Run("click getRewardCtx.OnClickOK", "wait 1");

        // 1-2 has no stars: the page shows no sweep, and nothing is sent.
        f.Run("click " + Map + "1_2", "wait 1");
        Assert.Contains("CanSweep = False", f.Player.Show());
        f.Run("click PageMissionInfo/Sweep/One", "wait 2");
        Assert.Contains("error: PageMissionInfo/Sweep/One is not touchable", f.Log.ToString());
        Assert.False(Shown("UI Root/Camera/MainPageMgr/PageMopUp"));
        f.Run("click CommonPageMgr Temp/Mask", "wait 1");

        // 1-1 (three stars, 5 fights a day, one fought): a sweep takes a ticket and 6 stamina and gives 100 gold, 6 exp and the
        // exp potion that drops at 100 in 100.
        f.Run("click " + Map + "1_1", "wait 1");
        string show = f.Player.Show();
        Assert.Contains("label PageMissionInfo/FightTime: 4/5", show);
        int power = User("power"), gold = User("gold"), exp = User("exp"), potions = Items("121001");
        f.Run("click PageMissionInfo/Sweep/One", "wait 3");
        show = f.Player.Show();
        Assert.Contains("label PageMopUp/Scroll/Grid/000/Title: 第1次", show);
        Assert.Contains("label PageMopUp/Scroll/Grid/000/Goods/000/Name: [ffffff]经验药水[-]", show);
        Assert.Contains("label PageMopUp/Tickets: " + (tickets + 1), show);
        Assert.Contains("label PageMissionInfo/FightTime: 3/5", show);
        Assert.Equal(power - 6, User("power"));
        Assert.Equal(gold + 100, User("gold"));
        Assert.Equal(exp + 6, User("exp"));
        Assert.Equal(potions + 1, Items("121001"));
        f.Run("click CommonPageMgr Temp/Mask", "wait 1", "click CommonPageMgr Temp/Mask", "wait 1");
    }

    [Fact]
    public void StageAboveThePlayersLevelShowsTheLevelItNeeds()
    {
        // 1-4 needs level 15 (type_scene reqlv); the player is at 12.
        f.Run("click " + Map + "1_4", "wait 1");
        string show = f.Player.Show();
        Assert.Contains("PageMission, PageLevelShortage", show);
        Assert.Contains("label PageLevelShortage/Level: 15", show);
        f.Run("click pageLevelShortageCtx.OnClickBack", "wait 1");
        Assert.DoesNotContain("PageLevelShortage", f.Player.Show());
    }

    [Fact]
    public void EliteStageFoughtOutIsResetForDiamonds()
    {
        // Elite 1-0 (type_scene 20100): one fight a day; once fought, the page offers the reset at type_buyPower's eliteResetCost.
        f.Run("click pageMissionCtx.OnClickJingying", "wait 2");
        f.Fight("1_0");
        f.Run("click ComeInSettlementExp", "wait 3", "click BackMainGUI");
        f.WaitFor("pages shown: PageLobby, PageSummonerInformation, PageMission", 30);
        f.Run("wait 2", "click " + Map + "1_0", "wait 1");
        string show = f.Player.Show();
        Assert.Contains("label PageMissionInfo/Name: 精英1-0", show);
        Assert.Contains("label PageMissionInfo/FightTime: 0/1", show);
        // Its fight button is refused by the server (2011: the stage's times are used): no fight, no stamina taken.
        int power = User("power");
        f.Run("click pageMissionInfoCtx.OnClickFight", "wait 2");
        Assert.Contains("scene MainGUI", f.Player.Show());
        Assert.Equal(power, User("power"));
        int diam = User("diam");
        f.Run("click PageMissionInfo/Reset", "wait 1");
        Assert.Contains("label center/Msg: 您确定花费20钻石重置该副本？\\n 今日剩余重置次数:1/1", f.Player.Show());
        f.Run("click CommonPageMgr Temp/PageMsgBox/center/oneBtn/btn_ok", "wait 2");
        show = f.Player.Show();
        Assert.Equal(diam - 20, User("diam"));
        Assert.Contains("label PageMissionInfo/FightTime: 1/1", show);
        Assert.Contains("IsCanResetElite = False", show);
        f.Run("click CommonPageMgr Temp/Mask", "wait 1", "click pageMissionCtx.OnClickNormal", "wait 2");
    }

    [Fact]
    public void StageTooStrongIsLostAtItsTimeLimitAndTheFailPageReturns()
    {
        // 2-1's boss (type_monster 200103) outlasts a new team; heroes in a stage's first fight keep a fifth of their hit points, so
        // the level's 120 seconds run out: the fight is lost (2009 type 2: nothing given), PageGameFail shows.
        int exceptions = PlayerLoop.exceptionCount, gold = User("gold"), power = User("power");
        f.Run("click " + Map + "2_1", "wait 1", "click pageMissionInfoCtx.OnClickFight");
        f.WaitFor("page UI Root (2D)/Camera/UI_fight (UIFightContext)", 20);
        string show = f.WaitFor("page UI Root (2D)/Camera/PageGameFail(Clone) (PageGameFailContext)", 150);
        Assert.Contains("ShowRePlay = True", show);
        Assert.Equal(power - 6, User("power"));
        Assert.Equal(gold, User("gold"));
        Assert.False(DataSingleton<UserMgr>.instance.GetMissionInfo("10201").hasWin);

        // Fight again: the stage's stamina again, and the same stage loads.
        f.Run("click UI Root (2D)/Camera/PageGameFail(Clone)/Restart", "wait 2");
        f.WaitFor("page UI Root (2D)/Camera/UI_fight (UIFightContext)", 20);
        Assert.Equal(power - 12, User("power"));
        Assert.DoesNotContain("PageGameFail", f.Player.Show());
        show = f.WaitFor("page UI Root (2D)/Camera/PageGameFail(Clone) (PageGameFailContext)", 150);

        // Its mask goes back to the stage map.
        f.Run("click UI Root (2D)/Camera/PageGameFail(Clone)/Mask");
        f.WaitFor("pages shown: PageLobby, PageSummonerInformation, PageMission", 30);
        f.Run("wait 2");
        Assert.Equal(exceptions, PlayerLoop.exceptionCount);
    }

    // The server's rules behind the map, for a second player (the client's own wire format): no sweep nor chest without the stars;
    // a sweep within the stage's fights of the day, paid in diamonds without tickets; a first-pass reward once; no fight past an elite
    // stage's times; a reset only of an elite stage, as often as the VIP row allows.
    [Fact]
    public void ServerRefusesWhatTheStagesRulesDoNotAllow()
    {
        var u = ChatJobFixture.Register();
        Func<string, object[], Dictionary<string, object>> send = (cmd, kv) => ChatJobFixture.As(u, cmd, kv);
        Func<Dictionary<string, object>, string> info = reply => reply.ContainsKey("infocode") ? reply["infocode"].ToString() : "ok";
        Assert.Equal("star_not_enough", info(send("2034", new object[] { "id", "10101", "count", 1 })));
        Assert.Equal("star_not_enough", info(send("2046", new object[] { "chapter", "101", "idx", 1 })));

        send("2009", new object[] { "id", "10101", "type", 1, "result", new Dictionary<string, object> { { "star", 3 } } });
        Assert.Equal("times_not_enough", info(send("2034", new object[] { "id", "10101", "count", 5 })));
        var sweep = (Dictionary<string, object>)send("2034", new object[] { "id", "10101", "count", 4 })["data"];
        Assert.Equal(5L, Convert.ToInt64(((Dictionary<string, object>)sweep["ckpot"])["count"]));
        Assert.Equal(Convert.ToInt64(u["diam"]) - 4 * int.Parse(f.Server.Constant("pve_sweep_diam_cost")), Convert.ToInt64(((Dictionary<string, object>)sweep["totals"])["diam"]));
        Assert.Equal(5, ((List<object>)sweep["every"]).Count);
        Assert.Equal("ok", info(send("8010", new object[] { "id", "10101" })));
        Assert.Equal("reward_already_get", info(send("8010", new object[] { "id", "10101" })));

        send("2009", new object[] { "id", "20100", "type", 1, "result", new Dictionary<string, object> { { "star", 3 } } });
        Assert.Equal("times_not_enough", info(send("2011", new object[] { "cpid", "20100" })));
        Assert.Equal("scene_not_exist", info(send("2048", new object[] { "ckid", "10101" })));
        Assert.Equal("ok", info(send("2048", new object[] { "ckid", "20100" })));
        Assert.Equal("reset_count_limit", info(send("2048", new object[] { "ckid", "20100" })));
    }
}
