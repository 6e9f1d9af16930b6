using System;
using System.Collections.Generic;
using System.IO;
using GamePlayer;
using Xunit;

// The climb tower, the light battle and the world boss from the lobby, as the player drives the pages; the player has won
// the story up to 2-1, which opens the tower and the light battle (type_module 41 and 43).
public sealed class TowerJobFixture : LobbyFixture
{
    public TowerJobFixture() : base("--init-ckpot 10100,10101,10102,10201") { }
}

[Collection("PlayerLoop")]
public class TowerJobTests : IClassFixture<TowerJobFixture>
{
    readonly TowerJobFixture f;

    public TowerJobTests(TowerJobFixture f) { this.f = f; }

    void Run(params string[] lines) { foreach (string l in lines) Assert.True(f.Player.Execute(l), l); }

    string WaitFor(string text, int seconds) { return BattleJobTests.WaitFor(f.Player, text, seconds); }

    // Waits until the page is among the pages shown.
    string WaitForPage(string page, int seconds)
    {
        string show = f.Player.Show();
        for (int i = 0; i < seconds && !PagesShown(show).Contains(page); i++)
        {
            Run("wait 1");
            show = f.Player.Show();
        }
        Assert.Contains(page, PagesShown(show));
        return show;
    }

    static string PagesShown(string show)
    {
        int i = show.IndexOf("pages shown: ");
        return i < 0 ? string.Empty : show.Substring(i, show.IndexOf('\n', i) - i) + ",";
    }

    // A second player's requests to the game server (the client's own wire format).
    static Func<string, Dictionary<string, object>, Dictionary<string, object>> Sender(Dictionary<string, object> u)
    {
        return (cmd, body) =>
        {
            body["cmd"] = cmd;
            body["uid"] = u["uid"];
            body["token"] = u["token"];
            return ChatJobFixture.Raw("http://127.0.0.1:8080/va", body);
        };
    }

    static object Data(Dictionary<string, object> reply, string key) { return ((Dictionary<string, object>)reply["data"])[key]; }

    static int User(string key) { return int.Parse(DataSingleton<UserMgr>.instance.GetValue(key)); }

    void OpenTower()
    {
        Run("click pageLobbyCtx.OnClickMission", "wait 3", "click pageMissionCtx.OnClickClimbTower", "wait 2");
        WaitForPage("PageClimbTower,", 5);
    }

    // A floor's fight, the game's AI fighting it faster, until its end page shows the floor won.
    string FightFloor(string floor)
    {
        WaitFor("page ClimbFightUI (ClimbFightContest)", 20);
        string show = f.Player.Show();
        if (show.Contains("IsAutoFight = False") && show.Contains("IsHalfAutoFight = False")) Run("click ClickAutoFightBtn");
        if (!f.Player.Show().Contains("AddRate = button_speed_open")) Run("click OnClickAddRate");
        show = WaitFor("label CurrentLayer: 第" + floor + "层", 60);
        Assert.Contains("IsWin = True", show);
        return show;
    }

