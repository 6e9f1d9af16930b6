using System;
using System.Collections.Generic;
using System.IO;
using GamePlayer;
using Xunit;

// The activity dungeons and the monster hunt from the lobby, as the player drives the pages. The activities open at level 16
// (type_module PageStarTrek, which the lobby's entry checks), so new players start there.
public sealed class ActivityJobFixture : LobbyFixture
{
    public ActivityJobFixture() : base("--init-level 16") { }
}

[Collection("PlayerLoop")]
public class ActivityJobTests : IClassFixture<ActivityJobFixture>
{
    readonly ActivityJobFixture f;

    public ActivityJobTests(ActivityJobFixture f) { this.f = f; }

    void Run(params string[] lines) { foreach (string l in lines) Assert.True(f.Player.Execute(l), l); }

    string WaitFor(string text, int seconds) { return BattleJobTests.WaitFor(f.Player, text, seconds); }

    static int User(string key) { return int.Parse(DataSingleton<UserMgr>.instance.GetValue(key)); }

    // The lobby's activity entry: the hero walks to the activities' area, which opens their list.
    void ToActivities()
    {
        string show = f.Player.Show();
        if (show.Contains("PageSummonerInformation, PageAllActivity")) return;
        if (show.Contains("Page30DaySignIn")) Run("click page30SignInCtx.OnClickBack", "wait 1");
        Run("click pageLobbyCtx.OnClickFightActivity");
        WaitFor("PageSummonerInformation, PageAllActivity", 20);
    }

    // Once the fight page is up, the game's AI fights (auto fight, faster).
    void AutoFight()
    {
        string show = WaitFor("page UI Root (2D)/Camera/UI_fight (UIFightContext)", 20);
        for (int i = 0; i < 3 && show.Contains("IsAutoFight = False") && show.Contains("IsHalfAutoFight = False"); i++)
        {
            Run("click ClickAutoFightBtn");
            show = f.Player.Show();
        }
        if (!show.Contains("AddRate = button_speed_open")) Run("click OnClickAddRate");
    }

    [Fact]
    public void ActivityDungeonIsFoughtToItsSettlementOnceADay()
    {
        ToActivities();
        Run("click pageAllActivityContext.OnClickActivity1", "wait 2");
        // type_activityfb 80100: one try a day; its difficulty I is type_scene 80101 (6 stamina, three monsters).
        string show = f.Player.Show();
        Assert.Contains("label PageActivity/Info/Title: 怪物试炼", show);
        Assert.Contains("label PageActivity/Info/Remain: 1", show);
        Assert.Contains("label PageActivity/Info/Power: 6", show);
        int power = User("power"), potions = DataSingleton<UserMgr>.instance.GetItemCtn("121001");

        // 2032 takes the stamina and a try; the team page takes a hero of the bottom bar, and the fight loads its own scene.
        Run("click pageActivityCtx.infoCxt.pageActivityItemCtx.OnClickFight", "wait 2");
        Assert.Contains("PagePveTeam", f.Player.Show());
        Run("click pageBottomCtx.HeroCollection.0.OnClick", "wait 1", "click PveTeamContext.OnClickPveFight");
        AutoFight();
        Assert.Contains("scene activity01_01", f.Player.Show());

        // Every monster killed: rewards1's most (121001: 2 + 3), which 2036 gives.
        show = WaitFor("label Middle/Goods/000/Number: 5", 150);
        Assert.Contains("label Middle/DegreeNum: 3", show);
        Assert.Equal(potions + 5, DataSingleton<UserMgr>.instance.GetItemCtn("121001"));
        Assert.Equal(power - 6, User("power"));
        Assert.Equal(1, DataSingleton<UserMgr>.instance.GetActivityFbCount("80100"));

        // Back in the lobby the dungeon's page has no try left, and its fight button refuses before asking the server.
        Run("click BackMainGUI");
        WaitFor("label PageActivity/Info/Remain: 0", 30);
        Run("click pageActivityCtx.infoCxt.pageActivityItemCtx.OnClickFight", "wait 2");
        show = f.Player.Show();
        Assert.Contains("label center/Msg: 挑战次数不足", show);
        Assert.DoesNotContain("PagePveTeam", show);
        Assert.Equal(power - 6, User("power"));
        Run("click CommonPageMgr Temp/PageMsgBox/center/oneBtn/btn_ok", "wait 1");
    }

