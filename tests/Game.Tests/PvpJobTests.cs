using System;
using System.IO;
using System.Linq;
using GamePlayer;
using Xunit;

// The arena and God PvP from the lobby, as the player drives the pages, against the robots the server seeds its ladder
// with; level 22 opens both.
public sealed class PvpJobFixture : LobbyFixture
{
    public PvpJobFixture() : base("--init-level 22") { }
}

[Collection("PlayerLoop")]
public class PvpJobTests : IClassFixture<PvpJobFixture>
{
    readonly PvpJobFixture f;

    public PvpJobTests(PvpJobFixture f) { this.f = f; }

    void Run(params string[] lines) { foreach (string l in lines) Assert.True(f.Player.Execute(l), l); }

    string WaitFor(string text, int seconds) { return BattleJobTests.WaitFor(f.Player, text, seconds); }

    static PagePvpContext Arena { get { return MonoSingleton<MainPageMgr>.instance.Context.pagePvpCtx; } }

    static PvpItem Place(int rank)
    {
        foreach (EZData.Collection<PvpItem> column in new[] { Arena.LeftCollection, Arena.RightCollection })
            for (int i = 0; i < column.Count; i++)
                if (column.GetItem(i).Rank == rank) return column.GetItem(i);
        return null;
    }

    // The command path of a place's entry (the places alternate between the two columns).
    static string PlacePath(int rank)
    {
        foreach (string name in new[] { "LeftCollection", "RightCollection" })
        {
            var column = name == "LeftCollection" ? Arena.LeftCollection : Arena.RightCollection;
            for (int i = 0; i < column.Count; i++)
                if (column.GetItem(i).Rank == rank) return "pagePvpCtx." + name + "." + i;
        }
        return null;
    }

    // The player's heroes in the arena's defence team (defpos set), as the client holds them.
    static int Defenders()
    {
        int n = 0;
        foreach (var role in DataSingleton<UserRolesMgr>.instance.IdDataDic.Values) if (role["defpos"] != "0") n++;
        return n;
    }

    static int User(string key) { return int.Parse(DataSingleton<UserMgr>.instance.GetValue(key)); }

