using System;
using System.IO;
using GamePlayer;
using Xunit;

// The second of the stand-in's two servers is chosen by hand on the login screen and logged into.
[Collection("PlayerLoop")]
public class ServerChoiceJobTests : IDisposable
{
    readonly ServerProcess server = new ServerProcess("--servers 2");

    public void Dispose() { server.Dispose(); }

    [Fact]
    public void SecondServerIsChosenByHandAndLoggedInto()
    {
        var player = new Player(new StringWriter()) { realTime = false };
        player.Start("pick" + Guid.NewGuid().ToString("N").Substring(0, 8));
        foreach (string line in new[] { "click sysLoginOn", "wait 3", "click OnClickAgree", "click OnClickSelectServicePage", "wait 2" })
            Assert.True(player.Execute(line), line);
        string show = player.Show();
        Assert.Contains("label Login/ServiceName: Local 1", show);
        Assert.Contains("list Mine/Scroll/Hot (RecommendServices): 2 items", show);
        Assert.True(player.Execute("click PageSelectService/Mine/Scroll/Hot/001"));
        Assert.Contains("label Login/ServiceName: Local 2", player.Show());
        Assert.DoesNotContain("pages shown: PageSelectService", player.Show());
        Assert.True(player.Execute("click OnClickLogin"));
        for (int i = 0; i < 80 && !player.Show().Contains("pages shown: PageLobby"); i++) player.Execute("wait 1");
        Assert.Contains("pages shown: PageLobby", player.Show());
        Assert.Equal("2", MonoSingleton<ServiceManager>.instance.currentServiceData.id);
    }
}

// The QQ button signs in through the YingYongBao stand-in; the server keeps that sign-in as an account of its own.
[Collection("PlayerLoop")]
public class QQSignInJobTests : IDisposable
{
    readonly ServerProcess server = new ServerProcess();

    public void Dispose() { server.Dispose(); }

    [Fact]
    public void QQSignInReachesTheLobbyUnderItsOwnAccount()
    {
        var log = new StringWriter();
        var player = new Player(log) { realTime = false };
        string account = "qq" + Guid.NewGuid().ToString("N").Substring(0, 8);
        // A first start: with no agreement stored, OnClickAgree shows the notice, which loads once a sign-in has chosen a server.
        UnityEngine.PlayerPrefs.DeleteKey("UserAgreement");
        player.Start(account);
        foreach (string line in new[] { "click OnQQClickListener", "wait 2", "click OnClickAgree" })
            Assert.True(player.Execute(line), line);
        Assert.DoesNotContain("error:", log.ToString());
        // The QQ sign-in's answer is what 1001 sends (once in the lobby, the game signs in to its own SDK as well).
        var login = (System.Collections.Generic.Dictionary<string, object>)MiniJSON.Json.Deserialize(MonoSingleton<FirstInitData>.instance.sdkLoginData);
        Assert.Equal("QQ", login["pf"]);
        Assert.Equal(account, login["openId"]);
        Assert.True(player.Execute("click OnClickLogin"));
        for (int i = 0; i < 80 && !player.Show().Contains("pages shown: PageLobby"); i++) player.Execute("wait 1");
        Assert.Contains("pages shown: PageLobby", player.Show());
        Assert.False(string.IsNullOrEmpty(DataSingleton<UserMgr>.instance.GetValue("uid")));
    }
}

// A broadcast the server was started with comes in the loading packet (1020) and runs across the lobby's ticker once.
[Collection("PlayerLoop")]
public class BroadcastJobTests : IDisposable
{
    readonly ServerProcess server = new ServerProcess("--broadcast \"Maintenance at noon\"");

    public void Dispose() { server.Dispose(); }

    [Fact]
    public void ServerBroadcastRunsAcrossTheLobbyTickerOnce()
    {
        Player player = ServerProcess.ToLobby(new StringWriter());
        const string ticker = "label CommonPageMgr Temp/PageNotice/Ticker/Item[1]: Maintenance at noon";
        int seen = 0;
        for (int i = 0; i < 40; i++, player.Execute("wait 0.5")) if (player.Show().Contains(ticker)) seen++;
        Assert.InRange(seen, 1, 30);
        Assert.DoesNotContain(ticker, player.Show());
    }
}

// A module that opens at the player's level once a stage is cleared (type_module 34: level 6, stage 1-2) pops up after
// that stage's first win, and the settlement goes on when it is closed.
[Collection("PlayerLoop")]
public class ModulePopJobTests : IDisposable
{
    readonly ServerProcess server = new ServerProcess("--init-level 6");

    public void Dispose() { server.Dispose(); }

    [Fact]
    public void ModuleOpenedByAFirstWinAtItsLevelPopsUp()
    {
        Player player = ServerProcess.ToLobby(new StringWriter());
        Func<string, int, string> waitFor = (text, seconds) => BattleJobTests.WaitFor(player, text, seconds);
        foreach (string line in new[] { "click page30SignInCtx.OnClickBack", "click pageLobbyCtx.OnClickMission", "wait 5",
            "click missionMap(Clone)/1_2", "wait 1", "click pageMissionInfoCtx.OnClickFight" })
            Assert.True(player.Execute(line), line);
        waitFor("page UI Root (2D)/Camera/UI_fight (UIFightContext)", 20);
        Assert.True(player.Execute("click ClickAutoFightBtn"));
        Assert.True(player.Execute("click OnClickAddRate"));
        waitFor("SettlementBigStar1 = star", 90);
        Assert.True(player.Execute("click ComeInSettlementExp"));
        string show = waitFor("pages shown: PagePopNewModule", 10);
        Assert.Contains("Icon = module_34", show);
        Assert.True(player.Execute("click PagePopNewModule/Mask"));
        Assert.DoesNotContain("pages shown: PagePopNewModule", player.Show());
        Assert.True(player.Execute("click BackMainGUI"));
        waitFor("pages shown: PageLobby, PageSummonerInformation, PageMission", 30);
    }
}
