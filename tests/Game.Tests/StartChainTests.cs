using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using GamePlayer;
using Xunit;

// The start chain through the player's own classes: scene FanChenmi, sign-in through the Vellatro SDK stand-in, server
// select, the agreement, login (1001), the tables, and the lobby showing what the server stand-in holds for the new user.
// The client's login URL is fixed to port 8080, so the server stand-in is started there (the test fails at once if the port is taken).
// The engine stand-in's state is process-wide (objects, Resources cache, current directory), and tests outside the
// PlayerLoop collection touch it too (LibraryTests sends requests): test classes run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A test class's server and its one login: the player in the lobby, with its log; with other, a second account of that server
// first (Other), which sends its requests over HTTP as its client would (ChatJobFixture.As).
public abstract class LobbyFixture : IDisposable
{
    public readonly ServerProcess Server;
    public readonly StringWriter Log = new StringWriter();
    public Player Player;
    public readonly System.Collections.Generic.Dictionary<string, object> Other;

    protected LobbyFixture(string options = "", bool other = false)
    {
        Server = new ServerProcess(options);
        try
        {
            if (other) Other = ChatJobFixture.Register();
            Player = ServerProcess.ToLobby(Log);
        }
        catch
        {
            Dispose();
            throw;
        }
    }

    public void Dispose() { Server.Dispose(); }
}

// The server stand-in on port 8080 (the client's login URL fixes it), with the repository root as the current directory.
public sealed class ServerProcess : IDisposable
{
    readonly Process server;
    public readonly string root;
    readonly string oldDir;

    // The game's objects (and the singletons on them) go with its server: earlier or later tests start from an empty scene.
    static void ClearScene()
    {
        // A destroyed AssetBundleLoadMgr loads FanChenmi again (OnDestroy): with no scene loader it leaves no stray scene behind.
        UnityEngine.Application.sceneLoader = null;
        foreach (UnityEngine.GameObject go in UnityEngine.Object.FindObjectsOfType<UnityEngine.GameObject>())
            if (go && go.transform.parent == null) UnityEngine.Object.DestroyImmediate(go);
    }

    // options: more of the server's command line (e.g. "--init-level 15").
    public ServerProcess(string options = "")
    {
        ClearScene();
        root = AppDomain.CurrentDomain.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "Game.sln"))) root = Path.GetDirectoryName(root.TrimEnd('/', '\\'));
        string bin = Path.Combine(root, "stubs/Server/bin");
        if (!Directory.Exists(bin) || Directory.GetFiles(bin, "Server.exe", SearchOption.AllDirectories).Length == 0)
            Process.Start(new ProcessStartInfo("dotnet", "build \"" + Path.Combine(root, "stubs/Server/Server.csproj") + "\"") { UseShellExecute = false }).WaitForExit();
        string exe = Directory.GetFiles(bin, "Server.exe", SearchOption.AllDirectories)[0];
        // The client's login URL fixes port 8080: if something else holds it, the chain would talk to that instead.
        try { var probe = new TcpListener(IPAddress.Loopback, 8080); probe.Start(); probe.Stop(); }
        catch (SocketException) { throw new InvalidOperationException("port 8080 is in use (another server stand-in?): the client's login URL fixes it, so this test needs it free"); }
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int socketPort = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        string args = "--http 8080 --socket " + socketPort + " --config \"" + Path.Combine(root, "stubs/Server/config") + "\" " + options;
        bool windows = Path.DirectorySeparatorChar == '\\';
        var started = new ManualResetEventSlim();
        server = Process.Start(new ProcessStartInfo(windows ? exe : "mono", windows ? args : "\"" + exe + "\" " + args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
        server.OutputDataReceived += (s, e) => { if (e.Data != null && e.Data.Contains("HTTP on")) started.Set(); };
        server.BeginOutputReadLine();
        server.BeginErrorReadLine();
        for (int i = 0; i < 200 && !started.Wait(100) && !server.HasExited; i++) { }
        if (!started.IsSet)
        {
            Dispose();
            throw new InvalidOperationException("the server stand-in did not start on port 8080 (port taken meanwhile?)");
        }
        oldDir = Directory.GetCurrentDirectory();
        Directory.SetCurrentDirectory(root);
    }

    public void Dispose()
    {
        ClearScene();
        if (oldDir != null) Directory.SetCurrentDirectory(oldDir);
        try { if (!server.HasExited) server.Kill(); } catch (InvalidOperationException) { }
        server.WaitForExit(5000);
    }

    public string Constant(string key)
    {
        foreach (string line in File.ReadAllLines(Path.Combine(root, "stubs/Server/config/type_constant.txt")))
            if (line.StartsWith(key + "\t")) return line.Split('\t')[1];
        return null;
    }

    // A new user typed through the start chain to the lobby, as a player would.
    public static Player ToLobby(StringWriter log)
    {
        var player = new Player(log) { realTime = false };
        player.Start("chain" + Guid.NewGuid().ToString("N").Substring(0, 8));
        Login(player);
        return player;
    }

    // The player's login lines; the test waits a second at a time (up to 80) until the lobby has loaded, where the README types wait 20.
    public static void Login(Player player)
    {
        foreach (string line in new[] { "click sysLoginOn", "wait 3", "click OnClickAgree", "click OnClickLogin" })
            Assert.True(player.Execute(line), line);
        for (int i = 0; i < 80 && !(LobbyLoaded() && player.Show().Contains("pages shown: PageLobby")); i++)
            player.Execute("wait 1");
        player.Execute("wait 2");
    }

    static bool LobbyLoaded()
    {
        MainPageMgr lobby = UnityEngine.Object.FindObjectOfType<MainPageMgr>();
        return lobby != null && lobby.isLoadOver;
    }
}

[Collection("PlayerLoop")]
public class StartChainTests : IDisposable
{
    readonly ServerProcess server = new ServerProcess();

    public void Dispose() { server.Dispose(); }

    [Fact]
    public void NewUserReachesTheLobby()
    {
        var log = new StringWriter();
        var player = new Player(log) { realTime = false };
        player.Start("chain" + Guid.NewGuid().ToString("N").Substring(0, 8));
        Assert.Contains("page UI Root/FirstLoadingUI (LoginContext)", player.Show());
        ServerProcess.Login(player);
        string show = player.Show();
        string name = DataSingleton<UserMgr>.instance.GetValue("nickname");
        Assert.False(string.IsNullOrEmpty(name), show);
        Assert.Contains("scene MainGUI", show);
        Assert.Contains("pages shown: PageLobby", show);
        Assert.Contains("label PageSummonerInformation/Top/Name: " + name, show);
        Assert.Contains("label PageSummonerInformation/Top/Level: LV1", show);
        Assert.Contains("label PageSummonerInformation/Top/Gold: " + server.Constant("init_gold"), show);
        Assert.Contains("label PageSummonerInformation/Top/Diamond: " + server.Constant("init_diam"), show);
        Assert.True(player.Execute("click no/such/path"));
        Assert.Contains("error: no object or context command no/such/path", log.ToString());
    }
}