    [Fact]
    public void TwoTowerFloorsAreFoughtWithABuffBetweenAndTheTowerIsReset()
    {
        int exceptions = UnityEngine.PlayerLoop.exceptionCount;
        Run("click page30SignInCtx.OnClickBack", "wait 1");
        // Another player's world lines, said while the player is in the lobby.
        var talker = ChatJobFixture.Register();
        using (var socket = new System.Net.Sockets.TcpClient("127.0.0.1", MonoSingleton<ServiceManager>.instance.GetSocketPort()))
        {
            ChatJobFixture.SocketSend(socket, (short)SocketProtocol.BindSocket, new Dictionary<object, object> { { "uid", talker["uid"] }, { "bindID", "t" } });
            ChatJobFixture.SocketRead(socket);
            foreach (string line in new[] { "up we go", "to the top" })
            {
                ChatJobFixture.SocketSend(socket, 101, new Dictionary<object, object> { { "channel", "1" }, { "sayTime", "0" }, { "recharge", "0" },
                    { "msg", line }, { "textType", "1" }, { "voiceTime", 0 } });
                ChatJobFixture.SocketRead(socket);
            }
        }
        Run("wait 1");
        int power = User("power"), gold = User("gold");
        OpenTower();
        string show = f.Player.Show();
        Assert.Contains("label PageClimbTower/Name: 第1层", show);
        Assert.Contains("label PageClimbTower/Power: 10", show);
        Assert.Contains("ShowReset = False", show);

        // Floor 1 (type_climbTower 1: one monster dropping 100 gold) for climb_tower_enter_cost_power stamina; its end page
        // offers the next floor.
        Run("click pageClimbTowerCtx.OnClickFight");
        show = FightFloor("1");
        Assert.Contains("BtnType = 1", show);
        WaitFor("label Rewards/000/Number: 100", 5);
        Assert.Equal(power - 10, User("power"));
        // The end page's chat (its own view and context) lists the lobby's lines; its window opens on the world channel.
        Run("click PageChatViewInClimb/Left/Open", "wait 1");
        show = f.Player.Show();
        Assert.Contains("label Window/Scroll/Table/000/Name: " + talker["nickname"], show);
        Assert.Contains("label Window/Scroll/Table/000/Text/000: up we go", show);
        Run("click PageChatViewInClimb/Window/Back");

        // Floor 2 has buffs: its fight waits for one of its three (type_halo), kept by the server for the climb.
        Run("click DoNextScene");
        show = WaitFor("page UI Root (2D)/Camera/PageAddBuff (AddBuffContext)", 20);
        Assert.Contains("label Buff01/Title: 生命祝福", show);
        Assert.Contains("label Buff02/Title: 攻击祝福", show);
        Assert.False(LevelManager.instance.FightStart);
        Run("click Buff02.OnClickSelectBuff", "wait 1");
        Assert.Equal("19002", DataSingleton<climbTowerMgr>.instance.ClimbAddBuffData["2"]);
        show = FightFloor("2");
        Assert.Contains("BtnType = 2", show);
        Assert.Equal(power - 20, User("power"));
        // Its two monsters drop 200 gold each: the end page's gold is the gold the server gave, the last kill's too.
        WaitFor("label Rewards/000/Number: 400", 5);
        Assert.Equal(gold + 500, User("gold"));

        // Back in the lobby the tower stands at floor 2, floor 1 passed by the player, with the buff held; a reset starts over
        // from floor 1.
        Run("click BackMainGUI");
        WaitForPage("PageLobby,", 30);
        // The lobby's chat, made again, lists all the lines held, not the first alone.
        WaitFor("(pageLobbyCtx.chatCtx.AllChatItemMin): " + MonoSingleton<UserChatMgr>.instance.allChatDatas.Count + " items", 2);
        OpenTower();
        show = f.Player.Show();
        Assert.Contains("label PageClimbTower/Name: 第2层", show);
        Assert.Contains("label PageClimbTower/Buffs/000/Text: 攻击 +10%", show);
        Assert.Contains("IsPass/SummonerName: " + DataSingleton<UserMgr>.instance.GetValue("nickname"), show);
        Assert.Contains("ShowReset = True", show);
        Run("click pageClimbTowerCtx.OnClickReset", "wait 1", "click CommonPageMgr Temp/PageAlert/center/oneBtn/btn_ok", "wait 2");
        show = f.Player.Show();
        Assert.Contains("label PageClimbTower/Name: 第1层", show);
        Assert.Contains("ShowReset = False", show);
        Assert.Empty(DataSingleton<climbTowerMgr>.instance.ClimbAddBuffData);

        // No one has invited the player; another player who passed floor 1 is a team at floor 2, above the player's floor: the
        // search lists it and the player joins its fight (the player's own floor stays 1).
        Run("click pageClimbTowerCtx.OnclickInviteTeam", "wait 2");
        Assert.Contains("list PageInvitedTeam/Grid (pageInvitedTeamContext.InviteList): 0 items", WaitForPage("PageInvitedTeam,", 5));
        var other = ChatJobFixture.Register();
        Sender(other)("2171", new Dictionary<string, object> { { "level", 1 } });
        Sender(other)("2175", new Dictionary<string, object> { { "level", "1" }, { "passTime", 3 } });
        Run("click pageClimbTowerCtx.OnclickSerachTeam", "wait 2");
        show = WaitForPage("PageSerachTeam,", 5);
        var teams = MonoSingleton<MainPageMgr>.instance.Context.pageSerachTeamContext.Teamlist;
        int row = 0;
        while (row < teams.Count && teams.GetItem(row).PlayerName_1 != other["nickname"].ToString()) row++;
        Assert.Equal("第2层", teams.GetItem(row).Lable);
        Assert.True(teams.GetItem(row).canEnter);
        Run("click PageSerachTeam/Teams/" + row.ToString("000") + "/Enter");
        WaitFor("page UI Root (2D)/Camera/PageAddBuff (AddBuffContext)", 20);
        Run("click Buff01.OnClickSelectBuff");
        FightFloor("2");
        Run("click BackMainGUI");
        WaitForPage("PageLobby,", 30);
        OpenTower();
        Assert.Contains("label PageClimbTower/Name: 第1层", f.Player.Show());

        // Climbed again: the buff chosen in the team's fight was that fight's, floor 2 waits for the player's own. Then 2 stamina
        // is left: the tower page's own check refuses the next fight, no fight starts.
        Run("click pageClimbTowerCtx.OnClickFight");
        FightFloor("1");
        Run("click DoNextScene");
        WaitFor("page UI Root (2D)/Camera/PageAddBuff (AddBuffContext)", 20);
        Run("click Buff02.OnClickSelectBuff");
        FightFloor("2");
        Run("click BackMainGUI");
        WaitForPage("PageLobby,", 30);
        OpenTower();
        Assert.Equal(power - 50, User("power"));
        Run("click pageClimbTowerCtx.OnClickFight", "wait 2");
        show = f.Player.Show();
        Assert.Contains("label center/Msg: 您的体力不足，是否马上购买？", show);
        Assert.Contains("scene MainGUI", show);
        Assert.Equal(power - 50, User("power"));
        Run("click CommonPageMgr Temp/PageMsgBox/center/btn_cancel");
        Assert.Equal(exceptions, UnityEngine.PlayerLoop.exceptionCount);
    }

