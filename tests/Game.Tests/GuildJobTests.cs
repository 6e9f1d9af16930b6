using System;
using System.Collections.Generic;
using System.IO;
using GamePlayer;
using Xunit;

// J26 guild core, J31 red bags and wish, J32 auction: the lobby player drives the guild pages; a second account (B) sends its
// requests over HTTP as its client would. The guild pages open at level 15 (type_module), so new players start there.
public sealed class GuildJobFixture : IDisposable
{
    public readonly ServerProcess Server = new ServerProcess("--init-level 15");
    public readonly StringWriter Log = new StringWriter();
    public readonly Player Player;
    public readonly Dictionary<string, object> B;

    public GuildJobFixture()
    {
        try
        {
            B = ChatJobFixture.Register();
            Player = ServerProcess.ToLobby(Log);
        }
        catch
        {
            Dispose();
            throw;
        }
    }

    public void Dispose() { Server.Dispose(); }

    // B's request to the game server; the reply's data.
    public object As(string cmd, params object[] kv)
    {
        var body = new Dictionary<string, object> { { "cmd", cmd }, { "uid", B["uid"] }, { "token", B["token"] } };
        for (int i = 0; i + 1 < kv.Length; i += 2) body[(string)kv[i]] = kv[i + 1];
        var reply = ChatJobFixture.Raw("http://127.0.0.1:8080/va", body);
        Assert.False(reply.ContainsKey("infocode"), cmd + ": " + MiniJSON.Json.Serialize(reply));
        return reply["data"];
    }
}

[Collection("PlayerLoop")]
public class GuildJobTests : IClassFixture<GuildJobFixture>
{
    const string Tab = "PageGuild/MainPageTab(Clone)/vAnchor/ScrollView/Grid/MainPageTabButton(Clone)";
    readonly GuildJobFixture f;

    public GuildJobTests(GuildJobFixture f) { this.f = f; }

    void Run(params string[] lines)
    {
        int from = f.Log.ToString().Length;
        foreach (string l in lines) Assert.True(f.Player.Execute(l), l);
        Assert.DoesNotContain("error:", f.Log.ToString().Substring(from));
    }

    static int User(string key) { return int.Parse(DataSingleton<UserMgr>.instance.GetValue(key)); }

    static Dictionary<string, object> D(object o) { return (Dictionary<string, object>)o; }

    [Fact]
    public void GuildIsCreatedJoinedAndPrayedFor()
    {
        Run("click pageLobbyCtx.OnClickGuild", "wait 2", "click PageCreateGuild/MainPageTab(Clone)/vAnchor/ScrollView/Grid/MainPageTabButton(Clone)[1]", "wait 1");
        int diam = User("diam");
        Assert.Contains("label PageCreateGuild/Create/Cost: " + f.Server.Constant("create_guild_cost"), f.Player.Show());

        // No name typed (the field still holds its prompt): the page refuses before any request.
        f.Player.Execute("click PageCreateGuild/Create/Confirm");
        Run("wait 2");
        Assert.Equal(diam, User("diam"));
        Assert.Empty((List<object>)f.As("7204", "param", "Wolves"));

        Run("type PageCreateGuild/Create/Name Wolves", "click PageCreateGuild/Create/Confirm", "wait 2");
        diam -= int.Parse(f.Server.Constant("create_guild_cost"));
        string show = f.Player.Show();
        Assert.Contains("label PageSummonerInformation/Top/Diamond: " + diam, show);
        Assert.Contains("label PageGuild/PageGuildNHall/Name: Wolves", show);
        Assert.Contains("label PageGuild/PageGuildNHall/Members: 1/20", show);

        // B finds the guild and applies; the leader sees the application on reopening the guild and accepts it.
        var found = D(((List<object>)f.As("7204", "param", "Wol"))[0]);
        Assert.True(D(f.As("7203", "gid", found["id"])).ContainsKey("memberInfo"));
        Run("click pageLobbyCtx.OnClickGuild", "wait 2", "click " + Tab + "[4]", "wait 1");
        Assert.Contains("label PageGuild/PageNManageAplication/Scroll/Grid/000/Name: " + f.B["nickname"], f.Player.Show());
        Run("click PageGuild/PageNManageAplication/Scroll/Grid/000/Allow", "wait 2");
        Assert.Equal("Wolves", D(D(f.As("7202"))["guildInfo"])["name"]);

        // Both pray (10 progress each with gold, type_guildqf 1): the first chest (stage 20) pays its 200 gold once.
        Assert.Equal(10, Convert.ToInt32(D(f.As("7215", "type", 1))["progress"]));
        int gold = User("gold");
        Run("click " + Tab, "wait 1", "click PageGuild/PageGuildNHall/Pray", "wait 1", "click PageGuildPray/Gold/Pray", "wait 2");
        Assert.Equal(gold - 100, User("gold"));
        show = f.Player.Show();
        Assert.Contains("label PageGuildPray/Tip: 今日全员签到进度:20", show);
        Assert.Contains("label PageGuildPray/Chests/Grid/000/Effect: 1", show);
        Run("click PageGuildPray/Chests/Grid/000/Open", "wait 2");
        Assert.Equal(gold + 100, User("gold"));
        Assert.Contains("label PageSummonerInformation/Top/Gold: " + (gold + 100), f.Player.Show());
    }
}