    [Fact]
    public void ALackingDifficultyIsCentredWithNothingToFight()
    {
        ToActivities();
        Run("click pageAllActivityContext.OnClickActivity1", "wait 2");
        int exceptions = UnityEngine.PlayerLoop.exceptionCount, power = User("power");

        // 80100 has no difficulty II (scene2 0): its slot centres with no scene, cost or rewards, and the fight button asks nothing.
        Run("click PageActivity/Info/Levels/Grid/2", "wait 2");
        Assert.Equal(exceptions, UnityEngine.PlayerLoop.exceptionCount);
        Assert.Equal("", MonoSingleton<MainPageMgr>.instance.Context.pageActivityCtx.infoCxt.missionInfoCtx.activityId);
        Run("click pageActivityCtx.infoCxt.pageActivityItemCtx.OnClickFight", "wait 2");
        Assert.DoesNotContain("PagePveTeam", f.Player.Show());
        Assert.Equal(power, User("power"));

        // Difficulty I centres again with its stamina.
        Run("click PageActivity/Info/Levels/Grid/1", "wait 2");
        Assert.Contains("label PageActivity/Info/Power: 6", f.Player.Show());
        Assert.Equal(exceptions, UnityEngine.PlayerLoop.exceptionCount);
    }

    static float HuntHp(string hid) { return float.Parse(DataSingleton<UserRolesMgr>.instance._GetValueByPropertyName(hid, "huntHpRate")); }

    [Fact]
    public void HuntFloorIsWonItsHeroesKeepTheirHitPointsAndItIsResetAndSwept()
    {
        ToActivities();
        Run("click pageAllActivityContext.OnClickPageHunt", "wait 2");
        string show = f.Player.Show();
        Assert.Contains("label PageHunt/Title: 银河猎场1区", show);
        Assert.Contains("label PageHunt/ResetCount: 1", show);
        Assert.Contains("label PageHunt/Stars/000/Icon: icon_star2", show);
        int gold = User("gold"), diam = User("diam"), tickets = DataSingleton<UserMgr>.instance.GetItemCtn("121998");

        // The team window takes a hero of the bottom bar; the fight is the hunt's boss (type_monster 200901) in boss1.1.
        Run("click pageHuntCtx.OnClickFight", "wait 1", "click pageBottomCtx.HeroCollection.0.OnClick", "wait 1");
        string hid = DataSingleton<UserRolesMgr>.instance.GetHidByPos(1, PosType.huntPos.ToString());
        Assert.Equal(1f, HuntHp(hid));
        Run("click pageHuntCtx.huntFightPageCtx.OnClickFight");
        AutoFight();
        Assert.Contains("scene boss01_01", f.Player.Show());

        // Won with three stars: floor 1's type_hunt_rewards (500 gold, 2 potions, 2 sweep tickets, 10 diamonds); the hero keeps
        // the hit points it ended with.
        show = WaitFor("list Goods (SettlementGood): 4 items", 150);
        Assert.Contains("label Goods/000/Number: 500", show);
        Assert.Contains("label Star3/Star: star01", show);
        Assert.Equal(gold + 500, User("gold"));
        Assert.Equal(diam + 10, User("diam"));
        Assert.Equal(tickets + 2, DataSingleton<UserMgr>.instance.GetItemCtn("121998"));
        float kept = HuntHp(hid);
        Assert.InRange(kept, 0.3f, 0.999f);

        // Floor 2 (boss 200902): the hero enters with those hit points; the back menu leaves the fight. (The page takes the back
        // button once every reward has been shown.)
        Run("wait 2", "click BackMainGUI");
        WaitFor("label PageHunt/Title: 银河猎场2区", 30);
        Run("click pageHuntCtx.OnClickFight", "wait 1", "click pageHuntCtx.huntFightPageCtx.OnClickFight");
        show = WaitFor("label Avatars/Avatar1/Hp: ", 20);
        string hp = show.Substring(show.IndexOf("label Avatars/Avatar1/Hp: ") + 26).Split('\n')[0];
        int max = int.Parse(hp.Split('/')[1]);
        Assert.Equal((int)(max * kept), int.Parse(hp.Split('/')[0]));
        Run("click UI Root (2D)/Camera/UI_Mission/Pause", "wait 1", "click UI Root (2D)/Camera/UI_BackMenu/btn_back");
        WaitFor("label PageHunt/Title: 银河猎场2区", 30);

        // The reset (type_vip huntLimit: once at VIP 0): floor 1 again, the heroes at full hit points; a second one is refused.
        Run("click pageHuntCtx.OnClickReset", "wait 2");
        show = f.Player.Show();
        Assert.Contains("label PageHunt/Title: 银河猎场1区", show);
        Assert.Contains("label PageHunt/ResetCount: 0", show);
        Assert.Equal(1f, HuntHp(hid));
        Run("click pageHuntCtx.OnClickReset", "wait 2");
        Assert.Contains("label PageHunt/Title: 银河猎场1区", f.Player.Show());

        // Boss 200901 has its three stars: the sweep beats floor 1 for its rollerCost (2 tickets) and pays its rewards again.
        Assert.Contains("label PageHunt/Stars/000/Icon: icon_star1", show);
        Run("click pageHuntCtx.OnClickNY", "wait 2");
        show = f.Player.Show();
        Assert.Contains("label PageHunt/Title: 银河猎场2区", show);
        Assert.Contains("PageGetReward", show);
        Assert.Equal(gold + 1000, User("gold"));
        Assert.Equal(tickets + 2, DataSingleton<UserMgr>.instance.GetItemCtn("121998"));
    }

