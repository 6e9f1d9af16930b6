using System;
using System.Collections.Generic;
using System.IO;
using GamePlayer;
using Xunit;

// The dice board and the airship rob from the lobby, as the player drives the pages; both open at levels 18 and 20.
public sealed class MidasRobJobFixture : LobbyFixture
{
    // A second player of the server, sending its requests as its client would: its ship is the one robbed.
    public MidasRobJobFixture() : base("--init-level 20 --clock Mon-09:05", true) { }

    // A request the other player sends to the game server: its "data", or the reply itself when it is a refusal.
    public Dictionary<string, object> As(string cmd, params object[] kv)
    {
        var reply = ChatJobFixture.As(Other, cmd, kv);
        return (Dictionary<string, object>)(reply.ContainsKey("data") ? reply["data"] : reply);
    }
}

[Collection("PlayerLoop")]
public class MidasRobJobTests : IClassFixture<MidasRobJobFixture>
{
    const string Pages = "UI Root/Camera/MainPageMgr/";
    readonly MidasRobJobFixture f;

    public MidasRobJobTests(MidasRobJobFixture f) { this.f = f; }

    void Run(params string[] lines) { foreach (string l in lines) Assert.True(f.Player.Execute(l), l); }

    string WaitFor(string text, int seconds) { return BattleJobTests.WaitFor(f.Player, text, seconds); }

    // Back to the lobby: the top page closes until only the lobby and its top bar are left (the other job may have left pages open).
    void Lobby()
    {
        Run("click page30SignInCtx.OnClickBack", "wait 1");
        for (int i = 0; i < 6 && !f.Player.Show().Contains("pages shown: PageLobby, PageSummonerInformation\n"); i++)
            Run("click summonerInforContext.OnClickBack", "wait 1");
    }

    internal static int Held(string id)
    {
        string field = DataSingleton<ResourcesMgr>.instance._GetValueByPropertyName(id, ResourcesKey.userField.ToString());
        return string.IsNullOrEmpty(field) ? DataSingleton<UserMgr>.instance.GetItemCtn(id) : int.Parse(DataSingleton<UserMgr>.instance.GetValue(field));
    }

    static string Square(string column)
    {
        string stop = DataSingleton<UserMidasMgr>.instance.GetValue(UserMidasKey.stop.ToString());
        return DataSingleton<MidasMgr>.instance._GetValueByPropertyName(stop, column);
    }

    // A throw (7003): the die shows the server's point, the piece walks to its square; a gain square's reward ("id&_&count") lands.
    void Throw()
    {
        string before = DataSingleton<UserMidasMgr>.instance.GetValue(UserMidasKey.stop.ToString());
        int dice = DataSingleton<UserMgr>.instance.GetItemCtn("123001");
        var had = new Dictionary<string, int>();
        foreach (var square in DataSingleton<MidasMgr>.instance.IdDataDic.Values)
            if (square["eventType"] == "gain") had[square["para1"].Split('&')[0]] = Held(square["para1"].Split('&')[0]);
        Run("click pageMidasContext.OnClickDiceButton", "wait 6");
        string[] reward = Square(MidasKey.para1.ToString()).Split('&');
        bool gain = Square(MidasKey.eventType.ToString()) == "gain";
        Assert.Equal(int.Parse(before) + DataSingleton<UserMidasMgr>.instance.dicePoint, int.Parse(DataSingleton<UserMidasMgr>.instance.GetValue(UserMidasKey.stop.ToString())));
        Assert.Equal(dice - 1, DataSingleton<UserMgr>.instance.GetItemCtn("123001"));
        if (!gain) return;
        Assert.Equal(had[reward[0]] + int.Parse(reward[2]), Held(reward[0]));
        Assert.Contains("PageMidas, PageGetReward", f.Player.Show());
        Run("click getRewardCtx.OnClickOK", "wait 1");
    }