    // A light battle: matched with five others (the other players of the server, stand-ins for the places left), fought on the
    // Gvg field until its time runs out, settled with the player's score (12303), which the ranking then shows; the reward
    // score buys a type_BattleExchange row.
    [Fact]
    public void LightBattleIsMatchedFoughtSettledAndItsScoreSpent()
    {
        int exceptions = UnityEngine.PlayerLoop.exceptionCount;
        Run("click page30SignInCtx.OnClickBack", "wait 1", "click pageLobbyCtx.OnClickLightBattle", "wait 2");
        string show = WaitForPage("PageLightBattle,", 5);
        Assert.Contains("label PageLightBattle/My/Surplus: 剩余挑战次数:5", show);
        Assert.Contains("label PageLightBattle/My/RankPoint: 排名积分:0", show);

        Run("click pageLightBattleCtx.PageLightBattleMyInfoCtx.OnClickMatch", "wait 1");
        Assert.Contains("IsShowMatch = True", f.Player.Show());
        Assert.Equal(5, DataSingleton<PvpUserMgr>.instance.IdDataDic.Count);
        WaitFor("scene gvg01_01", 20);
        Assert.Equal(GameType.LightFight, MonoSingleton<GameControl>.instance.gameType);
        show = WaitFor("page UI Root (2D)/Camera/PageLightFightStatistics (LightFightStatisticsContext)", 120);
        show = WaitFor("list Grid (DataList): 6 items", 5);
        int score = LightFightStatistics.instance.GeMyIntagral();
        Assert.Contains("label Grid/000/Integral: " + score, show);
        Assert.Contains("label Grid/000/Team: 我方", show);

        Run("click OnCliclGoBackLobby");
        WaitForPage("PageLobby,", 30);
        Run("click pageLobbyCtx.OnClickLightBattle", "wait 2");
        show = WaitForPage("PageLightBattle,", 5);
        Assert.Contains("label PageLightBattle/My/Surplus: 剩余挑战次数:4", show);
        Assert.Contains("label PageLightBattle/My/Rank: 我的排名:1", show);
        Assert.Contains("label PageLightBattle/My/RankPoint: 排名积分:" + score, show);
        Assert.Contains("label PageLightBattle/Rank/Grid/000/Point: " + score, show);

        // The exchange: row 1 (type_BattleExchange: 1000 gold for 50 points, twice).
        int gold = User("gold");
        Run("click pageLightBattleCtx.PageLightBattleMyInfoCtx.OnClickRewardPoint", "wait 2",
            "click pageLightBattleCtx.PageLightBattleRewardChangectx.Reward.0.GetReward", "wait 2");
        Assert.Equal(gold + 1000, User("gold"));
        Assert.Contains("label PageLightBattle/My/RewardPoint: 奖励积分:" + (score - 50), f.Player.Show());
        Assert.Equal(exceptions, UnityEngine.PlayerLoop.exceptionCount);
    }