    // The server's rules behind both jobs, for a second player of the same server (the client's own wire format).
    [Fact]
    public void ServerCountsTriesCapsRewardsAndGuardsTheHunt()
    {
        var u = ChatJobFixture.Register();
        Func<string, Dictionary<string, object>, Dictionary<string, object>> send = (cmd, body) =>
        {
            body["cmd"] = cmd;
            body["uid"] = u["uid"];
            body["token"] = u["token"];
            return ChatJobFixture.Raw("http://127.0.0.1:8080/va", body);
        };
        Func<Dictionary<string, object>, Dictionary<string, object>> data = reply => (Dictionary<string, object>)reply["data"];
        var enter = new Dictionary<string, object> { { "aid", "80100" }, { "dif", 1 } };

        // One try a day: the second entry is refused.
        Assert.Equal(0L, Convert.ToInt64(data(send("2032", enter))["count"]));
        Assert.Equal("挑战次数不足", send("2032", enter)["infocode"]);

        // The end pays rewards1's item, at most its 2 + 3, and none of another item the client names.
        long potions = Convert.ToInt64(((Dictionary<string, object>)MiniJSON.Json.Deserialize(u["res"].ToString()))["121001"]);
        var items = new Dictionary<string, object> { { "121001", 99 }, { "121003", 4 } };
        var paid = (Dictionary<string, object>)((Dictionary<string, object>)data(send("2036", new Dictionary<string, object> {
            { "id", "80101" }, { "type", 1 }, { "result", new Dictionary<string, object> { { "items", items } } } }))["rewards"])["res"];
        Assert.Equal(potions + 5, Convert.ToInt64(paid["121001"]));
        Assert.False(paid.ContainsKey("121003"));

        // The hunt: another boss's end and a sweep without three stars are refused; a loss leaves the team's heroes dead and the
        // boss with the hit points it had left; one reset a day at VIP 0 brings the heroes back.
        string hid = ((Dictionary<string, object>)((List<object>)u["roles"])[0])["id"].ToString();
        send("2005", new Dictionary<string, object> { { "roles", new List<object> { new Dictionary<string, object> { { "id", hid }, { "huntPos", "1" } } } } });
        Assert.Equal("200901", data(send("7020", new Dictionary<string, object>()))["bossId"]);
        Assert.Equal("hunt_monster_error", send("7021", new Dictionary<string, object> { { "monsterId", "200902" }, { "result", "1" } })["infocode"]);
        Assert.Equal("hunt_star_not_enough", send("7028", new Dictionary<string, object> { { "monsterId", "200901" } })["infocode"]);
        var lost = data(send("7021", new Dictionary<string, object> { { "monsterId", "200901" }, { "result", "2" }, { "bossHpRate", "0.400" } }));
        Assert.Equal(0.4, Convert.ToDouble(((Dictionary<string, object>)lost["hunt"])["bossHpRate"]), 3);
        var dead = (Dictionary<string, object>)((List<object>)lost["crops"])[0];
        Assert.Equal(hid, dead["id"].ToString());
        Assert.Equal(0.0, Convert.ToDouble(dead["huntHpRate"]));
        var reset = data(send("7022", new Dictionary<string, object>()));
        Assert.Equal(1L, Convert.ToInt64(((Dictionary<string, object>)reset["hunt"])["bossHpRate"]));
        Assert.Contains(reset["roles"] as List<object>, o => ((Dictionary<string, object>)o)["id"].ToString() == hid && Convert.ToDouble(((Dictionary<string, object>)o)["huntHpRate"]) == 1);
        Assert.Equal("hunt_reset_count_not_enough", send("7022", new Dictionary<string, object>())["infocode"]);
    }
}