    [Fact]
    public void DiceBoardIsThrownFoughtAndItsBoxOpened()
    {
        int exceptions = UnityEngine.PlayerLoop.exceptionCount;
        // The piece is the hero of the player's icon: one is picked in the profile first.
        Lobby();
        Run("click summonerInforContext.ShowSummonerDetail", "wait 1",
            "click summonerDetailContext.ChangeSummonerHead", "wait 1", "click " + Pages + "PageCorrectSumIcon/Icons/Grid/000/OnClickIcon", "wait 1",
            "click " + Pages + "PageCorrectSumIcon/Skins/000/OnClickSkin", "wait 1", "click correctSumIconContext.OnClickSaveIcon", "wait 2",
            "click correctSumIconContext.OnClickClosePlane", "wait 1", "click summonerInforContext.OnClickBack", "wait 1");
        Run("click pageLobbyCtx.OnClickFightActivity", "wait 5", "click pageAllActivityContext.OnClickPageMidas", "wait 3");
        Assert.Contains("pages shown: PageLobby, PageSummonerInformation, PageAllActivity, PageMidas", f.Player.Show());

        // Squares 101-106 hold rewards: the first two throws (at most 12) end on them; later ones go on until a fight square (107-112).
        Throw();
        Throw();
        for (int i = 0; i < 6 && Square(MidasKey.eventType.ToString()) != "pvefight"; i++) Throw();
        Assert.Equal("pvefight", Square(MidasKey.eventType.ToString()));
        Assert.False(MonoSingleton<MainPageMgr>.instance.Context.pageMidasContext.IsShowDiceOrFight);

        // The fight square: a hero of the bottom bar joins the board's team, the fight is fought by the game's AI.
        Run("click pageBottomCtx.HeroCollection.0.OnClick", "wait 1", "click pageMidasContext.midasTeamContext.OnClickFight");
        string show = WaitFor("page UI Root (2D)/Camera/UI_fight (UIFightContext)", 20);
        for (int i = 0; i < 3 && show.Contains("IsAutoFight = False") && show.Contains("IsHalfAutoFight = False"); i++)
        {
            Run("click ClickAutoFightBtn");
            show = f.Player.Show();
        }
        int keys = Held("12");
        string won = Square(MidasKey.para1.ToString()).Split('&')[2];
        show = WaitFor("label KeyNumber: " + won, 120);
        Assert.Equal(keys + int.Parse(won), Held("12"));

        // Back on the board the square is passed: the die throws again. The room's first box costs keys (type_raffle 13).
        Run("click BackLobby");
        WaitFor("PageMidas", 30);
        Assert.True(MonoSingleton<MainPageMgr>.instance.Context.pageMidasContext.IsShowDiceOrFight);
        Run("click pageMidasContext.OnClickRoom", "wait 1");
        int cost = int.Parse(DataSingleton<RaffleMgr>.instance._GetValueByPropertyName("13", RaffleKey.price.ToString()).Split('&')[1]);
        Assert.Contains("label PageMidasRoom/Boxes/000/CostKey: " + cost, f.Player.Show());
        keys = Held("12");
        Run("click pageMidasRoomContext.BoxesCollection.0.OnClickOpen", "wait 2");
        Assert.Equal(keys - cost, Held("12"));
        Assert.Contains("PageGetReward", f.Player.Show());

        // No remote die (123002) left: the page's own check offers one for diamonds (diam_cost_buyDice) instead of its window.
        int diam = Held("2");
        Run("click getRewardCtx.OnClickOK", "wait 1", "click summonerInforContext.OnClickBack", "wait 1", "click pageMidasContext.OnClickRemoteDice", "wait 1");
        show = f.Player.Show();
        Assert.Contains("label center/Msg: 是否购买遥控骰子？", show);
        Assert.Contains("label center/Cost/Price: " + DataSingleton<ConstantMgr>.instance.GetValue("diam_cost_buyDice"), show);
        Run("click CommonPageMgr Temp/PageMsgBox/center/oneBtn/btn_ok", "wait 2");
        Assert.Equal(1, DataSingleton<UserMgr>.instance.GetItemCtn("123002"));
        Assert.Equal(diam - int.Parse(DataSingleton<ConstantMgr>.instance.GetValue("diam_cost_buyDice").ToString()), Held("2"));

        // The bought remote die throws the point picked in its window (7005): the piece walks two squares (to the end at most).
        string stop = DataSingleton<UserMidasMgr>.instance.GetValue(UserMidasKey.stop.ToString());
        for (int i = 0; i < 2 && DataSingleton<MidasMgr>.instance._GetValueByPropertyName(stop, MidasKey.eventType.ToString()) != "end"; i++)
            stop = DataSingleton<MidasMgr>.instance._GetValueByPropertyName(stop, MidasKey.nextId.ToString());
        Run("click pageMidasContext.OnClickRemoteDice", "wait 1", "click pageMidasContext.remoteDiceWindowContext.ClickRemoteDice2", "wait 6");
        Assert.Equal(stop, DataSingleton<UserMidasMgr>.instance.GetValue(UserMidasKey.stop.ToString()));
        Assert.Equal(0, DataSingleton<UserMgr>.instance.GetItemCtn("123002"));
        Assert.Equal(exceptions, UnityEngine.PlayerLoop.exceptionCount);
    }