    [Fact]
    public void ArenaOpponentIsFoughtAndBeatenPlacesSwapAndTheCooldownRefusesTheNext()
    {
        // The hero walks to the arena's hub (after the other test, the hub stays under God PvP); the arena's button asks for the
        // ladder (2014): three robots above the player, who enters last with full tries.
        Run("click page30SignInCtx.OnClickBack", "wait 1", "click pageLobbyCtx.OnClickPvp", "wait 5", "click allPvpCtx.OnClickPvp1", "wait 3");
        string show = WaitFor("label PagePvp/MyRank: 4", 5);
        Assert.Contains("label PagePvp/Count: 5/" + f.Server.Constant("pvp_maxCount"), show);
        PvpItem robot = Place(3);
        Assert.Equal("三甲剑客", robot.Name);
        string robotUid = robot.uid;
        int diam = User("diam");

        // The robot at place 3 (one hero) is challenged: 2018 spends a try, the fight loads, the heroes of both sides fight on their
        // own until one side falls, and 2015 swaps the places.
        Run("click pagePvpCtx.LeftCollection.1.OnClickPlay", "wait 1");
        Assert.Contains("pages shown: PageLobby, PageSummonerInformation, PageAllPvp, PagePvp, PagePvpFight", f.Player.Show());
        Run("click pagePvpFightCtx.OnClickFight", "wait 2");
        WaitFor("page UI Root (2D)/PvpCamera/UI_fight (UIFightContext)", 20);
        show = WaitFor("pages shown: PagePvpWin", 120);
        Assert.Contains("IsWin = True", show);
        Assert.Contains("label OldRank: 4", show);
        Assert.Contains("label NewRank: 3", show);
        // A new best place pays its type_rankRewards firstReachRewards (20 diamonds at place 3).
        Assert.Equal(diam + 20, User("diam"));

        // Back to the arena: the player holds place 3, the robot place 4 (the client names a robot by its place); the log shows the
        // fight.
        Run("click OnClickMask", "wait 1", "click OnClickRankUpMask");
        show = WaitFor("label PagePvp/MyRank: 3", 30);
        Assert.Contains("label PagePvp/Count: 4/", show);
        Assert.Equal(robotUid, Place(4).uid);
        Assert.Equal("十方豪杰", Place(4).Name);
        Run("click pagePvpCtx.OnClickLog", "wait 2");
        Assert.Contains("label PagePvp/LogPanel/Scroll/Grid/000: 你挑战了三甲剑客，胜利，排名4→3", f.Player.Show());

        // The fight started the cooldown (pvp_cd): the next challenge is refused by the page, which offers to reset it.
        Run("click pagePvpCtx.RightCollection.0.OnClickPlay", "wait 1");
        show = f.Player.Show();
        Assert.Contains("label center/Msg: 是否重置冷却时间？(Vip4永久无CD)", show);
        Assert.DoesNotContain("PagePvpFight", show.Substring(show.IndexOf("pages shown:")));
        Run("click CommonPageMgr Temp/PageMsgBox/center/btn_cancel", "wait 1");
        Assert.Equal(4, User("pvpcount"));

        // The fast fight (2069) is only against a place below: the server refuses one above. Against the place below it fights the
        // four tries left at once, in the cooldown too: each is won (the robot's fight value is below the player's), no place
        // changes, the log gets them.
        Assert.True(Place(4).ShowFive);
        Assert.False(Place(1).ShowFive);
        Run("click " + PlacePath(1) + ".OnClickFightFive", "wait 0.5");
        Assert.Contains("label CommonPageMgr Temp/TextTip/Label: 只能速战排名在你之后的对手", f.Player.Show());
        Assert.Equal(4, User("pvpcount"));
        Run("click " + PlacePath(4) + ".OnClickFightFive", "wait 2");
        show = f.Player.Show();
        Assert.Contains("label PagePvp/Count: 0/", show);
        Assert.Contains("label PagePvp/MyRank: 3", show);
        Run("click pagePvpCtx.OnClickLog", "wait 2");
        show = f.Player.Show();
        Assert.Equal(5, Arena.LogList.Count);
        Assert.Equal("你挑战了三甲剑客，胜利，排名3→3", Arena.LogList.GetItem(3).LContent);
        Assert.Equal("你挑战了三甲剑客，胜利，排名4→3", Arena.LogList.GetItem(4).LContent);

        // In the top 50, the chest (2067) gives place 50's type_rankRewards row (its gold, diamonds and coins), once: its button hides.
        Assert.Contains("label PagePvp/ChestTip: 可领取", show);
        int gold = User("gold");
        Run("click PagePvp/ChestGet", "wait 2");
        show = f.Player.Show();
        Assert.Contains("PageGetReward", show.Substring(show.IndexOf("pages shown:")));
        Assert.Equal(gold + 1000, User("gold"));
        Assert.Equal(diam + 20 + 10, User("diam"));
        Assert.False(Arena.GetReweardState);
        Run("click getRewardCtx.OnClickOK", "wait 1");

        // The board (2016): the ladder in place order, the player third.
        Run("click PagePvp/Board", "wait 2");
        show = f.Player.Show();
        Assert.Contains("label PageRanking/Name: 荣耀排行", show);
        Assert.Contains("label PageRanking/MyRanking: 3", show);
        var board = MonoSingleton<MainPageMgr>.instance.Context.rankingContext.PowerList;
        Assert.Equal(4, board.Count);
        Assert.Equal(DataSingleton<UserMgr>.instance.GetValue("nickname"), board.GetItem(2).Name);
        Assert.Equal("十方豪杰", board.GetItem(3).Name);
        // Level 22 (type_level's rows up to 25) opens the board's God PvP tab (type_module 21): its places by points.
        Assert.Equal(22, DataSingleton<UserMgr>.instance.GetLevel());
        Run("click PageRanking/MainPageTab(Clone)/vAnchor/ScrollView/Grid/MainPageTabButton(Clone)[4]", "wait 2");
        show = f.Player.Show();
        Assert.True(MonoSingleton<MainPageMgr>.instance.Context.rankingContext.IsShowTXRank);
        Assert.Contains("label PageRanking/TX/Grid/000/Name: 天下第一", show);
        Run("click CommonPageMgr Temp/Mask", "wait 1");

        // The defence team: a hero taken down, the mask saves it (2005, and the cells 2044); the server's roles say so.
        Assert.Equal(2, Defenders());
        Run("click PagePvp/DefTeam", "wait 1", "click pageBottomCtx.HeroCollection.1.OnClick", "wait 1");
        Assert.Equal(1, Defenders());
        Run("click CommonPageMgr Temp/Mask", "wait 2");
        show = f.Player.Show();
        Assert.DoesNotContain("PagePvpTeam", show.Substring(show.IndexOf("pages shown:")));
        MonoSingleton<HttpRequestControl>.instance.SendRequest("2001", null, true);
        Run("wait 2");
        Assert.Equal(1, Defenders());
    }

