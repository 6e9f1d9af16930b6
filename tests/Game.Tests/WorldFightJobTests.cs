using System;
using System.Collections.Generic;
using System.IO;
using GamePlayer;
using Xunit;

// J30 world fight: the lobby player's guild (made through the guild pages, which open at level 15) holds the castle; a second
// account (B) has a guild that the player invites into its league and that takes the invitation over HTTP, as its client would.
public sealed class WorldFightJobFixture : IDisposable
{
    public readonly ServerProcess Server = new ServerProcess("--init-level 15");
    public readonly StringWriter Log = new StringWriter();
    public readonly Player Player;
    public readonly Dictionary<string, object> B;

    public WorldFightJobFixture()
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

    // B's request to the game server: the reply's data, which must not be refused.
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
public class WorldFightJobTests : IClassFixture<WorldFightJobFixture>
{
    const string Point = "PageWorldFightPoint/";
    readonly WorldFightJobFixture f;

    public WorldFightJobTests(WorldFightJobFixture f) { this.f = f; }

    void Run(params string[] lines)
    {
        int from = f.Log.ToString().Length;
        foreach (string l in lines) Assert.True(f.Player.Execute(l), l);
        Assert.DoesNotContain("error:", f.Log.ToString().Substring(from));
    }

    [Fact]
    public void LeagueIsJoinedACrystalAttackedAndHeld()
    {
        // B's guild, and the player's own, made on its guild page: the first guild at the war holds the castle.
        string bGuild = ((Dictionary<string, object>)((Dictionary<string, object>)f.As("7201", "name", "Ravens", "icon", "1", "manifesto", "caw"))["guildInfo"])["id"].ToString();
        Run("click pageLobbyCtx.OnClickGuild", "wait 2",
            "click PageCreateGuild/MainPageTab(Clone)/vAnchor/ScrollView/Grid/MainPageTabButton(Clone)[1]", "wait 1",
            "type PageCreateGuild/Create/Name Wolves", "click PageCreateGuild/Create/Confirm", "wait 2");
        // The hero page, seen first, makes the bottom hero bar that the crystal's page picks its team from.
        Run("click pageLobbyCtx.OnClickHero", "wait 2", "click pageLobbyCtx.OnClickWorldFight", "wait 2");
        string show = f.Player.Show();
        Assert.Contains("label PageWorldFight/Fight/GuildName: Wolves", show);

        // The league: the player invites B's guild by its id; B takes the invitation; the league tab lists it as joined.
        Run("click PageWorldFight/MainPageTab(Clone)/vAnchor/ScrollView/Grid/MainPageTabButton(Clone)[3]", "wait 2",
            "click PageWorldFight/League/LookId", "type PageWorldFight/Invite/Id " + bGuild, "click PageWorldFight/Invite/Confirm", "wait 2");
        var war = (Dictionary<string, object>)f.As("7305");
        Assert.Equal("1", war["state"]);
        f.As("7303", "guildId", war["guildId"], "result", 1);
        Run("click PageWorldFight/MainPageTab(Clone)/vAnchor/ScrollView/Grid/MainPageTabButton(Clone)[1]", "wait 1", "click PageWorldFight/MainPageTab(Clone)/vAnchor/ScrollView/Grid/MainPageTabButton(Clone)[3]", "wait 2");
        show = f.Player.Show();
        Assert.Contains("label PageWorldFight/League/Grid/000/Name: Ravens", show);
        Assert.Contains("label PageWorldFight/League/Grid/000/State: 1", show);

        Run("click PageWorldFight/MainPageTab(Clone)/vAnchor/ScrollView/Grid/MainPageTabButton(Clone)", "wait 1", "click PageWorldFight/Fight/Go", "wait 3");
        Assert.Contains("PageWorldFight, PageWorldFightField", f.Player.Show());

        // The challengers' main crystal (4) is not reached while they hold their tower (3): its positions show 5, which the page
        // sends no fight for; their tower is reached: its positions show 3, attack.
        Run("click BattleMap/Map/4", "wait 2");
        show = f.Player.Show();
        Assert.Contains("label " + Point + "Title: 联军大营", show);
        Assert.Contains("label " + Point + "Holds/Grid/000/State: 5", show);
        Run("click " + Point + "Close", "wait 1", "click BattleMap/Map/3", "wait 2");
        show = f.Player.Show();
        Assert.Contains("label " + Point + "Title: 联军哨塔", show);
        Assert.Contains("label " + Point + "Holds/Grid/000/State: 3", show);
    }
}