    // From the lobby: a third hero summoned in the gallery (a ship sails with three), then the rob page (2103).
    internal static void ToRob(Player player)
    {
        foreach (string l in new[] { "click pageLobbyCtx.OnClickPicture", "wait 2", "click PagePicture/Heros/Have/000", "wait 3",
            "click pageGetHeroCtx.OnClickMask", "wait 2", "click PagePicture/Back", "wait 1", "click pageLobbyCtx.OnClickRob", "wait 2" })
            Assert.True(player.Execute(l), l);
    }

    static string Ctx(string name) { return Pages + "PageRob/" + name; }

    [Fact]
    public void AirshipIsSentOutCollectedAndAnothersRobbed()
    {
        int exceptions = UnityEngine.PlayerLoop.exceptionCount;
        // The other player summons a third hero (6000, its stones of init_items) and sends a ship of scale 1 out with its three.
        var heros = new List<string>();
        foreach (Dictionary<string, object> role in (List<object>)f.Other["roles"]) heros.Add(role["id"].ToString());
        foreach (Dictionary<string, object> role in (List<object>)f.As("6000", "cid", "101321")["roles"]) heros.Add(role["id"].ToString());
        var ship = f.As("2102", "cid", 1, "heros", string.Join(",", heros), "position", 0);
        string shipId = ship["id"].ToString();
        int held = Convert.ToInt32(ship["currentRes"]);

        // The player summons a third hero in the gallery too, and opens the rob page: the other's ship is at sea.
        Lobby();
        ToRob(f.Player);
        string show = f.Player.Show();
        Assert.Contains("pages shown: PageLobby, PageSummonerInformation, PageRob", show);
        Assert.Contains("label PageRob/RemainOutShipTimes: 剩余派遣次数：" + DataSingleton<ConstantMgr>.instance.GetValue("airship_out_count"), show);
        Assert.Equal(shipId, DataSingleton<UserRobMgr>.instance.otherShipsData[0].id.ToString());

        // A ship out: the first slot, three heroes of the bottom bar, a scale drawn for gold (2100, type_airship rate), and the ship
        // of that scale sails for its hours.
        Run("click pageRobCtx.MyShips.0.OnClickOutShip", "wait 1");
        for (int i = 0; i < 3; i++) Run("click pageBottomCtx.HeroCollection." + i + ".OnClick", "wait 1");
        int gold = Held("1");
        Run("click pageRobCtx.outShipInfo.OnClickRandomScale", "wait 2");
        Assert.Equal(gold - (int)DataSingleton<ConstantMgr>.instance.GetValue("refresh_airship_scale_cost"), Held("1"));
        string cid = MonoSingleton<MainPageMgr>.instance.Context.pageRobCtx.outShipInfo.cid.ToString();
        Assert.Equal(DataSingleton<AirShipMgr>.instance._GetValueByPropertyName(cid, AirShipKey.scale.ToString()),
            MonoSingleton<MainPageMgr>.instance.Context.pageRobCtx.outShipInfo.Scale.ToString());
        // The server's clock stands in the 9 o'clock double hour (--clock): the panel shows twice the table's load.
        string[] load = DataSingleton<AirShipMgr>.instance._GetValueByPropertyName(cid, AirShipKey.reward.ToString()).Split('&');
        Assert.Contains("可运载" + 2 * int.Parse(load[1]) + "单位资源", MonoSingleton<MainPageMgr>.instance.Context.pageRobCtx.outShipInfo.ScaleTex);
        Run("click pageRobCtx.outShipInfo.OnClickOutShip", "wait 2");
        var mine = DataSingleton<UserRobMgr>.instance.myShipsData[0];
        Assert.Equal(1, mine.state);
        Assert.Equal(cid, mine.cid.ToString());
        Assert.Equal(int.Parse(DataSingleton<AirShipMgr>.instance._GetValueByPropertyName(cid, AirShipKey.hour.ToString())), mine.hours);
        show = f.Player.Show();
        Assert.Contains("label PageRob/MyShips/000/State: 1", show);

        // Before its time is up the server keeps its load; the diamonds of the minutes left bring it home at once (2109).
        Run("click pageRobCtx.MyShips.0.OnClickGetRes", "wait 1");
        Assert.Contains("label CommonPageMgr Temp/TextTip/Label: 飞船尚未到达", f.Player.Show());
        Assert.Equal(1, DataSingleton<UserRobMgr>.instance.myShipsData[0].state);
        gold = Held("1");
        int diam = Held("2");
        Run("wait 1", "click pageRobCtx.MyShips.0.OnClickCostGet", "wait 1", "click CommonPageMgr Temp/PageMsgBox/center/oneBtn/btn_ok", "wait 2");
        Assert.Equal(gold + 2 * int.Parse(load[1]), Held(load[0]));
        Assert.True(Held("2") < diam);
        Assert.Null(DataSingleton<UserRobMgr>.instance.myShipsData[0]);
        Run("click getRewardCtx.OnClickOK", "wait 1");

        // The other's ship is robbed: its details (2108), a hero of the bar, the fight (2105, scene newPvp on level_rob) won by the
        // game's AI; a share of its load (airship_loot_rate) moves from its record to the player's (2106).
        int rate = (int)DataSingleton<ConstantMgr>.instance.GetValue("airship_loot_rate");
        Run("click " + Ctx("Ships/RobShipItem"), "wait 2");
        Assert.Contains("label PageRob/OtherInfo/RemainRobTimes: 本次可掠夺：" + held * rate / 100, f.Player.Show());
        Run("click pageRobCtx.otherInfo.OnClickRob", "wait 1");
        for (int i = 0; i < 3; i++) Run("click pageBottomCtx.HeroCollection." + i + ".OnClick", "wait 1");
        Run("click pageRobCtx.fightInfo.OnClickFight");
        show = WaitFor("page UI Root (2D)/Camera/UI_fight (UIFightContext)", 20);
        for (int i = 0; i < 3 && show.Contains("IsAutoFight = False") && show.Contains("IsHalfAutoFight = False"); i++)
        {
            Run("click ClickAutoFightBtn");
            show = f.Player.Show();
        }
        gold = Held("1");
        WaitFor("PageRobSuccess", 120);
        Assert.Equal(gold + held * rate / 100, Held("1"));
        Assert.Equal(held - held * rate / 100, Convert.ToInt32(f.As("2108", "shipId", shipId)["currentRes"]));
        Run("click PageRobSuccess/Back");
        WaitFor("PageRob", 30);
        Assert.Equal(exceptions, UnityEngine.PlayerLoop.exceptionCount);
    }

