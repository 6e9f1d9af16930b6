// The start: does Unity's part and no more — creates scene FanChenmi, loads each scene the code asks for from a table of its root
// objects, runs frames, and reads a player's commands (click, type, wait, show, quit) one per line.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using EZData;
using UnityEngine;

namespace GamePlayer
{
    public class Player
    {
        public const float FrameSeconds = 1f / 30f;

        readonly TextWriter output;
        readonly Stopwatch clock = Stopwatch.StartNew();
        double frameDue;
        public bool quit;
        /// <summary>Frames keep pace with the wall clock (30 a second); false runs them back to back.</summary>
        public bool realTime = true;

        public Player(TextWriter output) { this.output = output; }

        /// <summary>The root objects of each scene the code loads (Unity scenes hold them; here they are built in code).</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>
        {
            { "FanChenmi", FanChenmi },
            { "Empty", () => { } },
            { "MainGUI", MainGUI },
        };

        /// <summary>Boots as Unity does: registers the loader, loads scene FanChenmi and runs a second of frames.</summary>
        public void Start(string account)
        {
            Vellatro.VellatroSdk.Install(account);
            Application.sceneLoader = LoadScene;
            Application.quitHandler = () => quit = true;
            Application.LoadLevel("FanChenmi");
            Frames(1f);
        }

        static void LoadScene(string name, bool additive)
        {
            Action build;
            if (Scenes.TryGetValue(name, out build)) build();
            else UnityEngine.Debug.LogError("Scene " + name + ": the player knows no root objects for it; it loads empty");
        }

        // FanChenmi: the boot scene (jobs.md 1.1).
        static void FanChenmi()
        {
            GameObject mgr = Root("AssetBundleLoadMgr");
            mgr.AddComponent<AssetBundleLoadMgr>();
            AssetBundleUncompress uncompress = mgr.AddComponent<AssetBundleUncompress>();
            uncompress.uncompress = Child(mgr, "uncompress");
            uncompress.hint = Child(mgr, "hint").AddComponent<UILabel>();
            GameObject ui = UIRootWithCamera();
            GameObject callback = Root("VellatroCallback");
            callback.AddComponent<Vellatro.VellatroCallback>();
            foreach (GameObject go in new[] { mgr, ui, callback }) go.SetActive(true);
        }

        // MainGUI: the lobby, run by MainPageMgr under the UI camera.
        static void MainGUI()
        {
            GameObject ui = UIRootWithCamera();
            GameObject camera = ui.transform.Find("Camera").gameObject;
            GameObject pages = Child(camera, "MainPageMgr");
            MainPageMgr mgr = pages.AddComponent<MainPageMgr>();
            mgr.root = ui.GetComponent<UIRoot>();
            mgr.View = pages.AddComponent<NguiRootContext>();
            mgr.guiCamera = camera.GetComponent<Camera>();
            mgr.ClickMaskCollider = Child(pages, "ClickMask").AddComponent<BoxCollider>();
            ui.SetActive(true);
            // The lobby's music: ControllerLobbyMusic plays its clip (blank art) on the object's AudioSource.
            GameObject music = Root("LobbyMusic");
            music.AddComponent<AudioSource>().playOnAwake = false;
            music.AddComponent<ControllerLobbyMusic>().MusicFile = Resources.Load<AudioClip>("Sound/LobbyMusic");
            music.SetActive(true);
            // The lobby's sounds: LobbyAudioManager plays each LobbyAudioType's clip (blank art) on its AudioSource.
            GameObject sounds = Root("LobbyAudio");
            sounds.AddComponent<AudioSource>().playOnAwake = false;
            LobbyAudioManager lobbyAudio = sounds.AddComponent<LobbyAudioManager>();
            lobbyAudio.audioList = new List<LobbyAudioData>();
            foreach (LobbyAudioType t in Enum.GetValues(typeof(LobbyAudioType)))
                lobbyAudio.audioList.Add(new LobbyAudioData { AudioType = t, CurrentAudio = Resources.Load<AudioClip>("Sound/Lobby" + t) });
            sounds.SetActive(true);
            // The SDK's answers in the lobby (a purchase's pay result) reach the object of this name.
            Root("VellatroCallback").AddComponent<Vellatro.VellatroCallback>().gameObject.SetActive(true);
        }

