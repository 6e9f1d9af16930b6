using System;
using System.Collections.Generic;
using System.IO;
using GamePlayer;
using Xunit;

// The server's clock stands at the next Wednesday 17:40, in the battle's preparing hours (the client reads the phase from it).
public sealed class HugemoneyJobFixture : IDisposable
{
    public readonly ServerProcess Server = new ServerProcess("--init-level 15 --clock Wed-17:40");
    public readonly StringWriter Log = new StringWriter();
    public readonly Player Player;

    public HugemoneyJobFixture()
    {
        try { Player = ServerProcess.ToLobby(Log); }
        catch
        {
            Dispose();
            throw;
        }
    }

    public void Dispose() { Server.Dispose(); }
}

// J29 guild battle: the player's guild and three guilds of other players (sent over HTTP as their clients would) meet.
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
        // The player leads Bears; three other players lead Foxes, Wolves and Hawks: with the same protoss they are seeded in that order.
        Run("click pageLobbyCtx.OnClickGuild", "wait 2", "click PageCreateGuild/MainPageTab(Clone)/vAnchor/ScrollView/Grid/MainPageTabButton(Clone)[1]",
            "wait 1", "type PageCreateGuild/Create/Name Bears", "click PageCreateGuild/Create/Confirm", "wait 2");
        var others = new List<Dictionary<string, object>> { OtherGuild("Foxes"), OtherGuild("Wolves"), OtherGuild("Hawks") };
        SendTeam(others[1], 1);

        // A third hero, summoned in the gallery, for a team of three.
        Run("click pageLobbyCtx.OnClickPicture", "wait 2", "click PagePicture/Heros/Have/000", "wait 3", "click pageGetHeroCtx.OnClickMask", "wait 2",
            "click PagePicture/Back", "wait 1");
        Run("click pageLobbyCtx.OnClickGuild", "wait 2", "click PageGuild/MainPageTab(Clone)/vAnchor/ScrollView/Grid/MainPageTabButton(Clone)", "wait 1",
            "click PageGuild/PageGuildNHall/Hugemoney", "wait 2");
        string show = f.Player.Show();
        Console.WriteLine(show);
    }
}