    // The world boss (type_monster 300010, come with the server): fought until the field's time runs out, its damage comes off
    // the boss's hit points (shared by all players) and is the player's points, which the ranking shows; right after, the
    // page's own check refuses another fight until the wait (worldboss_cd_time) is over.
    [Fact]
    public void WorldBossIsFoughtItsHitPointsDropAndTheRankingShowsIt()
    {
        int exceptions = UnityEngine.PlayerLoop.exceptionCount;
        Run("click page30SignInCtx.OnClickBack", "wait 1", "click pageLobbyCtx.OnClickWorldBoss", "wait 2");
        string show = WaitForPage("PageWorldBoss,", 5);
        Assert.Contains("label PageWorldBoss/Stage: 第一阶段", show);
        Assert.Contains("list PageWorldBoss/Rank/Grid (pageWorldBossCtx.mainPanelCtx.WorldBossItemList): 0 items", show);

        Run("click pageWorldBossCtx.mainPanelCtx.OnClickChallenge");
        show = WaitFor("page UI Root (2D)/Camera/UI_fight (UIFightContext)", 20);
        Assert.Contains("scene boss01_02", show);
        if (show.Contains("IsAutoFight = False") && show.Contains("IsHalfAutoFight = False")) Run("click ClickAutoFightBtn");
        show = WaitFor("page UI Root (2D)/Camera/PageWorldBossSettlement(Clone) (PageWorldBossSettlementContext)", 60);
        show = WaitFor("label Hurt: ", 5);
        int damage = int.Parse(LevelManager.instance.GetWorldBossTotalDamage());
        Assert.True(damage > 0);
        Assert.Contains("label Hurt: " + damage, show);
        Assert.Contains("GetPoint = " + damage, show);

        // Another player's fight starts from the hit points left.
        var rival = Sender(ChatJobFixture.Register());
        var start = rival("11003", new Dictionary<string, object>());
        Assert.Equal(100000L - damage, Convert.ToInt64(Data(start, "hp")));

        Run("click BackLobby");
        WaitForPage("PageLobby,", 30);
        Run("click pageLobbyCtx.OnClickWorldBoss", "wait 2");
        show = WaitForPage("PageWorldBoss,", 5);
        Assert.Contains("label PageWorldBoss/Rank/Grid/000/Name: " + DataSingleton<UserMgr>.instance.GetValue("nickname"), show);
        Assert.Contains("label PageWorldBoss/Rank/Grid/000/Point: " + damage, show);
        Assert.Contains("label PageWorldBoss/My/Point: " + damage + "(第1名)", show);
        Run("click pageWorldBossCtx.mainPanelCtx.OnClickChallenge", "wait 1");
        show = f.Player.Show();
        Assert.Contains("CommonPageMgr Temp/TextTip/Label: 挑战冷却中，请稍后再来", show);
        Assert.Contains("scene MainGUI", show);

        // The other player's 1000 points are there to rob: the list shows the 8% a won fight takes; the player robs them with
        // the defence team (scene level_pvp1), the end page shows the points moved; then the robber waits (worldboss_rob_cd_time).
        rival("11004", new Dictionary<string, object> { { "damage", 1000 } });
        Run("click PageWorldBoss/RobIntegral", "wait 2");
        show = f.Player.Show();
        Assert.Contains("list PageWorldBoss/Rob/Grid (pageWorldBossCtx.robIntegralCtx.WorldBossRobList): 1 items", show);
        Assert.Contains("label PageWorldBoss/Rob/Grid/000/Point: 80", show);
        Run("click PageWorldBoss/Rob/Grid/000/Rob");
        show = WaitFor("page UI Root (2D)/PvpCamera/UI_fight (UIFightContext)", 20);
        Assert.Contains("scene level_pvp1", show);
        for (int i = 0; i < 3 && !show.Contains("IsHalfAutoFight = True"); i++)
        {
            Run("click ClickAutoFightBtn");
            show = f.Player.Show();
        }
        show = WaitFor("page UI Root (2D)/PvpCamera/PageBossRobSettlement(Clone) (PageBossRobSettlementContext)", 120);
        long left = Convert.ToInt64(((Dictionary<string, object>)Data(rival("11001", new Dictionary<string, object>()), "myData"))["point"]);
        Assert.Contains("GetPoint = " + (1000 - left), WaitFor("label Point: ", 5));
        Run("click UI Root (2D)/PvpCamera/PageBossRobSettlement(Clone)/Back");
        WaitForPage("PageLobby,", 30);
        Run("click pageLobbyCtx.OnClickWorldBoss", "wait 2", "click PageWorldBoss/RobIntegral", "wait 1");
        Assert.Contains("CommonPageMgr Temp/TextTip/Label: 抢夺冷却中，请稍后再来", f.Player.Show());

        // The three stages (worldboss_stage_time1-3) over, the boss dies before the event ends: the page shows the players of most
        // points and the player's place.
        int mine = damage + 1000 - (int)left;
        Run("wait 1400");
        show = WaitFor("label PageWorldBoss/Settlement/MyRank: ", 30);
        Assert.Contains("list PageWorldBoss/Settlement/Grid (pageWorldBossCtx.bossOverNotice.NoticeUserRankCollection): 2 items", show);
        Assert.Contains("label PageWorldBoss/Settlement/Grid/000/Point: " + Math.Max(mine, left), show);
        Assert.Contains("label PageWorldBoss/Settlement/MyRank: 我的个人积分:" + mine + "(第" + (mine >= left ? 1 : 2) + "名)", show);
        // The event over (auctionWorldBoss_duration), the page lists its rewards: type_package 133998's bags.
        Run("wait 400");
        show = f.Player.Show();
        Assert.Contains("list PageWorldBoss/Over/Rewards (pageWorldBossCtx.mainPanelCtx.WorldBossRewardList): 2 items", show);
        Assert.Contains("label PageWorldBoss/Over/Rewards/000/Name: " + Tools.GetNameByDataId("1"), show);
        Assert.Equal(exceptions, UnityEngine.PlayerLoop.exceptionCount);
    }

