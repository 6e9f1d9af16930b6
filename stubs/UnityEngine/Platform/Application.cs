// Stand-in for Unity's Application: paths, platform facts and level loading through a loader the player registers.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { WindowsEditor = 7, WindowsPlayer = 2, Android = 11, LinuxPlayer = 13 }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>The player's scene loader: (scene name, additive). It creates the scene's root objects.</summary>
        public static Action<string, bool> sceneLoader;
        /// <summary>Called by Quit; without it Quit only logs.</summary>
        public static Action quitHandler;

        static string persistent;

        public static string dataPath { get { return Path.Combine(Directory.GetCurrentDirectory(), "Assets"); } }
        public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }

        public static string persistentDataPath
        {
            get
            {
                if (persistent == null)
                {
                    string p = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                    if (string.IsNullOrEmpty(p))
                    {
                        string home = Environment.GetEnvironmentVariable("HOME");
                        if (string.IsNullOrEmpty(home)) home = Path.GetTempPath();
                        p = Path.Combine(home, ".local/share/unity3d/Game");
                    }
                    Directory.CreateDirectory(p);
                    persistent = Path.GetFullPath(p);
                }
                return persistent;
            }
        }

        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate { get; set; } = -1;

        public static string loadedLevelName { get; private set; } = string.Empty;

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            if (quitHandler != null) quitHandler();
        }

        public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }

        public static void LoadLevel(string name) { Load(name, false); }
        public static void LoadLevelAdditive(string name) { Load(name, true); }
        public static AsyncOperation LoadLevelAsync(string name) { return LoadLater(name, false); }
        public static AsyncOperation LoadLevelAdditiveAsync(string name) { return LoadLater(name, true); }

        // Like Unity: the old scene goes at the end of the current frame and the new one comes at the start of the
        // next; outside a frame both happen at once. done (if any) is set once the loader has run.
        static void Load(string name, bool additive, AsyncOperation done = null)
        {
            Debug.Log((additive ? "LoadLevelAdditive " : "LoadLevel ") + name);
            if (!additive) PlayerLoop.DestroySceneObjects();
            Action run = () =>
            {
                if (!additive) loadedLevelName = name;
                if (sceneLoader != null) sceneLoader(name, additive);
                if (done != null) done.m_Done = true;
            };
            if (PlayerLoop.inFrame) PlayerLoop.NextFrame(run); else run();
        }

        static AsyncOperation LoadLater(string name, bool additive)
        {
            AsyncOperation op = new AsyncOperation();
            PlayerLoop.NextFrame(() => Load(name, additive, op));
            return op;
        }
    }
}
