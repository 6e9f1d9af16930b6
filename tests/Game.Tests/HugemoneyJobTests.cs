using System;
using System.Collections.Generic;
using System.IO;
using GamePlayer;
using Xunit;

// The server's clock starts at the next Wednesday 18:55, in the battle's last preparing minutes (the client reads the phase from
// it), and runs ten times as fast: the teams are sent and the forecast made before 19:00, group B's result shows from 19:03.
public sealed class HugemoneyJobFixture : LobbyFixture
{
    public readonly List<Dictionary<string, object>> Others = new List<Dictionary<string, object>>();

    public HugemoneyJobFixture() : base("--init-level 15 --clock Wed-18:55 --clock-rate 10") { }
}

// The guild battle: the player's guild and three guilds of other players (sent over HTTP as their clients would) meet.
[Collection("PlayerLoop")]
[TestCaseOrderer("DeclarationOrder", "Game.Tests")]
public class HugemoneyJobTests : IClassFixture<HugemoneyJobFixture>
{
    const string Tab = "PageHugemony/MainPageTab(Clone)/vAnchor/ScrollView/Grid/MainPageTabButton(Clone)";
    readonly HugemoneyJobFixture f;

    public HugemoneyJobTests(HugemoneyJobFixture f) { this.f = f; }

    void Run(params string[] lines)
    {
        int from = f.Log.ToString().Length;
        foreach (string l in lines) Assert.True(f.Player.Execute(l), l);
        Assert.DoesNotContain("error:", f.Log.ToString().Substring(from));
    }

    static Dictionary<string, object> D(object o) { return (Dictionary<string, object>)o; }

    // Another player with a guild of its own and three heroes, whose team of fight value sword is sent.
    static Dictionary<string, object> OtherGuild(string name)
    {
        var u = ChatJobFixture.Register();
        Assert.False(ChatJobFixture.As(u, "7201", "name", name).ContainsKey("infocode"));
        return u;
    }

    static void SendTeam(Dictionary<string, object> u, int sword)
    {
        var rids = new List<object>();
        foreach (Dictionary<string, object> role in (List<object>)u["roles"]) rids.Add(role["id"]);
        foreach (Dictionary<string, object> role in (List<object>)D(ChatJobFixture.As(u, "6000", "cid", "101321")["data"])["roles"]) rids.Add(role["id"]);
        Assert.False(ChatJobFixture.As(u, "7239", "rids", rids, "sword", sword).ContainsKey("infocode"));
    }

    [Fact]
    public void HeroesAreSentOrderedAndTheBattleForecast()
    {
        // The player leads Bears; three other players lead Foxes, Wolves and Hawks: with the same protoss they are seeded in the order
        // made (Foxes 1, Bears 2, Wolves 3, Hawks 4), so group B is Bears against Hawks, whose team is the weaker.
        f.Others.Add(OtherGuild("Foxes"));
        Run("click pageLobbyCtx.OnClickGuild", "wait 2", "click PageCreateGuild/MainPageTab(Clone)/vAnchor/ScrollView/Grid/MainPageTabButton(Clone)[1]",
            "wait 1", "type PageCreateGuild/Create/Name Bears", "click PageCreateGuild/Create/Confirm", "wait 2");
        f.Others.Add(OtherGuild("Wolves"));
        f.Others.Add(OtherGuild("Hawks"));
        SendTeam(f.Others[2], 1);

        // A third hero, summoned in the gallery, for a team of three.
        Run("click pageLobbyCtx.OnClickPicture", "wait 2", "click PagePicture/Heros/Have/000", "wait 3", "click pageGetHeroCtx.OnClickMask", "wait 2",
            "click PagePicture/Back", "wait 1");
        Run("click pageLobbyCtx.OnClickGuild", "wait 2", "click PageGuild/MainPageTab(Clone)/vAnchor/ScrollView/Grid/MainPageTabButton(Clone)", "wait 1",
            "click PageGuild/PageGuildNHall/Hugemoney", "wait 2");
        string show = f.Player.Show();
        Assert.Contains("label PageHugemony/PageHugemoneyHall/TopLeftName: Bears", show);
        Assert.Contains("label PageHugemony/PageHugemoneyHall/SendHero/Label: 申请上阵", show);

        // The player's team: three heroes of the bottom bar, sent once (7239).
        Run("click PageHugemony/PageHugemoneyHall/SendHero", "wait 1", "click PageBottom/Scroll/Grid/000", "click PageBottom/Scroll/Grid/001",
            "click PageBottom/Scroll/Grid/002", "click PageHugemoneySendHero/Send", "wait 1");
        Run("click PageAlert/center/oneBtn/btn_ok", "wait 2");
        Assert.Contains("label PageHugemony/PageHugemoneyHall/SendHero/Label: 查看上阵", f.Player.Show());

        // The leader's order (7237): the guild's teams in their places.
        Run("click " + Tab + "[2]", "wait 1");
        string me = DataSingleton<UserMgr>.instance.GetValue("nickname");
        Assert.Contains("label PageHugemony/PageHugemoneySelectTeam/Grid/000/Name: " + me, f.Player.Show());
        Run("click PageHugemony/PageHugemoneySelectTeam/Send", "wait 0.5");
        Assert.Contains("label CommonPageMgr Temp/TextTip/Label: 恭喜你， 提交战队战战队成功！", f.Player.Show());

        // The forecast (7238): a guild for each place (the seeds' order), sent for forecast_gold gold; the page then offers no other.
        int gold = int.Parse(DataSingleton<UserMgr>.instance.GetValue("gold"));
        Run("click " + Tab + "[1]", "wait 1");
        for (int i = 0; i < 4; i++)
            Run("click PageHugemony/PageHugemoneyForecast/Grid/00" + i + "/Select", "wait 1", "click PageHugemoneySelect/Grid/00" + i + "/Pick", "wait 1");
        Run("click PageHugemony/PageHugemoneyForecast/Send", "wait 1", "click PageAlert/center/oneBtn/btn_ok", "wait 2");
        Assert.Equal(gold - int.Parse(f.Server.Constant("forecast_gold")), int.Parse(DataSingleton<UserMgr>.instance.GetValue("gold")));
        Assert.Contains("IsNoSend = False", f.Player.Show());
        int from = f.Log.ToString().Length;
        f.Player.Execute("click PageHugemony/PageHugemoneyForecast/Send");
        Assert.Contains("error: PageHugemony/PageHugemoneyForecast/Send is not touchable", f.Log.ToString().Substring(from));
    }

