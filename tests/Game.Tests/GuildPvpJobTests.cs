using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using GamePlayer;
using Xunit;

// Real-time guild PvP: the lobby player is its client (GameCenter in scene MainGUI, --guild-pvp client); the host is the
// server-side instance the code names (it binds the socket as uid "0", GameCenter.needSendAction) and sends its moves (0x67).
public sealed class GuildPvpJobFixture : IDisposable
{
    public readonly ServerProcess Server = new ServerProcess();
    public readonly StringWriter Log = new StringWriter();
    public readonly Player Player;

    public GuildPvpJobFixture()
    {
        // GuildPvpMgr.ReqGuildPvpData asks for the heroes of players 10000033 and 10000079: they are on the server.
        for (int i = 0; i < 79; i++) ChatJobFixture.Register();
        Player.GuildPvp = "client";
        Player = ServerProcess.ToLobby(Log);
    }

    public void Dispose() { Player.GuildPvp = null; Server.Dispose(); }
}

[Collection("PlayerLoop")]
public class GuildPvpJobTests : IClassFixture<GuildPvpJobFixture>
{
    readonly GuildPvpJobFixture f;

    public GuildPvpJobTests(GuildPvpJobFixture f) { this.f = f; }

    void Run(params string[] lines) { foreach (string l in lines) Assert.True(f.Player.Execute(l), l); }

    [Fact]
    public void HostsMoveIsSeenByTheClient()
    {
        // The debug buttons of GameCenter.OnGUI: the scene, the two players' heroes (12101), the socket, their fighters.
        Run("click enterScene", "wait 3", "click reqData", "wait 2", "click loginGuildPvp", "wait 1", "click addPlayer", "wait 1");
        Assert.Contains("scene level_pvp1", f.Player.Show());
        AI hero = MonoSingleton<LevelManager>.instance.GetAiByName("Player1");
        Assert.NotNull(hero);
        Assert.Equal(-1, hero.serverSkillIndex);

        var servers = (Dictionary<string, object>)ChatJobFixture.Raw("http://127.0.0.1:8080/va_cent/request", new Dictionary<string, object> { { "cmd", "20000" }, { "isDevelop", 1 } })["data"];
        int socketPort = int.Parse(((Dictionary<string, object>)((List<object>)servers["serverList"])[0])["socketPort"].ToString());
        using (var host = new TcpClient("127.0.0.1", socketPort))
        {
            ChatJobFixture.SocketSend(host, (short)SocketProtocol.BindSocket, new Dictionary<object, object> { { "uid", "0" }, { "bindID", "h" } });
            Assert.Equal("h", ChatJobFixture.SocketRead(host)["bindID"]);
            ChatJobFixture.SocketSend(host, (short)SocketProtocol.LoadSocket, new Dictionary<object, object> { { "uid", "0" }, { "isHost", 0 } });
            // ServerGameMng.Server_S2C_Move: Player1 moves with its skill 2.
            ChatJobFixture.SocketSend(host, 0x67, new Dictionary<object, object> { { "user", "Player1" }, { "skill", 2 }, { "act", 1 }, { "uid", 0 } });
            for (int i = 0; i < 20 && hero.serverSkillIndex == -1; i++) Run("wait 1");
            Assert.Equal(2, hero.serverSkillIndex);
            // ServerGameMng.Server_S2C_UpdateInfo: the host's state (0x69) sets the client's fighters' hp, places and targets.
            AI enemy = MonoSingleton<LevelManager>.instance.GetAiByName("Enemy1");
            UnityEngine.Vector3 at = enemy.GetPosition();
            ChatJobFixture.SocketSend(host, 0x69, new Dictionary<object, object> { { "Player1", new Dictionary<string, object> { { "hp", 600 }, { "x", at.x }, { "y", at.y }, { "z", at.z - 1.5f }, { "target", "Enemy1" } } } });
            for (int i = 0; i < 20 && hero.status.hp != 600; i++) Run("wait 1");
            Assert.Equal(600, hero.status.hp);
            // ServerGameMng.Server_S2C_UseSkill: Player1 hits Enemy1 with its skill 0, with the attack of its type_hero row (in
            // 12101's records): Enemy1's hp (hpBase 1000) falls.
            ChatJobFixture.SocketSend(host, 0x67, new Dictionary<object, object> { { "user", "Player1" }, { "skill", 0 }, { "act", 2 }, { "uid", 0 } });
            for (int i = 0; i < 20 && enemy.status.hp == 1000; i++) Run("wait 1");
            Assert.InRange(enemy.status.hp, 0, 999);
        }
    }
}