        // Roots are built inactive, their fields set, then activated: Awake sees a whole scene as in Unity.
        static GameObject Root(string name)
        {
            GameObject go = new GameObject(name);
            go.SetActive(false);
            return go;
        }

        static GameObject Child(GameObject parent, string name)
        {
            GameObject go = new GameObject(name);
            go.transform.parent = parent.transform;
            return go;
        }

        static GameObject UIRootWithCamera()
        {
            GameObject ui = Root("UI Root");
            ui.AddComponent<UIRoot>();
            GameObject camera = Child(ui, "Camera");
            camera.AddComponent<Camera>();
            camera.AddComponent<UICamera>();
            return ui;
        }

        // ---- frames ----
        public void Frame()
        {
            PlayerLoop.RunFrame(FrameSeconds);
            frameDue += FrameSeconds;
            if (!realTime) return;
            double ahead = frameDue - clock.Elapsed.TotalSeconds;
            if (ahead > 0) System.Threading.Thread.Sleep((int)(ahead * 1000));
            else if (ahead < -1) frameDue = clock.Elapsed.TotalSeconds;
        }

        public void Frames(float seconds)
        {
            int n = Math.Max(1, (int)Math.Round(seconds / FrameSeconds));
            for (int i = 0; i < n && !quit; i++) Frame();
        }

        // ---- commands ----
        /// <summary>Runs one command line, then one frame. False once the player quits.</summary>
        public bool Execute(string line)
        {
            line = line.Trim();
            if (line.Length == 0 || line[0] == '#') return !quit;
            int sp = line.IndexOf(' ');
            string verb = sp < 0 ? line : line.Substring(0, sp), rest = sp < 0 ? string.Empty : line.Substring(sp + 1).Trim();
            try
            {
                switch (verb)
                {
                    case "click": Click(rest); break;
                    case "type": Type(rest); break;
                    case "wait":
                        float s;
                        if (!float.TryParse(rest, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out s) || s < 0)
                        { Error("wait needs a number of seconds"); break; }
                        Frames(s);
                        return !quit;
                    case "show": output.Write(Show()); break;
                    case "quit": quit = true; return false;
                    default: Error("unknown command " + verb + " (click, type, wait, show, quit)"); break;
                }
            }
            catch (Exception e) { Error(verb + ": " + e.Message); }
            if (!quit) Frame();
            return !quit;
        }

        void Error(string text) { output.WriteLine("error: " + text); }

        void Click(string path)
        {
            if (path.Length == 0) { Error("click needs an object path or a command path"); return; }
            GameObject go = Find(path);
            if (go != null)
            {
                if (!UICamera.Click(go)) Error(path + " is not touchable");
                return;
            }
            // A command path: "<object with a data context>/<command>" or a command of any active page's context.
            int slash = path.LastIndexOf('/');
            if (slash > 0)
            {
                GameObject owner = Find(path.Substring(0, slash));
                NguiDataContext dc = owner == null ? null : owner.GetComponent<NguiDataContext>();
                if (dc != null && RunCommand(dc, path.Substring(slash + 1))) return;
            }
            foreach (NguiDataContext dc in Contexts())
                if (RunCommand(dc, path)) return;
            Error("no object or context command " + path);
        }

        bool RunCommand(NguiDataContext dc, string path)
        {
            Delegate command = dc.FindCommand(path, null);
            if (command == null) return false;
            output.WriteLine("click " + dc.Context.GetType().Name + "." + path + " on " + PathOf(dc.gameObject));
            if (command is Command) ((Command)command)(); else command.DynamicInvoke();
            return true;
        }