    [Fact]
    public void ArenaPlaceHeadShowsThatPlacesOwnHeroes()
    {
        // The ladder asked for twice: a robot's head shows the robot's fielded heroes, the player's card the player's, once.
        Run("click page30SignInCtx.OnClickBack", "wait 1", "click pageLobbyCtx.OnClickPvp", "wait 5", "click allPvpCtx.OnClickPvp1", "wait 3",
            "click allPvpCtx.OnClickPvp1", "wait 3");
        string me = DataSingleton<UserMgr>.instance.GetValue("uid"), robot = Place(1).uid;
        Assert.Equal(DataSingleton<UserRolesMgr>.instance.IdDataDic.Values.Count(role => role["uid"] == me), Arena.MyItem.HeroItemCollection.Count);
        Run("click " + PlacePath(1) + ".OnPressHead");
        Assert.NotEqual(0, Arena.HeroItemCollection.Count);
        Assert.Equal(DataSingleton<PvpUserRolesMgr>.instance.IdDataDic.Values.Count(role => role["uid"] == robot), Arena.HeroItemCollection.Count);
        Run("click " + PlacePath(1) + ".OnPressHead");
    }

    [Fact]
    public void GodPvpMatchIsFoughtOverThreeRoundsAndItsPointsRaiseTheDivision()
    {
        // The hero walks to the arena's hub (after the other test, the hub stays under the arena); its second button asks for the
        // player's division (2154): the first, no points.
        Run("click page30SignInCtx.OnClickBack", "wait 1", "click pageLobbyCtx.OnClickPvp", "wait 5", "click allPvpCtx.OnClickPvp2", "wait 3");
        string show = WaitFor("label PageGodPvp/Division: 青铜", 5);
        Assert.Contains("label PageGodPvp/Pot: 0", show);
        int matches = int.Parse(f.Server.Constant("godpvp_battle_count"));
        Assert.Contains("label PageGodPvp/RemainTimes: " + matches, show);

        // A match bought (2056) for type_buyPower row 1's buyBattleCount (5 diamonds); VIP 0's buyBattleCount is one, so the
        // second is refused with a tip.
        int diam = User("diam");
        Run("click PageGodPvp/BuyTimes", "wait 2");
        Assert.Contains("label PageGodPvp/RemainTimes: " + ++matches, f.Player.Show());
        Assert.Equal(diam - 5, User("diam"));
        Run("click PageGodPvp/BuyTimes", "wait 0.5");
        show = f.Player.Show();
        Assert.Contains("label CommonPageMgr Temp/TextTip/Label: ", show);
        Assert.Contains("label PageGodPvp/RemainTimes: " + matches, show);
        Assert.Equal(diam - 5, User("diam"));

        // No teams yet: the match button opens the team editor; each of the three teams takes both heroes, and is saved (2155).
        Run("click pageGodPvpCtx.fight.OnClickMatch", "wait 1");
        foreach (string team in new[] { "1", "2", "3" })
            Run("click pageGodPvpCtx.fight.select.OnClickPreTeam" + team, "click PageGodPvp/PreTeam/Bottom/000", "click PageGodPvp/PreTeam/Bottom/001");
        Run("click pageGodPvpCtx.fight.select.OnClickPutHeros", "wait 2");

        // The match (2054) spends a match and finds a robot; after the countdown its three teams are fought a round each (each
        // robot team one hero against the player's two).
        Run("click pageGodPvpCtx.fight.OnClickMatch", "wait 2");
        Assert.Contains("PageGodPvp, PageGodPvpGo\n", f.Player.Show());
        show = WaitFor("page UI Root (2D)/PvpCamera/PageGodPvpResult (PageGodPvpResultContext)", 240);
        Assert.Equal(3, MonoSingleton<GameControl>.instance.WinRound + MonoSingleton<GameControl>.instance.DefeatRound);
        Assert.True(MonoSingleton<GameControl>.instance.WinRound >= 2);
        Assert.Contains("IsRiseUp = True", show);
        Assert.Contains("label MyDivision: 白银", show);
        Assert.Contains("label MyWinPointChange: [3cdc3c]" + f.Server.Constant("godpvp_win_pot") + "[-]", show);
        // The beaten opponent's points in the loser's grey.
        Assert.Contains("label EnemyWinPoint: [9a9a9a]", show);

        // Back on the page: the points (godpvp_win_pot) reach the second division; the log shows the match.
        Run("click OnClickBack");
        show = WaitFor("label PageGodPvp/Division: 白银", 30);
        Assert.Contains("label PageGodPvp/Pot: " + f.Server.Constant("godpvp_win_pot"), show);
        Assert.Contains("label PageGodPvp/RemainTimes: " + (matches - 1), show);
        Run("click pageGodPvpCtx.fight.OnClickNote", "wait 2");
        Assert.Contains("label PageGodPvp/LogPanel/Grid/000: 你挑战了天下第一，胜利，积分+" + f.Server.Constant("godpvp_win_pot"), f.Player.Show());

        // A chosen opponent: the list of the others (2156), the first one's challenge (2157) is fought the same way.
        Run("click pageGodPvpCtx.fight.RiseMatchOnClick", "wait 2");
        Assert.Contains("label PageGodPvp/RiseList/000/Name: 天下第一", f.Player.Show());
        Run("click pageGodPvpCtx.fight.GodPvpRiseList.0.OnClickRiseMatch", "wait 2");
        WaitFor("page UI Root (2D)/PvpCamera/PageGodPvpResult (PageGodPvpResultContext)", 240);
        Run("click OnClickBack");
        show = WaitFor("label PageGodPvp/Pot: " + 2 * int.Parse(f.Server.Constant("godpvp_win_pot")), 30);
        Assert.Contains("label PageGodPvp/RemainTimes: " + (matches - 2), show);

        // The board (2058): the player first by points, with the two matches won and the division, then the robot beaten twice;
        // the player's own row.
        Run("click PageGodPvp/Ranking", "wait 2");
        show = f.Player.Show();
        string me = DataSingleton<UserMgr>.instance.GetValue("nickname");
        Assert.Contains("label PageRanking/TX/Grid/000/Name: " + me, show);
        Assert.Contains("label PageRanking/TX/Grid/000/Win: 2", show);
        Assert.Contains("label PageRanking/TX/Grid/000/Level: 白银", show);
        Assert.Contains("label PageRanking/TX/Mine/WinPoint: " + 2 * int.Parse(f.Server.Constant("godpvp_win_pot")), show);
        GodPvpRankItem robot = MonoSingleton<MainPageMgr>.instance.Context.rankingContext.TXrank.RankCollection.GetItem(1);
        Assert.Equal("天下第一", robot.Name);
        Assert.Equal("2", robot.Lost);
        Run("click CommonPageMgr Temp/Mask", "wait 1");
    }
}