    // The tower's rules on the server, for a second player (the client's own wire format): a floor above the one reached and a
    // fight with too little stamina are refused; a buff must be one of the floor's; of the drops named, only the floor's drop
    // columns count, up to their count, and only with the fight's token; a floor's end opens the next; a reset needs a floor passed.
    [Fact]
    public void ServerKeepsTheTowersRules()
    {
        Dictionary<string, object> u = ChatJobFixture.Register();
        Func<string, Dictionary<string, object>, Dictionary<string, object>> send = Sender(u);
        long gold = Convert.ToInt64(u["gold"]);

        Assert.Equal("climb_no_reset", send("2176", new Dictionary<string, object>())["infocode"]);
        Assert.Equal("climb_level_locked", send("2171", new Dictionary<string, object> { { "level", 2 } })["infocode"]);
        var enter = send("2171", new Dictionary<string, object> { { "level", 1 } });
        Assert.Equal(42L, Convert.ToInt64(Data(enter, "power")));
        string token = Data(enter, "validateToken").ToString();
        Assert.Equal("climb_token_failure", send("2174", new Dictionary<string, object> { { "level", "1" }, { "validateToken", "x" },
            { "items", new Dictionary<string, object> { { "1", "100" } } } })["infocode"]);
        var drops = send("2174", new Dictionary<string, object> { { "level", "1" }, { "validateToken", token },
            { "items", new Dictionary<string, object> { { "1", "500" }, { "121001", "3" } } } });
        var rewards = (Dictionary<string, object>)Data(drops, "rewards");
        Assert.Equal(gold + 100, Convert.ToInt64(rewards["gold"]));
        Assert.False(rewards.ContainsKey("res"));

        var over = (Dictionary<string, object>)Data(send("2175", new Dictionary<string, object> { { "level", "1" }, { "passTime", 3 } }), "towerInfo");
        Assert.Equal(2L, Convert.ToInt64(over["level"]));
        Assert.Equal("climb_level_locked", send("2175", new Dictionary<string, object> { { "level", "1" } })["infocode"]);
        Assert.Equal("climb_buff_not_exist", send("2172", new Dictionary<string, object> { { "level", "2" }, { "buffId", "19999" } })["infocode"]);
        var buff = (Dictionary<string, object>)Data(send("2172", new Dictionary<string, object> { { "level", "2" }, { "buffId", "19003" } }), "towerInfo");
        Assert.Equal("{\"2\":\"19003\"}", buff["buffs"]);

        for (int i = 0; i < 4; i++) send("2171", new Dictionary<string, object> { { "level", 2 } });
        Assert.Equal("power_not_enough", send("2171", new Dictionary<string, object> { { "level", 2 } })["infocode"]);
        var reset = (Dictionary<string, object>)Data(send("2176", new Dictionary<string, object>()), "towerInfo");
        Assert.Equal(1L, Convert.ToInt64(reset["level"]));
        Assert.Equal("{}", reset["buffs"]);
    }

