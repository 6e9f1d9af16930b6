using System;
using System.IO;
using GamePlayer;
using Xunit;

// J21 (arena) and J22 (God PvP) from the lobby, as the player drives the pages, against the robots the server seeds its ladder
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
    }

    [Fact]
    public void GodPvpMatchIsFoughtOverThreeRoundsAndItsPointsRaiseTheDivision()
    {
        // The hero walks to the arena's hub (after the other test, the hub stays under the arena); its second button asks for the
        // player's division (2154): the first, no points.
        Run("click page30SignInCtx.OnClickBack", "wait 1", "click pageLobbyCtx.OnClickPvp", "wait 5", "click allPvpCtx.OnClickPvp2", "wait 3");
        string show = WaitFor("label PageGodPvp/Division: 青铜", 5);
        Assert.Contains("label PageGodPvp/Pot: 0", show);
        Assert.Contains("label PageGodPvp/RemainTimes: " + f.Server.Constant("godpvp_battle_count"), show);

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

        // Back on the page: the points (godpvp_win_pot) reach the second division; the log shows the match.
        Run("click OnClickBack");
        show = WaitFor("label PageGodPvp/Division: 白银", 30);
        Assert.Contains("label PageGodPvp/Pot: " + f.Server.Constant("godpvp_win_pot"), show);
        Assert.Contains("label PageGodPvp/RemainTimes: " + (int.Parse(f.Server.Constant("godpvp_battle_count")) - 1), show);
        Run("click pageGodPvpCtx.fight.OnClickNote", "wait 2");
        Assert.Contains("label PageGodPvp/LogPanel/Grid/000: 你挑战了天下第一，胜利，积分+" + f.Server.Constant("godpvp_win_pot"), f.Player.Show());

        // A chosen opponent: the list of the others (2156), the first one's challenge (2157) is fought the same way.
        Run("click pageGodPvpCtx.fight.RiseMatchOnClick", "wait 2");
        Assert.Contains("label PageGodPvp/RiseList/000/Name: 天下第一", f.Player.Show());
        Run("click pageGodPvpCtx.fight.GodPvpRiseList.0.OnClickRiseMatch", "wait 2");
        WaitFor("page UI Root (2D)/PvpCamera/PageGodPvpResult (PageGodPvpResultContext)", 240);
        Run("click OnClickBack");
        show = WaitFor("label PageGodPvp/Pot: " + 2 * int.Parse(f.Server.Constant("godpvp_win_pot")), 30);
        Assert.Contains("label PageGodPvp/RemainTimes: " + (int.Parse(f.Server.Constant("godpvp_battle_count")) - 2), show);
    }
}