    [Fact]
    public void ATeamAndAForecastAreTakenOnceAndOnlyFromTheBattlesGuilds()
    {
        // A fifth guild is none of the four: its team is refused; a team of the four's is taken once; a forecast takes each of the
        // four guilds to a place of its own, once.
        var outsider = OtherGuild("Moles");
        Assert.Equal("guild_not_in_battle", ChatJobFixture.As(outsider, "7239", "rids", new List<object>(), "sword", 1)["infocode"]);
        var rank = (List<object>)D(ChatJobFixture.As(outsider, "7236")["data"])["battleRank"];
        var twice = new Dictionary<string, object>();
        var places = new Dictionary<string, object>();
        foreach (Dictionary<string, object> g in rank)
        {
            twice[g["gid"].ToString()] = "1";
            places[g["gid"].ToString()] = g["rank"].ToString();
        }
        Assert.Equal("param_error", ChatJobFixture.As(outsider, "7238", "gids", twice)["infocode"]);
        Assert.Equal(Convert.ToInt32(outsider["gold"]) - int.Parse(f.Server.Constant("forecast_gold")),
            Convert.ToInt32(D(ChatJobFixture.As(outsider, "7238", "gids", places)["data"])["gold"]));
        Assert.Equal("hugemoney_forecast_sent", ChatJobFixture.As(outsider, "7238", "gids", places)["infocode"]);
    }

    [Fact]
    public void GroupBIsFoughtFromTheTeamsAndItsWinShown()
    {
        // A tenth of the time to 19:03 on the server's clock: group B was fought at 19:00 and shows from 19:03.
        long now = Convert.ToInt64(ChatJobFixture.As(f.Others[0], "7236")["systime"]);
        DateTime at = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(now).ToLocalTime();
        System.Threading.Thread.Sleep(TimeSpan.FromTicks((at.Date.AddHours(19).AddMinutes(3).AddSeconds(2) - at).Ticks / 10));

        // The teams are no longer taken: the hall offers none (its own check), and the server refuses one.
        Run("click PageGuild/PageGuildNHall/Hugemoney", "wait 2", "click " + Tab, "wait 1");
        int from = f.Log.ToString().Length;
        f.Player.Execute("click PageHugemony/PageHugemoneyHall/SendHero");
        Assert.Contains("error: PageHugemony/PageHugemoneyHall/SendHero is not touchable", f.Log.ToString().Substring(from));
        Assert.Equal("hugemoney_not_prepare_time", ChatJobFixture.As(f.Others[0], "7239", "rids", new List<object>(), "sword", 1)["infocode"]);

        // Group B (the fourth row): Bears' team of 363 beat Hawks' of 1, so Bears won; its team fights (7240).
        Run("click PageHugemony/PageHugemoneyHall/FightState", "wait 2");
        var row = MonoSingleton<MainPageMgr>.instance.Context.hugemoneyFightStateContext.FightList.GetItem(3);
        Assert.Equal("Bears|icon_win|Hawks|icon_lose", string.Join("|", row.LGuildName, row.LShow, row.RGuildName, row.RShow));
        Run("click PageHugemoneyFightState/Grid/003/Info", "wait 2");
        string show = f.Player.Show();
        Assert.Contains("label PageHugemoneyTeamResult/Title: B组战斗结果", show);
        Assert.Contains("label PageHugemoneyTeamResult/Lwin: 1胜", show);
        Assert.Contains("label PageHugemoneyTeamResult/RGuildName: Hawks", show);
        Assert.Contains("label PageHugemoneyTeamResult/Grid/000/LUserName: " + DataSingleton<UserMgr>.instance.GetValue("nickname"), show);
        Assert.Contains("label PageHugemoneyTeamResult/Grid/000/RIcon: icon_lose", show);
    }
}