    // The server's rules behind the dice board, for the other player (the client's own wire format): a box needs its keys, a throw
    // a die and no fight waiting (a won fight, 7004, lets the piece go on).
    [Fact]
    public void DiceBoardServerRefusesBoxesAndThrowsOutsideItsRules()
    {
        f.As("7002");
        Assert.Equal("relicKey_not_enough", f.As("7008", "idx", 1)["infocode"]);
        for (int i = 0; i < 40; i++)
        {
            var thrown = f.As("7003");
            if (!thrown.ContainsKey("infocode")) continue;
            if (thrown["infocode"].ToString() == "relic_dice_not_enough") break;
            Assert.Equal("relic_fight_first", thrown["infocode"]);
            Assert.True(f.As("7004", "result", "1").ContainsKey("relicKey"));
        }
        Assert.Equal("relic_dice_not_enough", f.As("7003")["infocode"]);
    }
}

// The airship rob's ship whose time is up, on a server whose clock runs 1200 times as fast (--clock-rate): its hour passes in three seconds.
public sealed class AirshipTimeJobFixture : LobbyFixture
{
    public const int ClockRate = 1200;
    public AirshipTimeJobFixture() : base("--init-level 20 --clock-rate " + ClockRate) { }
}

[Collection("PlayerLoop")]
public class AirshipTimeJobTests : IClassFixture<AirshipTimeJobFixture>
{
    readonly AirshipTimeJobFixture f;