    // The light battle's rules on the server: six fighters a match, the player among them; the day's fights
    // (shining_battle_init_count) end the matches; a fight's score goes to both scores; an exchange needs its points and
    // stops at its limit.
    [Fact]
    public void ServerKeepsTheLightBattlesRules()
    {
        Dictionary<string, object> u = ChatJobFixture.Register();
        Func<string, Dictionary<string, object>, Dictionary<string, object>> send = Sender(u);

        var users = (List<object>)Data(send("12302", new Dictionary<string, object>()), "users");
        Assert.Equal(6, users.Count);
        Assert.Contains(users, x => ((Dictionary<string, object>)x)["uid"].ToString() == u["uid"].ToString());
        for (int i = 0; i < 5; i++)
            Assert.Equal(60L * (i + 1), Convert.ToInt64(Data(send("12303", new Dictionary<string, object> { { "score", "60" }, { "isVict", "1" } }), "rewardScore")));
        Assert.Equal("light_battle_no_count", send("12302", new Dictionary<string, object>())["infocode"]);

        Assert.Equal(250L, Convert.ToInt64(Data(send("12305", new Dictionary<string, object> { { "rewardId", "1" } }), "rewardScore")));
        var twice = send("12305", new Dictionary<string, object> { { "rewardId", "1" } });
        Assert.Equal(2L, Convert.ToInt64(((Dictionary<string, object>)Data(twice, "rewardRecord"))["1"]));
        Assert.Equal("light_reward_limit", send("12305", new Dictionary<string, object> { { "rewardId", "1" } })["infocode"]);
        Assert.Equal("light_score_not_enough", send("12305", new Dictionary<string, object> { { "rewardId", "2" } })["infocode"]);
        var open = (Dictionary<string, object>)Data(send("12301", new Dictionary<string, object>()), "mData");
        Assert.Equal(300L, Convert.ToInt64(open["score"]));
        Assert.Equal(200L, Convert.ToInt64(open["rewardScore"]));
    }
}

// The climb tower's stamina buy in a floor's fight. The shipped tables take climb_tower_update_cost_power (1) stamina each
// climb_tower_update_range_time (a minute) of a fight, which floors won in seconds never reach: this server reads a copy
// (--config) that takes 100 each second, so a new player's first fight (42 left) is short after its first second.
public sealed class TowerBuyPowerJobFixture : LobbyFixture, IDisposable
{
    static string tables;

