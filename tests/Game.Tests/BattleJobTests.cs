using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using GamePlayer;
using Xunit;

// The battle, with the story stages' fight: from the lobby's stage map, as the player drives the pages.
public sealed class BattleJobFixture : LobbyFixture
{
    public BattleJobFixture() { }
}

[Collection("PlayerLoop")]
public class BattleJobTests : IClassFixture<BattleJobFixture>
{
    const string Map = "missionMap(Clone)/";
    readonly BattleJobFixture f;

    public BattleJobTests(BattleJobFixture f) { this.f = f; }

    void Run(params string[] lines) { foreach (string l in lines) Assert.True(f.Player.Execute(l), l); }

    string WaitFor(string text, int seconds) { return WaitFor(f.Player, text, seconds); }

    // Waits a second at a time, up to the given seconds of the game's clock, until the player shows the text.
    internal static string WaitFor(Player player, string text, int seconds)
    {
        string show = player.Show();
        for (int i = 0; i < seconds && !show.Contains(text); i++)
        {
            Assert.True(player.Execute("wait 1"));
            show = player.Show();
        }
        Assert.Contains(text, show);
        return show;
    }

    static int User(string key) { return int.Parse(DataSingleton<UserMgr>.instance.GetValue(key)); }

    // Picks the stage on the map, presses fight, turns auto fight on and speeds it up, and waits for the stars the settlement
    // shows once the server's 2009 reply is back; inFight runs first, once the fight has begun.
    string Fight(string point, string name, string cost, Action inFight = null)
    {
        Run("wait 2", "click " + Map + point, "wait 1");
        string show = f.Player.Show();
        Assert.Contains("label PageMissionInfo/Name: " + name, show);
        Assert.Contains("label PageMissionInfo/Power: " + cost, show);
        Run("click pageMissionInfoCtx.OnClickFight");
        show = WaitFor("page UI Root (2D)/Camera/UI_fight (UIFightContext)", 20);
        if (inFight != null)
        {
            inFight();
            show = f.Player.Show();
        }
        // The fight page keeps the last fight's choices: the auto button steps manual, auto, half auto (half auto is left out
        // in a first fight of 1-0 to 1-2); the speed button turns the faster speed on or off.
        for (int i = 0; i < 3 && show.Contains("IsAutoFight = False") && show.Contains("IsHalfAutoFight = False"); i++)
        {
            Run("click ClickAutoFightBtn");
            show = f.Player.Show();
        }
        if (!show.Contains("AddRate = button_speed_open")) Run("click OnClickAddRate");
        Assert.True(MonoSingleton<ControlAutoFight>.instance.IsAutoToFight);
        Assert.Contains("AddRate = button_speed_open", f.Player.Show());
        return WaitFor("SettlementBigStar1 = star", 90);
    }

