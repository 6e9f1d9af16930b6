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
        /// <summary>Frames keep pace with the wall clock (30 a second); false runs them back to back, each after the requests sent so far are answered.</summary>
        public bool realTime = true;
        /// <summary>--update: scene FanChenmi's AssetBundleLoadMgr downloads the bundles from the server stand-in's /update/ (the Http build).</summary>
        public static bool BundleUpdate;

        public Player(TextWriter output) { this.output = output; }

        /// <summary>"host" or "client": scene MainGUI holds the guild PvP's GameCenter (isDevelop on), as a Unity scene would.</summary>
        public static string GuildPvp;

        /// <summary>The root objects of each scene the code loads (Unity scenes hold them; here they are built in code).</summary>
        // Scene names are matched as Unity matches them, without regard to case.
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase)
        {
            { "FanChenmi", FanChenmi },
            { "Empty", () => { } },
            { "MainGUI", MainGUI },
            { "Animation", Animation },
            { "scene_1_0", Terrain },
            { "scene_1_1", Terrain },
            { "scene_1_2", Terrain },
            { "scene_2_1", Terrain },
            { "Level1.0", () => StoryLevel("xiaoguaiId&1") },
            { "Level1.1", () => StoryLevel("xiaoguaiId&1", "xiaoguaiId&2") },
            { "Level1.2", () => StoryLevel("xiaoguaiId&1", "xiaoguaiId&2", "bossId&1") },
            { "Level2.1", () => StoryLevel("bossId&1") },
            { "Climb1", () => ClimbLevel("xiaoguaiId&1") },
            { "Climb2", () => ClimbLevel("xiaoguaiId&1", "xiaoguaiId&2") },
            { "gvg01_01", Terrain },
            { "Gvg1.3", LightLevel },
            { "boss01_02", Terrain },
            { "worldBoss1.0", BossLevel },
            { "activity01_01", Terrain },
            { "Activity1.1", () => { Activity(3f); Level("xiaoguaiId&1", "xiaoguaiId&2", "xiaoguaiId&3"); } },
            { "boss01_01", Terrain },
            { "boss1.1", () => Level("monster_boss:bossId&1") },
            { "scene_teach", Terrain },
            { "teach0.0", () => { Level("xiaoguaiId&1", "xiaoguaiId&2"); TeachEnd(2); } },
            // The dice board's fight square: its terrain, and its level (the guard, a type_monster row named by id).
            { "chess01_01", Terrain },
            { "chess1.1", () => Level("200102") },
            // The airship rob's fight and God PvP's rounds: a level with no monsters where the other side's heroes stand (BornPosition2).
            { "level_rob", Terrain },
            { "newPvp", GodPvpLevel },
            { "level_pvp1", Terrain },
            { "Level_PVP", PvpLevel },
            { "boss2.1", () => { BossLevel(); UnityEngine.Object.FindObjectOfType<StarCondision>().IsGameFailureMaxTime = 60; } },
            // The world fight's crystal (PageWorldFightPoint.GotoPve): the crystal's fight on its terrain; AI names the crystal's
            // monster by the root "build_main" (type_guild crystalMonsterID<type>), and the fight is won when it falls.
            { "Gvg1.1", () => Level("build_main:build_main") },
            // The fight for a contested crystal's position (PageWorldFightPoint.GotoPvp): the other camp's team (7326 roles) on the PvP level.
            { "Gvg1.2", PvpLevel },
        };

        /// <summary>Boots as Unity does: registers the loader, loads scene FanChenmi and runs a second of frames.</summary>
        public void Start(string account)
        {
            Vellatro.VellatroSdk.Install(account);
            Application.sceneLoader = LoadScene;
            Application.quitHandler = () => quit = true;
            Application.LoadLevel("FanChenmi");
            // The QQ / WeChat sign-in (YingYongBao stand-in) answers with the same account.
            MonoSingleton<YingYongBao.YingYongBaoManager>.instance.account = account;
            Frames(1f);
        }

        static void LoadScene(string name, bool additive)
        {
            Action build;
            if (Scenes.TryGetValue(name, out build)) build();
            else UnityEngine.Debug.LogError("Scene " + name + ": the player knows no root objects for it; it loads empty");
        }

        // FanChenmi: the boot scene.
        static void FanChenmi()
        {
            GameObject mgr = Root("AssetBundleLoadMgr");
            AssetBundleLoadMgr loader = mgr.AddComponent<AssetBundleLoadMgr>();
            if (BundleUpdate)
            {
                loader.isAssetbundle = true;
                loader.downLoadType = AssetBundleDownLoadType.Http;
                loader.downLoadPathUrl = "http://127.0.0.1:8080/update/";
            }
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
            if (GuildPvp != null && GameCenter.instance == null)
            {
                GameObject center = Root("GameCenter");
                GameCenter gc = center.AddComponent<GameCenter>();
                gc.isDevelop = true;
                gc.isClientGame = GuildPvp != "host";
                center.SetActive(true);
            }
            // The SDK's answers in the lobby (a purchase's pay result) reach the object of this name.
            Root("VellatroCallback").AddComponent<Vellatro.VellatroCallback>().gameObject.SetActive(true);
        }

        // Animation: the intro, its page (UI/TeachAnimation) under the UI camera.
        static void Animation()
        {
            GameObject ui = UIRootWithCamera();
            View("UI/TeachAnimation", ui.transform.Find("Camera"));
            ui.SetActive(true);
        }

        // A scene object that a view file describes, under parent.
        static GameObject View(string path, Transform parent)
        {
            GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load<GameObject>(path));
            go.name = path.Substring(path.LastIndexOf('/') + 1);
            go.transform.parent = parent;
            return go;
        }

        // A story stage's terrain (type_scene terrain): the ground its level stands on.
        static void Terrain()
        {
            Root("Terrain").SetActive(true);
        }

        // A story stage's level (GameControl.sceneName, added on top of its terrain): the fight's UI root (LevelManager puts UI/Camera
        // under it), the camera that follows the leading hero, LevelManager with its star conditions, InitPlayer (the heroes, at the
        // formation points of Axis), and the monsters, one a "<type_scene column>&<n>" (MonsterCreator reads the n-th id of that
        // column; "<name>:<id>" names the monster's root, e.g. the world boss's "monster_boss"), waiting 15 units ahead.
        static void Level(params string[] monsters)
        {
            List<GameObject> roots = new List<GameObject>();
            GameObject ui = Root("UI Root (2D)");
            ui.AddComponent<UIRoot>();
            GameObject camera = Root("Main Camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            camera.AddComponent<OrbitGameObject>();
            CameraManager cameras = camera.AddComponent<CameraManager>();
            cameras.audioListener = camera.AddComponent<AudioListener>();
            GameObject axis = Root("Axis");
            axis.AddComponent<AxisControl>();
            Child(axis, "BAxis");
            Child(axis, "DAxis").transform.localPosition = new Vector3(-2f, 0f, -2f);
            Child(axis, "FAxis").transform.localPosition = new Vector3(2f, 0f, -2f);
            // The stage is won when every monster is dead; its stars: no hero lost, won within 90 seconds, every monster killed.
            GameObject save = Root("SaveData");
            Add<SaveLevelData>(save);
            GameObject level = Root("LevelManager");
            Add<LevelManager>(level);
            string name = monsters.Length > 0 && monsters[0].Contains(":") ? monsters[0].Split(':')[0] : "monster";
            StarCondision stars = Add<StarCondision>(level);
            stars.IsGameVictory = true;
            stars.IsGameVictoryMonsterName = name;
            stars.IsGameVictoryMonsterNumber = monsters.Length;
            stars.conditionTypeModels = new[]
            {
                new ConditionTypeModel { IsLiveHero = true, IsLiveHeroNumber = 1, IsLiveHeroTaskPosition = TaskPositionModel.FirstPositon },
                new ConditionTypeModel { IsLimitedPass = true, IsLimitedPassMaxTime = 90f, IsLimitedPassTaskPosition = TaskPositionModel.SecondPosition },
                new ConditionTypeModel { IsKillNumberMonster = true, IsKillNumberMonsterName = name, IsKillNumberMonsterNumber = monsters.Length, IsKillNumberMonsterTaskPosition = TaskPositionModel.ThirdPositon },
            };
            // The win's show: the heroes line up at Position, where the monsters stood, before the settlement.
            GameObject show = Root("GameSuccessShow");
            Add<GameSuccessShow>(show).PositonGo = Child(show, "Position");
            show.transform.position = new Vector3(0f, 0f, 15f);
            // InitPlayer hands the stage's drops to the monsters of RecordMonsterAIs, which drop them as coins or chests when they die.
            GameObject players = Root("InitPlayer");
            InitPlayer init = Add<InitPlayer>(players);
            init.GoldCoinsPrefab = Resources.Load<GameObject>("Prefabs/drop_gold01");
            init.EquipmentPrefab = Resources.Load<GameObject>("Prefabs/drop_chest01");
            roots.AddRange(new[] { ui, axis, save, level, camera, show });
            for (int i = 0; i < monsters.Length; i++)
            {
                string[] named = monsters[i].Split(':');
                GameObject monster = Root(named.Length > 1 ? named[0] : "monster");
                monster.tag = "Monster";
                monster.transform.position = new Vector3(3f * i - 3f * (monsters.Length - 1) / 2f, 0f, 15f);
                monster.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
                monster.AddComponent<NavMeshAgent>();
                monster.AddComponent<CharacterController>();
                GameObject ai = Child(monster, "AI");
                ai.AddComponent<CharacterStatus>();
                AI brain = Add<AI>(ai);
                brain.data = new AIData { monsterId = named[named.Length - 1] };
                brain.damageTextPrefab = Resources.Load<GameObject>("UI/DamageText");
                level.GetComponent<LevelManager>().RecordMonsterAIs.Add(brain);
                roots.Add(monster);
            }
            roots.Add(players);
            foreach (GameObject go in roots) go.SetActive(true);
        }

        // A story stage's level: lost when its monsters still stand after 120 seconds (StarCondision.IsGameFailureMaxTime).
        static void StoryLevel(params string[] monsters)
        {
            Level(monsters);
            UnityEngine.Object.FindObjectOfType<StarCondision>().IsGameFailureMaxTime = 120;
        }

        // A climb-tower floor (type_climbTower Configuration): a level whose monsters are the floor's columns, with the tower's
        // fight panel (time, loot, stamina).
        static void ClimbLevel(params string[] monsters)
        {
            Level(monsters);
            GameObject panel = Root("ClimbFightUI");
            panel.AddComponent<ClimbFightUI>().View = panel.AddComponent<NguiRootContext>();
            panel.SetActive(true);
        }

        // The light battle's field: a level without monsters, won when the first heroes of the three other players ("Enemy1") have
        // fallen three times, lost after 60 seconds; the born points pos1, pos2 (the player's side) and pos3-pos5 (the other side), each with places 1-3.
        static void LightLevel()
        {
            for (int i = 1; i <= 5; i++)
            {
                GameObject pos = Root("pos" + i);
                pos.transform.position = new Vector3(i <= 2 ? 6f * i - 9f : 6f * i - 24f, 0f, i <= 2 ? -2f : 15f);
                pos.transform.rotation = Quaternion.Euler(0f, i <= 2 ? 0f : 180f, 0f);
                for (int j = 1; j <= 3; j++) Child(pos, j.ToString()).transform.localPosition = new Vector3(2f * j - 4f, 0f, 0f);
                pos.SetActive(true);
            }
            Level();
            StarCondision stars = UnityEngine.Object.FindObjectOfType<StarCondision>();
            stars.IsGameVictoryMonsterName = "Enemy1";
            stars.IsGameVictoryMonsterNumber = 3;
            stars.IsGameFailureMaxTime = 60;
        }

        // The world boss's field: the boss (type_monster 300010, GameControl.WorldBoss_MonsterId), fought for 20 seconds; the guild
        // boss's too (AI.SetBoss takes its id from type_guildfb), for 60 seconds.
        static void BossLevel()
        {
            Level("monster_boss:300010");
            StarCondision stars = UnityEngine.Object.FindObjectOfType<StarCondision>();
            stars.IsGameVictoryMonsterName = "monster_boss";
            stars.IsGameFailureMaxTime = 20;
        }

        // An activity dungeon's goal (before its level, whose mission page reads it): the monsters killed, all of them
        // (maxKills) for rewards1's most.
        static void Activity(float maxKills)
        {
            GameObject go = Root("ActivityCondition");
            go.AddComponent<ActivityCondition>().conditionModel = new ActivityConditionTypeModel
            {
                type = ActivityConditionType.IsKillStatistic, monsterName = "monster", Max_Degree = maxKills,
                damageStage = new DamageStage[0], killStage = new KillStage[0],
            };
            go.SetActive(true);
        }

        // The teach battle's events: the first monster's death starts a story dialogue (StoryController over the level's UI_story,
        // lines of type_UIStory story_teach); when all are dead, the level's event (PlayCgEvent) plays the boss cutscene, whose
        // screen ("TeachEnd/Cg") is touched to go on to step 1_6, which TeachBackMainGUI saves before it loads the first stage.
        static void TeachEnd(int monsters)
        {
            View("UI/UI_story", GameObject.Find("UI Root (2D)").transform);
            GameObject end = Root("TeachEnd");
            StoryController story = Child(end, "Story").AddComponent<StoryController>();
            story.UIStoryID = "story_teach";
            PlayCgEvent cg = end.AddComponent<PlayCgEvent>();
            GameObject screen = Child(end, "Cg");
            screen.SetActive(false);
            screen.AddComponent<BoxCollider>();
            screen.AddComponent<UIButton>().onClick.Add(new EventDelegate(cg, "PlayCgOpenStep"));
            cg.needActiveGo = screen;
            end.AddComponent<EventTriggerControl>().triggers = new[]
            {
                new EventTrigger { eventBase = story, isKillRoles = true, isKillRolesName = "monster", isKillRolesCount = 1 },
                new EventTrigger { eventBase = cg, isKillRoles = true, isKillRolesName = "monster", isKillRolesCount = monsters },
            };
            end.AddComponent<TeachBackMainGUI>().stepID = cg.stepID;
            end.SetActive(true);
        }

        // The arena's and God PvP's level: a story level with no monsters, and the cells each side's heroes stand on (BornPosition1 the
        // player's, BornPosition2 the opponent's, 10 units apart and facing each other: cells "1".."9" of the 3x3 team grid that
        // pvpCorpsBox* name; SuperiseBorn1/2 cells "1", "2" for the reinforcements that PvpControl brings in).
        static void PvpLevel()
        {
            foreach (string side in new[] { "BornPosition1", "SuperiseBorn1", "BornPosition2", "SuperiseBorn2" })
            {
                GameObject born = Root(side);
                bool enemy = side.EndsWith("2");
                born.transform.position = new Vector3(0f, 0f, enemy ? 10f : 0f);
                born.transform.rotation = Quaternion.Euler(0f, enemy ? 180f : 0f, 0f);
                for (int i = 1; i <= 9; i++) Child(born, i.ToString()).transform.localPosition = new Vector3(2f * ((i - 1) % 3) - 2f, 0f, -2f * ((i - 1) / 3));
                born.SetActive(true);
            }
            Root("PvpControl").AddComponent<PvpControl>().gameObject.SetActive(true);
            Level();
        }

        // God PvP's level: the PvP level and the rounds' banners (PlayGodPvpUiAnimation: the fight starts once the start banner has
        // played; a round's result, then the black screen, come before the next round's teams).
        static void GodPvpLevel()
        {
            GameObject rounds = Root("PlayGodPvpUiAnimation");
            PlayGodPvpUiAnimation anim = rounds.AddComponent<PlayGodPvpUiAnimation>();
            anim.View = rounds.AddComponent<NguiRootContext>();
            anim.startTween = Child(rounds, "Start").AddComponent<UIPlayTween>();
            anim.resultTween = Child(rounds, "Result").AddComponent<UIPlayTween>();
            anim.alphaTween = Child(rounds, "Black").AddComponent<UIPlayTween>();
            anim.blackScreen = anim.alphaTween.gameObject.AddComponent<UISprite>();
            anim.light = Child(rounds, "Light").AddComponent<ParticleSystem>();
            PvpLevel();
            rounds.SetActive(true);
        }

        // A component of a scene object, with what Unity's scene loading gives its null public fields: an empty string, array or
        // list, a new [Serializable] object.
        static T Add<T>(GameObject go) where T : Component
        {
            T c = go.AddComponent<T>();
            for (System.Type t = typeof(T); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || !f.IsPublic || f.GetValue(c) != null) continue;
                    System.Type ft = f.FieldType;
                    if (ft == typeof(string)) f.SetValue(c, string.Empty);
                    else if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
                    else if (ft.IsClass && ft.IsSerializable && !typeof(UnityEngine.Object).IsAssignableFrom(ft) && ft.GetConstructor(System.Type.EmptyTypes) != null) f.SetValue(c, Activator.CreateInstance(ft));
                }
            return c;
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
            for (int i = 0; !realTime && WWW.inFlight > 0 && i < 1000; i++) System.Threading.Thread.Sleep(10);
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
            if (path.Length > 1 && path[0] == '"' && path[path.Length - 1] == '"') path = path.Substring(1, path.Length - 2);
            if (path.Length == 0) { Error("click needs an object path or a command path"); return; }
            GameObject go = Find(path);
            if (go != null)
            {
                if (go.GetComponent<Renderer>() != null && go.GetComponent<Collider>() != null) Tap(go, path);
                else if (!UICamera.Click(go)) Error(path + " is not touchable");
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
            // A debug button of OnGUI (GUILayout), by its label.
            if (GameCenter.instance != null) { GUILayout.Press(path); return; }
            Error("no object or context command " + path);
        }

        // A world object (a rendered one; NGUI widgets are not Renderers) is touched on the screen: the pointer is pressed and
        // released, a frame each, where the frontmost camera (not a UI camera) that renders its layer shows its collider.
        void Tap(GameObject go, string path)
        {
            Camera front = null;
            Vector3 at = Vector3.zero;
            foreach (Camera cam in UnityEngine.Object.FindObjectsOfType<Camera>())
            {
                if (!cam.enabled || cam.GetComponent<UICamera>() != null || (cam.cullingMask & (1 << go.layer)) == 0) continue;
                Vector3 p = cam.WorldToScreenPoint(go.GetComponent<Collider>().bounds.center);
                if (p.z <= 0f || p.x < 0f || p.y < 0f || p.x > Screen.width || p.y > Screen.height) continue;
                if (front == null || cam.depth > front.depth) { front = cam; at = p; }
            }
            if (front == null) { Error(path + " is not on screen"); return; }
            output.WriteLine("tap " + path + " at " + (int)at.x + "," + (int)at.y);
            Input.SetMousePosition(at);
            Input.SetMouseButton(0, true);
            Frame();
            Input.SetMouseButton(0, false);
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
                // A list shows its size and first item; the other items' labels are not listed. A row its visibility binding hides
                // (a leftover row of a shorter list, IsShow false) is not an item.
                HashSet<NguiItemDataContext> firsts = new HashSet<NguiItemDataContext>();
                foreach (NguiListBinding list in dc.GetComponentsInChildren<NguiListBinding>())
                {
                    int n = 0;
                    foreach (Transform t in list.transform)
                    {
                        NguiItemDataContext row = t.GetComponent<NguiItemDataContext>();
                        if (!t.gameObject.activeSelf || row == null || Array.Exists(t.GetComponents<NguiVisibilityBinding>(), v => !v.ComponentVisible)) continue;
                        if (n++ == 0) firsts.Add(row);
                    }
                    sb.AppendLine("  list " + PathOf(list.gameObject).Substring(PathOf(dc.gameObject).Length + 1) + " (" + list.Path + "): " + n + " items");
                }
                foreach (UILabel label in dc.GetComponentsInChildren<UILabel>())
                {
                    if (!shown.Add(label) || !label.enabled || string.IsNullOrEmpty(label.text)) continue;
                    NguiItemDataContext item = ListItem(label);
                    if (item != null && !firsts.Contains(item)) continue;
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
        // Player.exe [--account NAME] [--update] [--guild-pvp host|client]: the account the sign-in SDK stand-in answers with (default "player1");
        // --update: see Player.BundleUpdate; --guild-pvp: the real-time guild PvP's GameCenter (debug buttons on) in scene MainGUI, as its host or as a client.
        public static int Main(string[] args)
        {
            string account = "player1";
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--account" && i + 1 < args.Length) account = args[++i];
                else if (args[i] == "--update") Player.BundleUpdate = true;
                else if (args[i] == "--guild-pvp" && i + 1 < args.Length) Player.GuildPvp = args[++i];
                else { Console.Error.WriteLine("usage: Player.exe [--account NAME] [--update] [--guild-pvp host|client]"); return 2; }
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
