using System;
using System.IO;
using GamePlayer;
using UnityEngine;
using Xunit;

// Started with --update, the player downloads a changed bundle from the server stand-in's /update/, GZip-decompresses it
// into persistentDataPath and loads it; the next start loads the stored file without downloading it again.
[Collection("PlayerLoop")]
public class UpdateJobTests : IDisposable
{
    readonly string updates = Path.Combine(Path.GetTempPath(), "update" + Guid.NewGuid().ToString("N"));

    public UpdateJobTests() { Directory.CreateDirectory(updates); }

    public void Dispose() { Directory.Delete(updates, true); }

    static Player Boot()
    {
        var player = new Player(new StringWriter()) { realTime = false };
        Player.BundleUpdate = true;
        try { player.Start("upd" + Guid.NewGuid().ToString("N").Substring(0, 8)); }
        finally { Player.BundleUpdate = false; }
        for (int i = 0; i < 100 && !MonoSingleton<AssetBundleLoadMgr>.instance.init; i++) player.Execute("wait 0.5");
        Assert.True(MonoSingleton<AssetBundleLoadMgr>.instance.init);
        return player;
    }

    [Fact]
    public void ChangedBundleIsDownloadedOnceAndLoaded()
    {
        string stored = Path.Combine(Application.persistentDataPath, "MainGUI.assetbundle");
        string options = "--update \"" + updates + "\"";
        using (var server = new ServerProcess(options))
        {
            // The server's lobby bundle, changed: its MD5 differs from any stored one.
            string bundle = File.ReadAllText(Path.Combine(server.root, "stubs/Server/update/MainGUI")) + "# changed " + Guid.NewGuid() + "\n";
            File.WriteAllText(Path.Combine(updates, "MainGUI"), bundle);
            Player player = Boot();
            Assert.Equal(bundle, File.ReadAllText(stored));
            AssetBundle loaded = MonoSingleton<GlobalStaticData>.instance.assetBundles["MainGUI"];
            Assert.True(loaded.Contains("MainGUI"));
            // LoadLevelManager loads the lobby scene's bundle before the scene and unloads it once the scene is in.
            ServerProcess.Login(player);
            Assert.Contains("pages shown: PageLobby", player.Show());
            Assert.False(loaded.Contains("MainGUI"));
        }
        DateTime written = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        File.SetLastWriteTimeUtc(stored, written);
        using (new ServerProcess(options))
        {
            Boot();
            Assert.Equal(written, File.GetLastWriteTimeUtc(stored));
            Assert.True(MonoSingleton<GlobalStaticData>.instance.assetBundles["MainGUI"].Contains("MainGUI"));
        }
    }
}