        void Type(string rest)
        {
            string path, text;
            if (rest.StartsWith("\""))
            {
                int end = rest.IndexOf('"', 1);
                if (end < 0) { Error("unclosed quote"); return; }
                path = rest.Substring(1, end - 1);
                text = rest.Substring(end + 1).Trim();
            }
            else
            {
                int sp = rest.IndexOf(' ');
                path = sp < 0 ? rest : rest.Substring(0, sp);
                text = sp < 0 ? string.Empty : rest.Substring(sp + 1);
            }
            GameObject go = path.Length == 0 ? null : Find(path);
            UIInput input = go == null ? null : go.GetComponent<UIInput>();
            if (input == null) { Error("no input " + path); return; }
            if (!UICamera.IsTouchable(go)) { Error(path + " is not touchable"); return; }
            input.value = text;
            input.Submit();
        }

        // ---- show ----
        static IEnumerable<NguiDataContext> Contexts()
        {
            foreach (NguiDataContext dc in UnityEngine.Object.FindObjectsOfType<NguiDataContext>())
                if (dc.Context != null && dc.enabled) yield return dc;
        }

        // "Name[n]" marks the n-th (from 0) of several siblings of one name, as Find reads it back.
        static string PathOf(GameObject go)
        {
            string p = null;
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                int n = 0;
                if (t.parent != null)
                    for (int i = 0; t.parent.GetChild(i) != t; i++) if (t.parent.GetChild(i).name == t.name) n++;
                p = t.name + (n > 0 ? "[" + n + "]" : string.Empty) + (p == null ? string.Empty : "/" + p);
            }
            return p;
        }

        // An object path as GameObject.Find takes it, where a part "Name[n]" is the n-th sibling of that name.
        static GameObject Find(string path)
        {
            string[] parts = path.Split('/');
            int k = Array.FindIndex(parts, x => x.EndsWith("]") && x.IndexOf('[') > 0);
            if (k < 0) return GameObject.Find(path);
            GameObject found = k == 0 ? null : GameObject.Find(string.Join("/", parts, 0, k));
            for (int j = k; j < parts.Length && found != null; j++)
            {
                string name = parts[j];
                int n = 0, b = name.IndexOf('[');
                if (b > 0 && name.EndsWith("]") && int.TryParse(name.Substring(b + 1, name.Length - b - 2), out n)) name = name.Substring(0, b);
                Transform parent = found.transform;
                found = null;
                for (int i = 0; i < parent.childCount && found == null; i++)
                    if (parent.GetChild(i).name == name && n-- == 0) found = parent.GetChild(i).gameObject;
            }
            return found;
        }

