using System;
using System.Collections.Generic;
using System.IO;
using GamePlayer;
using Xunit;

// J19 (the dice board) and J20 (the airship rob) from the lobby, as the player drives the pages; both open at levels 18 and 20.
public sealed class MidasRobJobFixture : IDisposable
{
    public readonly ServerProcess Server = new ServerProcess("--init-level 20");
    public readonly StringWriter Log = new StringWriter();
    public readonly Player Player;

    public MidasRobJobFixture() { Player = ServerProcess.ToLobby(Log); }

    public void Dispose() { Server.Dispose(); }
}

[Collection("PlayerLoop")]
public class MidasRobJobTests : IClassFixture<MidasRobJobFixture>
{
    const string Pages = "UI Root/Camera/MainPageMgr/";
    readonly MidasRobJobFixture f;

    public MidasRobJobTests(MidasRobJobFixture f) { this.f = f; }

    void Run(params string[] lines) { foreach (string l in lines) Assert.True(f.Player.Execute(l), l); }

    string WaitFor(string text, int seconds)
    {
        string show = f.Player.Show();
        for (int i = 0; i < seconds && !show.Contains(text); i++)
        {
            Run("wait 1");
            show = f.Player.Show();
        }
        Assert.Contains(text, show);
        return show;
    }

    static int Held(string id)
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
        Assert.Contains("pages shown: PageLobby, PageSummonerInformation, PageAllActivity, PageMidas, PageGetReward", f.Player.Show());
        Run("click getRewardCtx.OnClickOK", "wait 1");
    }

    [Fact]
    public void DiceBoardIsThrownFoughtAndItsBoxOpened()
    {
        int exceptions = UnityEngine.PlayerLoop.exceptionCount;
        // The piece is the hero of the player's icon: one is picked in the profile first.
        Run("click page30SignInCtx.OnClickBack", "wait 1", "click summonerInforContext.ShowSummonerDetail", "wait 1",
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
        Run("click CommonPageMgr Temp/PageMsgBox/center/btn_cancel", "wait 2");
        Assert.Equal(0, DataSingleton<UserMgr>.instance.GetItemCtn("123002"));
        Assert.Equal(diam, Held("2"));
        Assert.Equal(exceptions, UnityEngine.PlayerLoop.exceptionCount);
    }
}
