/*
 * These tests drive a logged-in lobby client through script lines (Player.Execute), then read its
 * rendered UI text (Player.Show). Other players act directly over HTTP and the game's socket. One
 * fixture serves the whole class: it starts the server process, registers two accounts, binds the
 * first one's socket and only then logs the client into the lobby. Tests then run against that
 * single login and socket. Anything one test leaves behind is seen by the next: pages left open,
 * chat lines, unread socket frames and the shared log text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using GamePlayer;
using Xunit;

// Friends, look-info and chat: a lobby player drives the friends page (7100-7110), another player's information
// (7108) and the chat window (socket 101); two more players live only on the server (raw wire), one bound to the socket.
public sealed class ChatJobFixture : IDisposable
{
    /// <summary>
    /// The server process is started in the field initializer, before the constructor body, and is
    /// stopped in Dispose.
    /// </summary>
    public readonly ServerProcess Server = new ServerProcess();
    public readonly StringWriter Log = new StringWriter();
    public readonly Player Player;
    /// <summary>
    /// User data from Register: uid, nickname and the token that As sends with each request.
    /// </summary>
    public readonly Dictionary<string, object> B, C;
    public readonly TcpClient BSocket;
    /// <summary>
    /// Exceptions counted only across the lobby login, as the difference of the loop's counter
    /// before and after it.
    /// </summary>
    public readonly int LoginExceptions;

    public ChatJobFixture()
    {
        // If any step fails, the socket and server are closed before the exception goes on,
        // because a fixture whose constructor throws is never disposed.
        try
        {
            B = Register();
            C = Register();
            // Command 20000 with isDevelop returns the server list, and the socket port is taken
            // from its first entry.
            var servers = (Dictionary<string, object>)Raw("http://127.0.0.1:8080/va_cent/request", new Dictionary<string, object> { { "cmd", "20000" }, { "isDevelop", 1 } })["data"];
            int socketPort = int.Parse(((Dictionary<string, object>)((List<object>)servers["serverList"])[0])["socketPort"].ToString());
            BSocket = new TcpClient("127.0.0.1", socketPort);
            // Binds B's uid to this connection; the reply echoes the bindID, which shows the bind
            // was taken.
            SocketSend(BSocket, (short)SocketProtocol.BindSocket, new Dictionary<object, object> { { "uid", B["uid"] }, { "bindID", "b" } });
            Assert.Equal("b", SocketRead(BSocket)["bindID"]);
            int exceptions = UnityEngine.PlayerLoop.exceptionCount;
            Player = ServerProcess.ToLobby(Log);
            LoginExceptions = UnityEngine.PlayerLoop.exceptionCount - exceptions;
        }
        catch
        {
            Dispose();
            throw;
        }
    }

    /// <summary>
    /// BSocket can still be null here when setup failed before the connection was made.
    /// </summary>
    public void Dispose() { if (BSocket != null) BSocket.Close(); Server.Dispose(); }

    // A tourist account (997) logged in to server 1 (1001): the user data, with its token.
    public static Dictionary<string, object> Register()
    {
        // The tourist registration reply from the central service is serialized whole into
        // loginData for command 1001. The token sits beside data in the reply, so it is copied
        // into the returned dictionary.
        var reg = Raw("http://127.0.0.1:8080/va_cent/request", new Dictionary<string, object> { { "cmd", "997" }, { "type", "1" } });
        var user = Raw("http://127.0.0.1:8080/va", new Dictionary<string, object> { { "cmd", "1001" }, { "loginData", MiniJSON.Json.Serialize(reg["data"]) }, { "serverId", "1" } });
        var data = (Dictionary<string, object>)user["data"];
        data["token"] = user["token"];
        return data;
    }

    public static Dictionary<string, object> Raw(string url, Dictionary<string, object> body)
    {
        // A request is JSON, encrypted; a reply is decrypted, then gunzipped, then parsed, and the
        // cast yields null when the reply is not a JSON object.
        byte[] reply = new WebClient().UploadData(url, Tools.EncryptToBytes(MiniJSON.Json.Serialize(body), "CHANGEME"));
        return MiniJSON.Json.Deserialize(FileCompression.GZIPDecompressBytesToString(Tools.DecryptBytesToBytes(reply, "CHANGEME"))) as Dictionary<string, object>;
    }

    // A request as player u sends it to the game server, with its fields (name, value, ...).
    public static Dictionary<string, object> As(Dictionary<string, object> u, string cmd, params object[] kv)
    {
        var body = new Dictionary<string, object> { { "cmd", cmd }, { "uid", u["uid"] }, { "token", u["token"] } };
        // Pairs are taken two at a time, and a trailing unpaired element is dropped: ("a", 1, "b")
        // sets only a = 1.
        for (int i = 0; i + 1 < kv.Length; i += 2) body[(string)kv[i]] = kv[i + 1];
        return Raw("http://127.0.0.1:8080/va", body);
    }

    public static void SocketSend(TcpClient c, short cmd, Dictionary<object, object> body)
    {
        // A frame is a 4-byte length, then the payload (a short command followed by the serialized
        // body), then a closing byte 10. The length counts that byte: a 20-byte payload gives a
        // length field of 21 and a 25-byte frame.
        ByteBuffer payload = ByteBuffer.Allocate(100);
        payload.WriteShort(cmd);
        ByteUtil.Serialize(body, payload);
        byte[] p = payload.ToArray();
        ByteBuffer frame = ByteBuffer.Allocate(p.Length + 5);
        frame.WriteInt(p.Length + 1);
        frame.WriteBytes(p);
        frame.WriteByte(10);
        byte[] bytes = frame.ToArray();
        c.GetStream().Write(bytes, 0, bytes.Length);
    }

    public static Dictionary<object, object> SocketRead(TcpClient c)
    {
        // With a 5 s receive timeout, a reply that never comes fails the read instead of hanging
        // the test.
        c.ReceiveTimeout = 5000;
        var head = new byte[4];
        ReadFully(c.GetStream(), head);
        // The head is a big-endian length: bytes 00 00 01 02 give a body of 258 bytes, and the
        // whole body is unserialized.
        var body = new byte[(head[0] << 24) | (head[1] << 16) | (head[2] << 8) | head[3]];
        ReadFully(c.GetStream(), body);
        ByteBuffer buf = ByteBuffer.Allocate(body.Length);
        buf.WriteBytes(body);
        return ByteUtil.Unserialize(buf) as Dictionary<object, object>;
    }

    static void ReadFully(Stream s, byte[] buf)
    {
        // Read may return fewer bytes than asked, so the loop keeps going until the buffer is
        // full; a return of 0 means the peer closed the connection.
        for (int got = 0, n; got < buf.Length; got += n)
            if ((n = s.Read(buf, got, buf.Length - got)) <= 0) throw new EndOfStreamException();
    }
}

[Collection("PlayerLoop")]
public class ChatJobTests : IClassFixture<ChatJobFixture>
{
    readonly ChatJobFixture f;

    public ChatJobTests(ChatJobFixture f) { this.f = f; }

    void Do(params string[] lines)
    {
        // Each line must succeed, and the failing line is the assertion message. The log is shared
        // by the whole fixture, so an error logged by an earlier test also fails here.
        foreach (string line in lines) Assert.True(f.Player.Execute(line), line);
        Assert.DoesNotContain("error:", f.Log.ToString());
    }

    // The friends page from the lobby's button, on one of its tabs (a touch on that tab button).
    void FriendsTab(int tab)
    {
        // tab is 1-based: FriendsTab(4) touches tabButtons[3].
        Do("click PageLobby/Bottom/Friend", "wait 1");
        PageFriends page = (PageFriends)MonoSingleton<MainPageMgr>.instance.pageFriends;
        Assert.True(UICamera.Click(page.tabButtons[tab - 1].tabButton.gameObject));
        Do("wait 1");
    }

    [Fact]
    public void FriendsPageAsksForRecommendationsAndAddsAFriend()
    {
        FriendsTab(4);
        // B, registered before login, is expected as the first recommendation row.
        Do("click pageFriendsCtx.OnClickRefreshRecommend", "wait 2");
        Assert.Contains("label PageFriends/Recommend/Scroll/Grid/000/Name: " + f.B["nickname"], f.Player.Show());

        // An empty name, then the player's own: the server refuses (infocode), the tip shows its type_localization text.
        Do("click PageFriends/AddPanel/Confirm", "wait 0.5");
        Assert.Contains("label CommonPageMgr Temp/TextTip/Label: 账号不存在", f.Player.Show());
        Do("wait 2", "type PageFriends/AddPanel/Input " + DataSingleton<UserMgr>.instance.GetValue("nickname"), "click PageFriends/AddPanel/Confirm", "wait 0.5");
        Assert.Contains("label CommonPageMgr Temp/TextTip/Label: 不能添加自己为好友", f.Player.Show());

        Do("wait 2", "type PageFriends/AddPanel/Input " + f.C["nickname"], "click PageFriends/AddPanel/Confirm", "wait 2");
        // C's own request list (7101) must now hold the lobby player's uid, which shows the
        // request reached the server.
        var requests = (List<object>)((Dictionary<string, object>)ChatJobFixture.As(f.C, "7101")["data"])["friendRequestList"];
        Assert.Contains(requests, o => ((Dictionary<string, object>)o)["uid"].ToString() == DataSingleton<UserMgr>.instance.GetValue("uid"));
    }

    [Fact]
    public void LookInfoShowsAnotherPlayer()
    {
        FriendsTab(4);
        Do("click PageFriends/Recommend/Scroll/Grid/000/LookInfo", "wait 2");
        string show = f.Player.Show();
        Assert.Contains("label PageLookInfo/Name: " + f.B["nickname"], show);
        Assert.Contains("label PageLookInfo/Level: LV1", show);
    }

    [Fact]
    public void OtherPlayersWalkInTheLobby()
    {
        // B and C were on the server before this login: the lobby shows them with their heroes' skin models (type_heroSkin).
        Assert.Equal(0, f.LoginExceptions);
        var models = new List<string>();
        // Entries without lobbyAiData are skipped, and each model is recorded as "nickname model".
        foreach (LobbyAIControl ai in UnityEngine.Object.FindObjectsOfType<LobbyAIControl>())
            if (ai.lobbyAiData != null) models.Add(ai.lobbyAiData.nickname + " " + ai.lobbyAiData.model);
        Assert.Contains(f.B["nickname"] + " hero01A1", models);
        Assert.Contains(f.C["nickname"] + " hero01A1", models);
    }

    [Fact]
    public void WorldChannelIsClosedUnderLevel15()
    {
        Do("click pageLobbyCtx.OnClickChat", "wait 1");
        PageChat chat = UnityEngine.GameObject.Find("PageLobby/Chat").GetComponent<PageChat>();
        // Touches the second tab button of the chat page.
        Assert.True(UICamera.Click(chat.tabButtons[1].tabButton.gameObject));
        Do("wait 1");
        // A level-1 player: the channel's label says why (type_localization need_level_15); input and send are gone.
        Assert.Contains("label PageLobby/Chat/Window/DontTalk: 15级后才能在世界频道发言", f.Player.Show());
        // IsTouchable false: the input field and send button cannot be reached.
        Assert.False(UICamera.IsTouchable(UnityEngine.GameObject.Find("PageLobby/Chat/Window/Input")));
        Assert.False(UICamera.IsTouchable(UnityEngine.GameObject.Find("PageLobby/Chat/Window/Send")));

        // B's world line (echoed back to B) is listed; on the private tab its row is left hidden (IsShow false), not listed.
        ChatJobFixture.SocketSend(f.BSocket, 101, new Dictionary<object, object> { { "talker", f.B["uid"] }, { "channel", "1" }, { "sayTime", "0" },
            { "recharge", "0" }, { "exp", "0" }, { "msg", "hi world" }, { "textType", "1" }, { "voiceTime", 0 } });
        // The server echoes the line back to B, and reading it here keeps B's stream in step, so a
        // later SocketRead gets its own message and not this one.
        Assert.Equal("hi world", ChatJobFixture.SocketRead(f.BSocket)["msg"]);
        const string Row = "label PageLobby/Chat/Window/Scroll/Table/000/Text/000: hi world";
        Do("wait 1");
        Assert.Contains(Row, f.Player.Show());
        // The fourth tab button, which PrivateChatReachesTheOtherPlayerAndShowsInTheChatList also
        // uses for its talker list.
        Assert.True(UICamera.Click(chat.tabButtons[3].tabButton.gameObject));
        Do("wait 1");
        Assert.DoesNotContain(Row, f.Player.Show());
    }

    [Fact]
    public void PrivateChatReachesTheOtherPlayerAndShowsInTheChatList()
    {
        FriendsTab(4);
        Do("click PageFriends/Recommend/Scroll/Grid/000/LookInfo", "wait 2", "click PageLookInfo/PrivateChat", "wait 1",
            "type PageLobby/Chat/Window/Input hello there", "click PageLobby/Chat/Window/Send", "wait 2");
        // The private line arrives on B's socket with channel "4" and the sender's nickname as
        // talkerName.
        Dictionary<object, object> got = ChatJobFixture.SocketRead(f.BSocket);
        Assert.Equal("hello there", got["msg"]);
        Assert.Equal("4", got["channel"]);
        string name = DataSingleton<UserMgr>.instance.GetValue("nickname");
        Assert.Equal(name, got["talkerName"]);
        Do("wait 1");
        string show = f.Player.Show();
        Assert.Contains("label PageLobby/Chat/Window/Scroll/Table/000/Name: " + name, show);
        Assert.Contains("list PageLobby/Chat/Window/Scroll/Table (pageLobbyCtx.chatCtx.ChatItems): 1 items", show);
        Assert.Contains("hello there", show);

        // B answers; the private tab touched anew lists B among the talkers, B's row opens that talk and the player answers.
        string uid = DataSingleton<UserMgr>.instance.GetValue("uid");
        // B's answer is addressed to the lobby player by uid as target.
        ChatJobFixture.SocketSend(f.BSocket, 101, new Dictionary<object, object> { { "talker", f.B["uid"] }, { "channel", "4" }, { "target", uid },
            { "sayTime", "0" }, { "recharge", "0" }, { "exp", "0" }, { "msg", "hi back" }, { "textType", "1" }, { "voiceTime", 0 } });
        // B's copy of the answer is consumed, as with every line B sends.
        Assert.Equal("hi back", ChatJobFixture.SocketRead(f.BSocket)["msg"]);
        PageChat chat = UnityEngine.GameObject.Find("PageLobby/Chat").GetComponent<PageChat>();
        Do("wait 1");
        Assert.True(UICamera.Click(chat.tabButtons[3].tabButton.gameObject));
        Do("wait 1");
        Assert.Contains("label PageLobby/Chat/Window/Before/Grid/000/Name: " + f.B["nickname"], f.Player.Show());
        Do("click PageLobby/Chat/Window/Before/Grid/000", "wait 1");
        // Row 001 follows the player's own line at 000.
        Assert.Contains("label PageLobby/Chat/Window/Scroll/Table/001/Text/000: hi back", f.Player.Show());
        Do("type PageLobby/Chat/Window/Input and you", "click PageLobby/Chat/Window/Send", "wait 2");
        got = ChatJobFixture.SocketRead(f.BSocket);
        Assert.Equal("and you", got["msg"]);
        // Both sides are compared as strings, because the uid from JSON and the uid from the
        // socket reply need not be the same type.
        Assert.Equal(f.B["uid"].ToString(), got["target"].ToString());
    }

    [Fact]
    public void ABattlefieldLineWithAnUnderscoreIsListedInTheLobbyOverview()
    {
        // A line with "_" is first looked up in type_localization (no entry: the line itself), then listed like any other. (Channel 5, not
        // the world's: WorldChannelIsClosedUnderLevel15 expects its line first there.)
        Do("wait 1");
        ChatJobFixture.SocketSend(f.BSocket, 101, new Dictionary<object, object> { { "talker", f.B["uid"] }, { "channel", "5" }, { "sayTime", "0" },
            { "recharge", "0" }, { "exp", "0" }, { "msg", "hi_there" }, { "textType", "1" }, { "voiceTime", 0 } });
        Assert.Equal("hi_there", ChatJobFixture.SocketRead(f.BSocket)["msg"]);
        // Matches any row index and any speaker prefix that ends in "]:[-]" just before the text.
        const string Line = @"label PageLobby/Chat/Left/Scroll/Table/\d+/Text/000: .*\]:\[-\]hi_there\n";
        string show = "";
        // Polls for up to ten seconds, one second per try; show keeps the last text read, which
        // the next assert checks.
        for (int i = 0; i < 10 && !System.Text.RegularExpressions.Regex.IsMatch(show = f.Player.Show(), Line); i++) Do("wait 1");
        Assert.Matches(Line, show);
    }
}
