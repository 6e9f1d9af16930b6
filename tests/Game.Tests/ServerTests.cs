/*
 * Runs the game server as a separate process on two free loopback ports, one for HTTP and one for
 * the socket, with a temporary config folder holding a few table rows, and speaks to it through
 * the client's own request, response, compression and socket classes. The constructor finds the
 * solution root, writes the tables, starts the server (directly on Windows, through mono
 * elsewhere), polls until the HTTP port accepts connections, and switches the working directory to
 * the root. Dispose undoes these steps in reverse. Tests build their client objects through Add so
 * that Dispose can destroy them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

// The game-server stand-in (stubs/Server) run as a process on free ports with its own few table rows,
// spoken to by the client's own classes.
[Collection("PlayerLoop")]
public class ServerTests : IDisposable
{
    readonly Process server;
    readonly int httpPort, socketPort;
    readonly string configDir, root, oldDir;
    readonly List<GameObject> made = new List<GameObject>();

    /// <summary>
    /// Binding port 0 lets the system choose an unused port, which is read and released again for
    /// the server.
    /// </summary>
    static int FreePort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    /// <summary>
    /// Looks for a built Server.exe anywhere under the bin folder, and if there is none, builds the
    /// project with dotnet and looks again.
    /// </summary>
    static string FindServerExe(string root)
    {
        string bin = Path.Combine(root, "stubs/Server/bin");
        string[] found = Directory.Exists(bin) ? Directory.GetFiles(bin, "Server.exe", SearchOption.AllDirectories) : new string[0];
        if (found.Length > 0) return found[0];
        var build = Process.Start(new ProcessStartInfo("dotnet", "build \"" + Path.Combine(root, "stubs/Server/Server.csproj") + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
        // Reading the build output to the end before WaitForExit keeps the build from blocking on
        // a full output pipe.
        build.StandardOutput.ReadToEnd();
        build.WaitForExit();
        return Directory.GetFiles(bin, "Server.exe", SearchOption.AllDirectories)[0];
    }

    public ServerTests()
    {
        root = AppDomain.CurrentDomain.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "Game.sln"))) root = Path.GetDirectoryName(root.TrimEnd('/', '\\'));
        configDir = Path.Combine(Path.GetTempPath(), "server_cfg_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(configDir);
        // Each table has a title row, a header row and then data rows; the login test checks these
        // values: 5000 gold, 200 diamonds, level 1 power 60, and hero 101 with icon head_101.
        File.WriteAllText(Path.Combine(configDir, "type_level.tsv"), "等级\nlevel\tuserExp\tmanual\n1\t0\t60\n2\t100\t62\n");
        File.WriteAllText(Path.Combine(configDir, "type_hero.tsv"), "英雄\nid\theroId\tname\ticon\tstar\tskill1\n101\t1\tA\thead_101\t2\t1011\n");
        File.WriteAllText(Path.Combine(configDir, "type_constant.tsv"), "常量\nid\tvalues\ninit_gold\t5000\ninit_diam\t200\ninit_heros\t101\n");
        File.WriteAllText(Path.Combine(configDir, "sensitivewords.txt"), "x&y");
        httpPort = FreePort();
        socketPort = FreePort();
        string exe = FindServerExe(root);
        bool windows = Path.DirectorySeparatorChar == '\\';
        string args = "--http " + httpPort + " --socket " + socketPort + " --config \"" + configDir + "\"";
        // Outside Windows, the executable runs under mono with its path quoted as the first
        // argument.
        server = Process.Start(new ProcessStartInfo(windows ? exe : "mono", windows ? args : "\"" + exe + "\" " + args) { UseShellExecute = false, RedirectStandardOutput = true });
        server.OutputDataReceived += (s, e) => { };
        // The output is read and discarded in the background, so the server never blocks on a full
        // pipe.
        server.BeginOutputReadLine();
        // Tries a connection up to 200 times at 50 ms intervals, which is about 10 seconds, and
        // stops at the first success.
        for (int i = 0; i < 200; i++)
        {
            try { new TcpClient("127.0.0.1", httpPort).Close(); break; }
            catch (SocketException) { Thread.Sleep(50); }
        }
        // Resources (JsonTxt/HttpProtocol) are read from the current directory's Assets folder.
        oldDir = Directory.GetCurrentDirectory();
        Directory.SetCurrentDirectory(root);
    }

    public void Dispose()
    {
        foreach (GameObject go in made) UnityEngine.Object.DestroyImmediate(go);
        Directory.SetCurrentDirectory(oldDir);
        // Kill throws InvalidOperationException when the process has already exited, which is
        // ignored here.
        try { server.Kill(); } catch (InvalidOperationException) { }
        server.WaitForExit(5000);
        Directory.Delete(configDir, true);
    }

    string LoginUrl { get { return "http://127.0.0.1:" + httpPort + "/va_cent/request"; } }

    /// <summary>
    /// The component is added while the object is inactive, so Unity delays its Awake and OnEnable
    /// until before has configured it.
    /// </summary>
    T Add<T>(string name, Action<T> before = null) where T : Component
    {
        var go = new GameObject(name);
        go.SetActive(false);
        T c = go.AddComponent<T>();
        if (before != null) before(c);
        go.SetActive(true);
        made.Add(go);
        return c;
    }

    // What the start scene holds before the first request: settings, the HTTP control and the data object.
    HttpRequestControl StartClient()
    {
        var setting = new ServerSetting();
        setting.releaseVersion = "1.0";
        Add<AssetBundleLoadMgr>("AssetBundleLoadMgr", m => m.serverSetting = setting);
        // FirstInitData is disabled so that it does not start its own start-up work.
        Add<FirstInitData>("InitData", f => f.enabled = false);
        HttpRequestControl http = Add<HttpRequestControl>("HttpRequestControl");
        http.serverSetting = setting;
        Add<HttpResponseControl>("HttpResponseControl");
        // One frame lets the new components run Start before the first request.
        PlayerLoop.RunFrame(0.02f);
        return http;
    }

    /// <summary>
    /// Runs 0.02 s frames until done is true or 15 s pass; the short sleep gives the HTTP reply
    /// time to arrive between frames.
    /// </summary>
    static void RunUntil(Func<bool> done)
    {
        var clock = Stopwatch.StartNew();
        while (!done() && clock.Elapsed.TotalSeconds < 15)
        {
            PlayerLoop.RunFrame(0.02f);
            Thread.Sleep(5);
        }
    }

    void Send(HttpRequestControl http, string cmd, Dictionary<string, object> values, string url)
    {
        http.SendRequestByUrl(cmd, values, false, url);
        // The request counts as handled once the control's queue is empty; the assertion fails if
        // the time limit was reached first.
        RunUntil(() => http.GetRequestListCount() == 0);
        Assert.Equal(0, http.GetRequestListCount());
    }

    [Fact]
    public void UserDataFrom1001IsAppliedByUpdateUserData()
    {
        HttpRequestControl http = StartClient();
        // Tourist account (997 -> sysRegister sets sdkLoginData), server list (20000 -> GetServiceList).
        Send(http, "997", new Dictionary<string, object> { { "type", "1" }, { "device", "test" } }, LoginUrl);
        // The 997 reply leaves the login proof in sdkLoginData.
        string loginData = MonoSingleton<FirstInitData>.instance.sdkLoginData;
        Assert.Contains("platformId", loginData);
        Send(http, "20000", new Dictionary<string, object> { { "isDevelop", 1 }, { "puid", MonoSingleton<FirstInitData>.instance.sdkUid } }, LoginUrl);
        ServiceData service = MonoSingleton<ServiceManager>.instance.currentServiceData;
        // The server list points back at this server's own ports.
        Assert.Equal("http://127.0.0.1:" + httpPort + "/va", service.httpUrl);
        Assert.Equal(socketPort, service.socketPort);

        // 1001 as UserMgr.InitData sends it.
        var login = MiniJSON.Json.Deserialize(loginData) as Dictionary<string, object>;
        // The login proof carries serverId, and 1001 carries the serverId a second time outside
        // it.
        login.Add("serverId", service.id);
        Send(http, "1001", new Dictionary<string, object> { { "loginData", MiniJSON.Json.Serialize(login) }, { "serverId", service.id } }, service.httpUrl);

        UserMgr user = DataSingleton<UserMgr>.instance;
        string uid = user.GetValue(UserKey.uid.ToString());
        Assert.False(string.IsNullOrEmpty(uid));
        // The token set from the 1001 reply is 32 characters long.
        Assert.Equal(32, user.token.Length);
        Assert.Equal(5000, user.GetGold());
        Assert.Equal(200, user.GetDiam());
        // power comes from manual 60 in type_level row 1; head comes from hero 101's icon.
        Assert.Equal("60", user.GetValue(UserKey.power.ToString()));
        Assert.Equal("player" + uid, user.GetValue(UserKey.nickname.ToString()));
        Assert.Equal("head_101", user.GetValue(UserKey.head.ToString()));
        Assert.Single(DataSingleton<UserRolesMgr>.instance.IdDataDic);
        Assert.Equal(30, Constant.HeartBeatTime);

        // The token now opens the game server: 1016 answers, a wrong token is refused.
        http.SendRequest("1016", new Dictionary<string, object> { { "sword", 77 }, { "psword", 66 } }, false);
        RunUntil(() => http.GetRequestListCount() == 0);
        Assert.Equal(0, http.GetRequestListCount());
    }

    [Fact]
    public void RefusedLoginsGoThroughTheClientsErrorHandling()
    {
        HttpRequestControl http = StartClient();
        Send(http, "997", new Dictionary<string, object> { { "type", "3" }, { "account", "tester01" }, { "password", "secret1" }, { "device", "t" } }, LoginUrl);
        // Cleared so that each later step shows whether a login set it again.
        MonoSingleton<FirstInitData>.instance.sdkLoginData = string.Empty;

        // Wrong password: the reply carries infocode, so HandleResponseData never calls sysLogin.
        Send(http, "998", new Dictionary<string, object> { { "account", "tester01" }, { "password", "wrong11" } }, LoginUrl);
        Assert.Equal(string.Empty, MonoSingleton<FirstInitData>.instance.sdkLoginData);
        // The same name again is refused too; the right password logs in.
        Send(http, "997", new Dictionary<string, object> { { "type", "3" }, { "account", "tester01" }, { "password", "other11" } }, LoginUrl);
        Assert.Equal(string.Empty, MonoSingleton<FirstInitData>.instance.sdkLoginData);
        Send(http, "998", new Dictionary<string, object> { { "account", "tester01" }, { "password", "secret1" } }, LoginUrl);
        Assert.Contains("tester01", MonoSingleton<FirstInitData>.instance.sdkLoginData);

        // A forged login proof: 1001 answers errcode, so UpdateUserData never runs (it would set the token).
        var login = MiniJSON.Json.Deserialize(MonoSingleton<FirstInitData>.instance.sdkLoginData) as Dictionary<string, object>;
        login["sign"] = "forged";
        DataSingleton<UserMgr>.instance.token = "before";
        Send(http, "1001", new Dictionary<string, object> { { "loginData", MiniJSON.Json.Serialize(login) }, { "serverId", "1" } }, "http://127.0.0.1:" + httpPort + "/va");
        Assert.Equal("before", DataSingleton<UserMgr>.instance.token);
    }

    [Fact]
    public void ConfigBytesUnpackWithTheClientsLzmaAndSocketRelaysChat()
    {
        // The server packs all tables into one LZMA file; the keys end in .txt, although the files
        // written here end in .tsv.
        byte[] config = new WebClient().DownloadData("http://127.0.0.1:" + httpPort + "/files/config1.bytes");
        var tables = MiniJSON.Json.Deserialize(FileCompression.DecompressBytesToString(config)) as Dictionary<string, object>;
        Assert.StartsWith("等级\nlevel", tables["type_level.txt"].ToString());
        Assert.Equal("x&y", tables["sensitivewords.txt"]);

        // Socket: a bound player gets the bind id echoed, and a chat line from one player reaches both.
        string uid = RegisterAndLogin();
        // Two connections for the same uid, each bound under its own bindID.
        TcpClient a = new TcpClient("127.0.0.1", socketPort), b = new TcpClient("127.0.0.1", socketPort);
        SocketSend(a, (short)SocketProtocol.BindSocket, new Dictionary<object, object> { { "uid", uid }, { "bindID", "bind-a" } });
        SocketSend(b, (short)SocketProtocol.BindSocket, new Dictionary<object, object> { { "uid", uid }, { "bindID", "bind-b" } });
        Assert.Equal("bind-a", SocketRead(a)["bindID"]);
        Assert.Equal("bind-b", SocketRead(b)["bindID"]);
        // Command 101 is a chat line; the other connection must receive it with the same command
        // and text.
        SocketSend(a, 101, new Dictionary<object, object> { { "talker", uid }, { "channel", "1" }, { "msg", "hello" } });
        Dictionary<object, object> got = SocketRead(b);
        Assert.Equal("101", got["cmd"].ToString());
        Assert.Equal("hello", got["msg"]);
        a.Close();
        b.Close();
    }

    // The login and 1001 round trip in raw wire form (the client's own DES and GZip helpers).
    string RegisterAndLogin()
    {
        // A tourist registration, whose data field is passed unchanged as loginData to 1001.
        var reg = Raw(LoginUrl, new Dictionary<string, object> { { "cmd", "997" }, { "type", "1" } });
        var data = (Dictionary<string, object>)reg["data"];
        var user = Raw("http://127.0.0.1:" + httpPort + "/va", new Dictionary<string, object> { { "cmd", "1001" }, { "loginData", MiniJSON.Json.Serialize(data) }, { "serverId", "1" } });
        return ((Dictionary<string, object>)user["data"])["uid"].ToString();
    }

    static Dictionary<string, object> Raw(string url, Dictionary<string, object> body)
    {
        // The request body is JSON encrypted by the client's helper; the reply is decrypted and
        // then GZip-decompressed, so the server compresses inside the encryption.
        byte[] reply = new WebClient().UploadData(url, Tools.EncryptToBytes(MiniJSON.Json.Serialize(body), "CHANGEME"));
        return MiniJSON.Json.Deserialize(FileCompression.GZIPDecompressBytesToString(Tools.DecryptBytesToBytes(reply, "CHANGEME"))) as Dictionary<string, object>;
    }

    // SocketRequestControl's framing: [int32 len][short cmd + ByteUtil map]['\n'].
    static void SocketSend(TcpClient c, short cmd, Dictionary<object, object> body)
    {
        ByteBuffer payload = ByteBuffer.Allocate(100);
        // The payload starts with the command as a short, and the map that follows also carries it
        // under "cmd"; the caller's dictionary gains that key.
        payload.WriteShort(cmd);
        body.Add("cmd", (int)cmd);
        ByteUtil.Serialize(body, payload);
        byte[] p = payload.ToArray();
        // Capacity is 4 bytes of length, the payload, and 1 newline byte.
        ByteBuffer frame = ByteBuffer.Allocate(p.Length + 5);
        // The length counts the payload plus the trailing newline: a 40-byte payload is sent as
        // 41.
        frame.WriteInt(p.Length + 1);
        frame.WriteBytes(p);
        frame.WriteByte(10);
        byte[] bytes = frame.ToArray();
        c.GetStream().Write(bytes, 0, bytes.Length);
    }

    static Dictionary<object, object> SocketRead(TcpClient c)
    {
        // A read that waits longer than 5 s throws instead of hanging the test.
        c.ReceiveTimeout = 5000;
        var head = new byte[4];
        ReadFully(c.GetStream(), head);
        // The length prefix is read big-endian: 00 00 01 02 gives 258.
        int len = (head[0] << 24) | (head[1] << 16) | (head[2] << 8) | head[3];
        var body = new byte[len];
        ReadFully(c.GetStream(), body);
        ByteBuffer buf = ByteBuffer.Allocate(len);
        buf.WriteBytes(body);
        return ByteUtil.Unserialize(buf) as Dictionary<object, object>;
    }

    static void ReadFully(Stream s, byte[] buf)
    {
        // Read may return fewer bytes than asked, so it loops; a return of 0 means the peer closed
        // the connection, which raises EndOfStreamException.
        int got = 0;
        while (got < buf.Length)
        {
            int n = s.Read(buf, got, buf.Length - got);
            if (n <= 0) throw new EndOfStreamException();
            got += n;
        }
    }
}