        /// <summary>The scene, each active page (object with a data context) with its context's values and its labels.</summary>
        public string Show()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("scene " + Application.loadedLevelName);
            HashSet<UILabel> shown = new HashSet<UILabel>();
            foreach (NguiDataContext dc in Contexts())
            {
                if (ListItem(dc) != null) continue;
                sb.AppendLine("page " + PathOf(dc.gameObject) + " (" + dc.Context.GetType().Name + ")");
                // Nested contexts are shown when a binding of the page reads them (e.g. MainView.summonerInforContext).
                HashSet<string> used = new HashSet<string>();
                foreach (NguiBinding b in dc.GetComponentsInChildren<NguiBinding>())
                    if (!string.IsNullOrEmpty(b.Path)) used.Add(b.Path.Split('.')[0]);
                Values(sb, dc.Context, "  ", used);
                List<string> shownPages = new List<string>();
                foreach (TweenPage tp in dc.GetComponentsInChildren<TweenPage>())
                    if (tp.IsShow) shownPages.Add(tp.name);
                if (shownPages.Count > 0) sb.AppendLine("  pages shown: " + string.Join(", ", shownPages.ToArray()));
                // A list shows its size and first item; the other items' labels are not listed.
                foreach (NguiListBinding list in dc.GetComponentsInChildren<NguiListBinding>())
                {
                    int n = 0;
                    foreach (Transform t in list.transform) if (t.gameObject.activeSelf && t.GetComponent<NguiItemDataContext>() != null) n++;
                    sb.AppendLine("  list " + PathOf(list.gameObject).Substring(PathOf(dc.gameObject).Length + 1) + " (" + list.Path + "): " + n + " items");
                }
                foreach (UILabel label in dc.GetComponentsInChildren<UILabel>())
                {
                    if (!shown.Add(label) || !label.enabled || string.IsNullOrEmpty(label.text)) continue;
                    NguiItemDataContext item = ListItem(label);
                    if (item != null && item.Index > 0) continue;
                    sb.AppendLine("  label " + PathOf(label.gameObject).Substring(PathOf(dc.gameObject).Length + 1) + ": " + OneLine(label.text));
                }
            }
            foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
                if (!shown.Contains(label) && label.enabled && !string.IsNullOrEmpty(label.text))
                    sb.AppendLine("label " + PathOf(label.gameObject) + ": " + OneLine(label.text));
            return sb.ToString();
        }

        // The item of a list (a copy NguiListBinding made) that c belongs to, if any.
        static NguiItemDataContext ListItem(Component c)
        {
            NguiItemDataContext item = c.GetComponentInParent<NguiItemDataContext>();
            return item != null && item.transform.parent != null && item.transform.parent.GetComponent<NguiListBinding>() != null ? item : null;
        }

        static string OneLine(string s)
        {
            s = s.Replace("\r", "").Replace("\n", "\\n");
            return s.Length > 160 ? s.Substring(0, 160) + "..." : s;
        }

        // The bindable values: each Property member (XProperty or [Bindable]) as text, collections as their size,
        // and the nested contexts named in nestedShown, one level deep.
        static void Values(StringBuilder sb, Context ctx, string indent, HashSet<string> nestedShown)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            SortedDictionary<string, string> values = new SortedDictionary<string, string>(StringComparer.Ordinal);
            List<KeyValuePair<string, Context>> nested = new List<KeyValuePair<string, Context>>();
            for (System.Type t = ctx.GetType(); t != null && t != typeof(Context); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(all))
                {
                    object v = f.GetValue(ctx);
                    string name = Bindable(f) ?? f.Name;
                    if (name.StartsWith("<")) name = name.Substring(1, name.IndexOf('>') - 1);
                    if (name.StartsWith("_private")) name = name.Substring(8);
                    if (name.EndsWith("Property")) name = name.Substring(0, name.Length - 8);
                    if (v is Property)
                    {
                        object inner = v.GetType().GetMethod("GetValue").Invoke(v, null);
                        if (inner is Context) nested.Add(new KeyValuePair<string, Context>(name, (Context)inner));
                        else values[name] = v.ToString();
                    }
                    else if (v is Collection) values[name] = "[" + ((Collection)v).ItemsCount + " items]";
                    else if (v is Context) nested.Add(new KeyValuePair<string, Context>(name, (Context)v));
                }
            }
            foreach (KeyValuePair<string, string> kv in values) sb.AppendLine(indent + kv.Key + " = " + OneLine(kv.Value));
            if (nestedShown == null) return;
            foreach (KeyValuePair<string, Context> kv in nested)
            {
                if (!nestedShown.Contains(kv.Key)) continue;
                sb.AppendLine(indent + kv.Key + " (" + kv.Value.GetType().Name + "):");
                Values(sb, kv.Value, indent + "  ", null);
            }
        }

        static string Bindable(FieldInfo f)
        {
            foreach (BindableAttribute a in f.GetCustomAttributes(typeof(BindableAttribute), false)) return a.Name;
            return null;
        }
    }

    public static class Program
    {
        // Player.exe [--account NAME]: the account the sign-in SDK stand-in answers with (default "player1").
        public static int Main(string[] args)
        {
            string account = "player1";
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--account" && i + 1 < args.Length) account = args[++i];
                else { Console.Error.WriteLine("usage: Player.exe [--account NAME]"); return 2; }
            }
            Player player = new Player(Console.Out);
            player.Start(account);
            string line;
            while (!player.quit && (line = Console.ReadLine()) != null)
            {
                Console.WriteLine("> " + line);
                if (!player.Execute(line)) break;
            }
            return 0;
        }
    }
}