    [Fact]
    public void StoryStagesAreWonByTheAutoFightAndSettled()
    {
        int exceptions = UnityEngine.PlayerLoop.exceptionCount;
        Run("click page30SignInCtx.OnClickBack", "wait 1", "click pageLobbyCtx.OnClickMission", "wait 3");
        int gold = User("gold"), exp = User("exp"), power = User("power"), potions = DataSingleton<UserMgr>.instance.GetItemCtn("121001");

        // 1-1 (type_scene 10101: 6 stamina, 100 gold, 6 exp, 20 hero exp, one exp potion), won with its three stars.
        string show = Fight("1_1", "1-1", "6");
        Assert.Contains("SettlementBigStar3 = star01", show);
        Assert.Contains("label Task1: 没有英雄阵亡", show);
        Run("click ComeInSettlementExp", "wait 3");
        show = f.Player.Show();
        Assert.Contains("label Goods/000/Number: 100", show);
        Assert.Contains("label Summoner/Exp: EXP+6", show);
        Assert.Contains("label Hero1/Exp: EXP+20", show);
        Assert.Equal(gold + 100, User("gold"));
        Assert.Equal(exp + 6, User("exp"));
        Assert.Equal(potions + 1, DataSingleton<UserMgr>.instance.GetItemCtn("121001"));
        Assert.Equal(3, DataSingleton<UserMgr>.instance.GetMissionInfo("10101").star);

        // Back in the lobby, the stage map is open again and the top bar shows what the server gave and took.
        Run("click BackMainGUI");
        show = WaitFor("pages shown: PageLobby, PageSummonerInformation, PageMission", 30);
        Assert.Contains("label PageSummonerInformation/Top/Gold: " + (gold + 100), show);
        Assert.Contains("label PageSummonerInformation/Top/Power: " + (power - 6) + "/", show);

        // 1-2 is open, and fought the same way (24 stamina; two monsters and a boss). The first hero's skill 1 is ready from the
        // start: once the first monster has fallen and its scripts are off (its HP bar and numbers hidden, not all of HUDRoot), its
        // button casts it, and its damage (type_skill 100101: 1.5 times the attack, plus 20) shows, above the normal hits (under 100);
        // the awakening's gauge (skill points out of BeforeMaxSkillConsume) fills until its ring shows. No buff property falls
        // back for want of its type_property row.
        TextWriter stdout = Console.Out;
        var lines = new StringWriter();
        Console.SetOut(lines);
        try
        {
            show = Fight("1_2", "1-2", "24", () =>
            {
                var skill = UnityEngine.GameObject.Find("UI Root (2D)/Camera/UI_fight/Skills1/Skill").GetComponent<SkillBtn>().Context;
                Assert.Equal(string.Empty, skill.CoolLeftTime);
                int units = UnityEngine.Object.FindObjectsOfType<AI>().Length;
                for (int i = 0; i < 100 && UnityEngine.Object.FindObjectsOfType<AI>().Length == units; i++) Run("wait 0.2");
                WaitFor("label HUDRoot/DamageText", 20);
                Run("click UI Root (2D)/Camera/UI_fight/Skills1/Skill");
                int best = 0;
                for (int i = 0; i < 15 && best < 130; i++)
                {
                    Run("wait 0.2");
                    foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(f.Player.Show(), "HUDText \\d+(?:\\[\\d+\\])?: (\\d+)"))
                        best = Math.Max(best, int.Parse(m.Groups[1].Value));
                }
                Assert.InRange(best, 130, 200);
                Assert.NotEqual(string.Empty, skill.CoolLeftTime);
                var hero = UnityEngine.GameObject.Find("UI Root (2D)/Camera/UI_fight").GetComponent<UI_Fight>().Context.avatarInfo1;
                Assert.InRange(hero.MagicPowerProgress, 0f, 1f);
                WaitFor("MagicPowerProgress = 0.99", 20);
                Assert.True(UnityEngine.GameObject.Find("UI Root (2D)/Camera/UI_fight/Skills1/Wake/Ring").activeSelf);
            });
        }
        finally { Console.SetOut(stdout); }
        Assert.DoesNotContain("错误的增益或者减益属性", lines.ToString());
        Assert.Contains("SettlementBigStar1 = star01", show);
        Run("click ComeInSettlementExp", "wait 3", "click BackMainGUI");
        show = WaitFor("pages shown: PageLobby, PageSummonerInformation, PageMission", 30);
        Assert.Contains("label PageSummonerInformation/Top/Gold: " + (gold + 200), show);
        Assert.True(DataSingleton<UserMgr>.instance.GetMissionInfo("10102").hasWin);

        // 22 stamina left: a second 1-2 is refused by the page's own check, and no fight starts.
        Assert.Equal(power - 30, User("power"));
        Run("wait 2", "click " + Map + "1_2", "wait 1", "click pageMissionInfoCtx.OnClickFight", "wait 2");
        show = f.Player.Show();
        Assert.Contains("label center/Msg: 您的体力不足，是否马上购买？", show);
        Assert.Contains("scene MainGUI", show);
        Assert.Equal(power - 30, User("power"));