    public AirshipTimeJobTests(AirshipTimeJobFixture f) { this.f = f; }

    void Run(params string[] lines) { foreach (string l in lines) Assert.True(f.Player.Execute(l), l); }

    [Fact]
    public void AirshipSentOutIsCollectedWhenItsTimeIsUp()
    {
        int exceptions = UnityEngine.PlayerLoop.exceptionCount;
        Run("click page30SignInCtx.OnClickBack", "wait 1");
        MidasRobJobTests.ToRob(f.Player);
        Run("click pageRobCtx.MyShips.0.OnClickOutShip", "wait 1");
        for (int i = 0; i < 3; i++) Run("click pageBottomCtx.HeroCollection." + i + ".OnClick", "wait 1");
        Run("click pageRobCtx.outShipInfo.OnClickOutShip", "wait 2");
        var ship = DataSingleton<UserRobMgr>.instance.myShipsData[0];
        Assert.Equal(1, ship.state);

        // The ship's hours pass on the server's clock; the rob page opened again (2103, its systime) shows it home.
        System.Threading.Thread.Sleep(ship.hours * 3600 * 1000 / AirshipTimeJobFixture.ClockRate + 500);
        Run("click summonerInforContext.OnClickBack", "wait 1", "click pageLobbyCtx.OnClickRob", "wait 2");
        Assert.Contains("label PageRob/MyShips/000/State: 2", f.Player.Show());

        // Collected with no diamonds (2109, immediatily 0): the load it was given lands (twice type_airship's if sent out in a double hour).
        string[] load = DataSingleton<AirShipMgr>.instance._GetValueByPropertyName(ship.cid.ToString(), AirShipKey.reward.ToString()).Split('&');
        int held = MidasRobJobTests.Held(load[0]), diam = MidasRobJobTests.Held("2"), given = DataSingleton<UserRobMgr>.instance.myShipsData[0].currentRes;
        Assert.Contains(given, new[] { int.Parse(load[1]), 2 * int.Parse(load[1]) });
        Run("click pageRobCtx.MyShips.0.OnClickGetRes", "wait 2");
        Assert.Equal(held + given, MidasRobJobTests.Held(load[0]));
        Assert.Equal(diam, MidasRobJobTests.Held("2"));
        Assert.Null(DataSingleton<UserRobMgr>.instance.myShipsData[0]);
        Assert.Contains("PageGetReward", f.Player.Show());
        Assert.Equal(exceptions, UnityEngine.PlayerLoop.exceptionCount);
    }
}