    public TowerBuyPowerJobFixture() : base("--init-ckpot 10100,10101,10102,10201 --config \"" + Tables() + "\"") { }

    static string Tables()
    {
        string root = AppDomain.CurrentDomain.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "Game.sln"))) root = Path.GetDirectoryName(root.TrimEnd('/', '\\'));
        tables = Path.Combine(Path.GetTempPath(), "tower_cfg_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(tables);
        foreach (string file in Directory.GetFiles(Path.Combine(root, "stubs/Server/config")))
            File.Copy(file, Path.Combine(tables, Path.GetFileName(file)));
        string constants = Path.Combine(tables, "type_constant.txt");
        File.WriteAllText(constants, File.ReadAllText(constants).Replace("climb_tower_update_cost_power\t1\n", "climb_tower_update_cost_power\t100\n")
            .Replace("climb_tower_update_range_time\t60000\n", "climb_tower_update_range_time\t1000\n"));
        return tables;
    }

    void IDisposable.Dispose()
    {
        Dispose();
        Directory.Delete(tables, true);
    }
}

[Collection("PlayerLoop")]
public class TowerBuyPowerJobTests : IClassFixture<TowerBuyPowerJobFixture>
{
    readonly TowerBuyPowerJobFixture f;

    public TowerBuyPowerJobTests(TowerBuyPowerJobFixture f) { this.f = f; }

    void Run(params string[] lines) { foreach (string l in lines) Assert.True(f.Player.Execute(l), l); }

    string WaitFor(string text, int seconds) { return BattleJobTests.WaitFor(f.Player, text, seconds); }

    static int User(string key) { return int.Parse(DataSingleton<UserMgr>.instance.GetValue(key)); }

    // Short of stamina, the fight stops at the buy page (type_buyPower's price, purchase_power stamina, VIP powerLimit buys a
    // day) with its time stopped; one buy (7010) and the fight goes on, taking its stamina; short again, the page's cancel ends
    // it lost.
    // The fight is played at the real pace: its stamina clock is the server's time, which each reply sets.
    [Fact]
    public void ATowerFightShortOfStaminaStopsForABuyThenGoesOnOrEndsLost()
    {
        int exceptions = UnityEngine.PlayerLoop.exceptionCount;
        Run("click page30SignInCtx.OnClickBack", "wait 1", "click pageLobbyCtx.OnClickMission", "wait 3",
            "click pageMissionCtx.OnClickClimbTower", "wait 2");
        f.Player.realTime = true;
        Run("click pageClimbTowerCtx.OnClickFight");
        int diam = User("diam");
        string show = WaitFor("page UI Root (2D)/Camera/PageClimbBuyPower (ClimbBuyPowerContext)", 20);
        string stopped = show.Substring(show.IndexOf("GameTimes = "), 17);
        Run("wait 2", "click PageClimbBuyPower/Max");
        show = f.Player.Show();
        Assert.Contains("label Count: (今日已购买次数: 0/2)", show);
        Assert.Contains("label Number: 2", show);
        Assert.Contains("label Diamonds: 100", show);
        Assert.Contains("label Power: 240", show);
        Assert.Contains(stopped, show);
        Assert.Equal(42, User("power"));

        Run("click PageClimbBuyPower/Reduce", "click PageClimbBuyPower/Buy");
        show = WaitFor("label Count: (今日已购买次数: 1/2)", 5);
        Assert.Contains("label CommonPageMgr Temp/TextTip/Label: 购买成功，获得体力：120", show);
        Assert.Equal(diam - 50, User("diam"));
        Assert.Equal(42 + 120 - 100, User("power"));

        Run("click PageClimbBuyPower/Cancel");
        show = WaitFor("label CurrentLayer: 第1层", 10);
        Assert.Contains("IsWin = False", show);
        Assert.Contains("BtnType = 3", show);
        f.Player.realTime = false;
        Assert.Equal(exceptions, UnityEngine.PlayerLoop.exceptionCount);
    }
}