        // 1-1 again, quit through the back menu: the fight's stamina is spent, the stage map comes back.
        Run("click CommonPageMgr Temp/PageMsgBox/center/btn_cancel", "wait 1", "click CommonPageMgr Temp/Mask", "wait 1",
            "click " + Map + "1_1", "wait 1", "click pageMissionInfoCtx.OnClickFight");
        WaitFor("page UI Root (2D)/Camera/UI_fight (UIFightContext)", 20);
        Run("wait 3", "click UI Root (2D)/Camera/UI_Mission/Pause", "wait 1");
        Assert.True(UnityEngine.Object.FindObjectOfType<UI_BackMenu>().IsShow);
        Run("click UI Root (2D)/Camera/UI_BackMenu/btn_back");
        show = WaitFor("pages shown: PageLobby, PageSummonerInformation, PageMission", 30);
        Assert.Contains("label PageSummonerInformation/Top/Power: " + (power - 36) + "/", show);
        Assert.Equal(exceptions, UnityEngine.PlayerLoop.exceptionCount);
        Assert.DoesNotContain("error:", f.Log.ToString());
    }

    // The server's rules behind the fight, for a second player of the same server (the client's own wire format): 2011 takes
    // the stage's cost until the stamina is short, then refuses; 2009 gives a lost fight nothing, and a won one the stage's
    // gold and, of the drops the client names, only those of the stage's drop columns, up to their count; the best stars stay.
    [Fact]
    public void ServerTakesTheStagesCostAndGivesOnlyItsRewards()
    {
        var login = (Dictionary<string, object>)Raw("va_cent/request", new Dictionary<string, object> { { "cmd", "997" }, { "type", "1" } })["data"];
        var user = Raw("va", new Dictionary<string, object> { { "cmd", "1001" }, { "loginData", MiniJSON.Json.Serialize(login) }, { "serverId", "1" } });
        var first = (Dictionary<string, object>)user["data"];
        string uid = first["uid"].ToString(), token = user["token"].ToString();
        long gold = Convert.ToInt64(first["gold"]);
        var res0 = (Dictionary<string, object>)MiniJSON.Json.Deserialize(first["res"].ToString());
        Func<string, Dictionary<string, object>, Dictionary<string, object>> send = (cmd, body) =>
        {
            body["cmd"] = cmd;
            body["uid"] = uid;
            body["token"] = token;
            return Raw("va", body);
        };
        Func<Dictionary<string, object>, string, object> data = (reply, key) => ((Dictionary<string, object>)reply["data"])[key];

        // 1-2 costs 24 of the 52 stamina: twice, then refused.
        Assert.Equal(28L, Convert.ToInt64(data(send("2011", new Dictionary<string, object> { { "cpid", "10102" } }), "power")));
        Assert.Equal(4L, Convert.ToInt64(data(send("2011", new Dictionary<string, object> { { "cpid", "10102" } }), "power")));
        Assert.Equal("power_not_enough", send("2011", new Dictionary<string, object> { { "cpid", "10102" } })["infocode"]);

        var lost = (Dictionary<string, object>)data(send("2009", new Dictionary<string, object> { { "id", "10102" }, { "type", 2 } }), "user");
        Assert.Equal(gold, Convert.ToInt64(lost["gold"]));
        var items = new Dictionary<string, object> { { "121001", 5 }, { "121003", 1 } };
        var won = (Dictionary<string, object>)send("2009", new Dictionary<string, object> { { "id", "10102" }, { "type", 1 },
            { "result", new Dictionary<string, object> { { "star", 2 }, { "items", items } } } })["data"];
        var res = (Dictionary<string, object>)MiniJSON.Json.Deserialize(((Dictionary<string, object>)won["user"])["res"].ToString());
        Assert.Equal(gold + 100, Convert.ToInt64(((Dictionary<string, object>)won["user"])["gold"]));
        Assert.Equal(Convert.ToInt64(res0["121001"]) + 1, Convert.ToInt64(res["121001"]));
        Assert.Equal(Convert.ToInt64(res0["121003"]), Convert.ToInt64(res["121003"]));
        Assert.Equal(2L, Convert.ToInt64(((Dictionary<string, object>)won["ckpot"])["star"]));
        var again = (Dictionary<string, object>)send("2009", new Dictionary<string, object> { { "id", "10102" }, { "type", 1 },
            { "result", new Dictionary<string, object> { { "star", 1 }, { "items", new Dictionary<string, object>() } } } })["data"];
        Assert.Equal(2L, Convert.ToInt64(((Dictionary<string, object>)again["ckpot"])["star"]));
        Assert.Equal(2L, Convert.ToInt64(((Dictionary<string, object>)again["ckpot"])["count"]));
    }

    static Dictionary<string, object> Raw(string path, Dictionary<string, object> body)
    {
        byte[] reply = new WebClient().UploadData("http://127.0.0.1:8080/" + path, Tools.EncryptToBytes(MiniJSON.Json.Serialize(body), "CHANGEME"));
        return MiniJSON.Json.Deserialize(FileCompression.GZIPDecompressBytesToString(Tools.DecryptBytesToBytes(reply, "CHANGEME"))) as Dictionary<string, object>;
    }
}

// The battle's drops: a coin a hit monster drops arcs from where it fell and lands on its scatter point (LevelManager's TargetPostion).
[Collection("PlayerLoop")]
public class BattleDropJobTests : IClassFixture<BattleJobFixture>
{
    readonly BattleJobFixture f;

    public BattleDropJobTests(BattleJobFixture f) { this.f = f; }

    [Fact]
    public void DroppedCoinLandsOnItsScatterPoint()
    {
        foreach (string l in new[] { "click page30SignInCtx.OnClickBack", "wait 1", "click pageLobbyCtx.OnClickMission", "wait 3",
            "click missionMap(Clone)/1_1", "wait 1", "click pageMissionInfoCtx.OnClickFight" })
            Assert.True(f.Player.Execute(l), l);
        string show = BattleJobTests.WaitFor(f.Player, "page UI Root (2D)/Camera/UI_fight (UIFightContext)", 20);
        // The auto button steps manual, auto, half auto; a fight of an earlier test may have left it on.
        for (int i = 0; i < 3 && show.Contains("IsAutoFight = False") && show.Contains("IsHalfAutoFight = False"); i++)
        {
            Assert.True(f.Player.Execute("click ClickAutoFightBtn"));
            show = f.Player.Show();
        }
        ControllerDropCoins landed = null;
        for (int i = 0; i < 600 && landed == null; i++)
        {
            Assert.True(f.Player.Execute("wait 0.1"));
            landed = Array.Find(UnityEngine.Object.FindObjectsOfType<ControllerDropCoins>(), c => c.TempTime > 0.5f && c.TempTime <= 0.8f);
        }
        Assert.NotNull(landed);
        UnityEngine.Vector3 miss = landed.transform.position - landed.TargetPostion;
        Assert.InRange(new UnityEngine.Vector2(miss.x, miss.z).magnitude, 0f, 0.5f);
        BattleJobTests.WaitFor(f.Player, "SettlementBigStar1 = star", 90);
    }
}
