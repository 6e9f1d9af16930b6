// Stand-in for Unity's player loop: scene registry, lifecycle messages, frame phases, coroutines, Invoke, deferred Destroy and Time.
//
// The player calls PlayerLoop.RunFrame(deltaSeconds) once per frame. A frame:
//   1. advances Time (time/deltaTime scaled by timeScale; realtimeSinceStartup by the larger of delta and wall time)
//      and runs the actions queued with NextFrame;
//   2. fixed steps (fixedDeltaTime of scaled time each): pending Starts, FixedUpdate, WaitForFixedUpdate coroutines;
//   3. pending Starts, Update; due Invokes; coroutines waiting on null / WaitForSeconds / polled instructions;
//   4. built-in components (Animation, NavMeshAgent, AudioSource, ParticleSystem) advance; trigger messages (Physics.cs);
//   5. pending Starts, LateUpdate; WaitForEndOfFrame coroutines; due Destroy calls (OnDisable, then OnDestroy, children too).
// Only components of GameObjects in the scene (not templates: prefabs/views from Resources, see MakeTemplate) that are
// active in hierarchy get Awake; OnEnable/OnDisable follow activeInHierarchy && enabled; Start comes before the first
// Update. Messages are found by name on private or public methods of the script class and its bases.
// Coroutine yields: null or any other value = next frame; WaitForSeconds (scaled time, never the same frame);
// WaitForEndOfFrame; WaitForFixedUpdate; a Coroutine (resumes when it finishes); a nested IEnumerator (run in place);
// WWW (until isDone); any other YieldInstruction, e.g. AsyncOperation, is polled through its internal virtual IsDone.
// Hooks for the rest of the stand-in: NextFrame(action); EndOfFrame(action) (after the frame's destroys, or at once between
// frames: where Unity loads a level); DestroySceneObjects() (a non-additive level load: every root not marked
// DontDestroyOnLoad is destroyed: at once between frames or inside EndOfFrame actions, else at the end of the frame);
// MakeTemplate(go); MakePlaceholder(go) (Placeholder.cs); inFrame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal const int FixedPhase = 0, UpdatePhase = 1, EnginePhase = 2, LatePhase = 3, GuiPhase = 4;
        internal const int WaitFrame = 0, WaitSeconds = 1, WaitEndOfFrame = 2, WaitFixed = 3, WaitUntil = 4, WaitChild = 5;

        internal static readonly List<GameObject> s_Roots = new List<GameObject>();
        static readonly List<Component> s_Live = new List<Component>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, double>> s_Destroy = new List<KeyValuePair<Object, double>>();
        static List<Action> s_NextFrame = new List<Action>();
        static readonly List<Action> s_EndActions = new List<Action>();
        static bool s_InEndActions;
        static readonly Stopwatch s_Clock = Stopwatch.StartNew();
        static double s_LastWall;
        internal static double s_Time, s_FixedTime, s_Real;
        internal static long s_FixedSteps;
        static bool s_EndOfFramePass;

        internal static bool inFrame { get; private set; }

        /// <summary>Number of exceptions thrown by script code and logged so far.</summary>
        public static int exceptionCount { get; private set; }

        class InvokeEntry
        {
            public MonoBehaviour owner; public string method; public double at; public float rate; public int frame; public bool dead;
        }

        /// <summary>Runs one frame of deltaSeconds (unscaled) seconds.</summary>
        public static void RunFrame(float deltaSeconds)
        {
            if (inFrame) throw new InvalidOperationException("RunFrame called from inside a frame");
            inFrame = true;
            try
            {
                double wall = s_Clock.Elapsed.TotalSeconds;
                s_Real += Math.Max(deltaSeconds, wall - s_LastWall);
                s_LastWall = wall;
                Time.frameCount++;
                Time.unscaledDeltaTime = deltaSeconds;
                Time.unscaledTime += deltaSeconds;
                float dt = deltaSeconds * Time.timeScale;
                s_Time += dt;

                List<Action> actions = s_NextFrame;
                s_NextFrame = new List<Action>();
                foreach (Action a in actions) Guard(a);

                float fd = Time.fixedDeltaTime > 0f ? Time.fixedDeltaTime : 0.02f;
                int steps = 0;
                while (s_FixedTime + fd <= s_Time + 1e-6 && steps++ < 100)
                {
                    s_FixedTime += fd;
                    s_FixedSteps++;
                    Time.time = (float)s_FixedTime;
                    Time.deltaTime = fd;
                    StartPending();
                    Phase(FixedPhase);
                    ResumeCoroutines(WaitFixed);
                }
                // The loop stops after 100 fixed steps, which leaves steps at 101, and any fixed
                // time still owed is dropped, whereas Unity limits catch-up through
                // Time.maximumDeltaTime.
                if (steps > 100) s_FixedTime = s_Time;
                Time.time = (float)s_Time;
                Time.deltaTime = dt;

                StartPending();
                Phase(UpdatePhase);
                RunInvokes();
                ResumeCoroutines(WaitFrame);
                Phase(EnginePhase);
                Physics.StepTriggers();
                StartPending();
                Phase(LatePhase);
                // OnGUI runs once per frame here, whereas Unity calls it several times a frame,
                // once for each GUI event such as layout and repaint.
                Phase(GuiPhase);
                GUILayout.EndFrame();
                s_EndOfFramePass = true;
                ResumeCoroutines(WaitEndOfFrame);
                s_EndOfFramePass = false;
                RunDestroys();
                for (int i = 0; i < s_EndActions.Count; i++) { s_InEndActions = true; Guard(s_EndActions[i]); s_InEndActions = false; RunDestroys(); }
                s_EndActions.Clear();
                s_Live.RemoveAll(c => c.m_Destroyed);
                s_Coroutines.RemoveAll(c => c.m_Done);
            }
            finally { inFrame = false; s_EndOfFramePass = false; s_InEndActions = false; s_EndActions.Clear(); }
        }

        internal static void NextFrame(Action action) { s_NextFrame.Add(action); }

        /// <summary>Runs the action at the end of the current frame (after its Destroy calls), or now between frames.</summary>
        internal static void EndOfFrame(Action action) { if (inFrame) s_EndActions.Add(action); else Guard(action); }

        internal static void Report(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            exceptionCount++;
            Debug.LogError(e.ToString());
        }
        static void Guard(Action a) { try { a(); } catch (Exception e) { Report(e); } }

        // ---- scene ----
        internal static void MakeTemplate(GameObject go)
        {
            go.m_Template = true;
            s_Roots.Remove(go);
        }
        internal static void MakePlaceholder(GameObject go) { go.m_Placeholder = true; }

        internal static void DestroySceneObjects()
        {
            foreach (GameObject root in s_Roots.ToArray())
            {
                if (root.m_DontDestroy || root.m_Destroyed) continue;
                if (inFrame && !s_InEndActions) ScheduleDestroy(root, 0f); else DestroyNow(root);
            }
        }

        /// <summary>Objects in the scene, active ones only unless includeInactive: GameObjects, or components of the type.</summary>
        internal static IEnumerable<Object> SceneObjects(Type type, bool includeInactive)
        {
            bool wantsGo = type == typeof(GameObject) || type == typeof(Object);
            bool wantsComp = typeof(Component).IsAssignableFrom(type) || type == typeof(Object) || type.IsInterface;
            Stack<GameObject> stack = new Stack<GameObject>();
            for (int i = s_Roots.Count - 1; i >= 0; i--) stack.Push(s_Roots[i]);
            while (stack.Count > 0)
            {
                GameObject go = stack.Pop();
                if (go.m_Destroyed || (!includeInactive && !go.m_ActiveSelf)) continue;
                if (wantsGo) yield return go;
                if (wantsComp)
                    foreach (Component c in go.m_Components.ToArray())
                        if (!c.m_Destroyed && type.IsInstanceOfType(c)) yield return c;
                for (int i = go.m_Transform.m_Children.Count - 1; i >= 0; i--) stack.Push(go.m_Transform.m_Children[i].m_GameObject);
            }
        }

        // ---- lifecycle ----
        internal static void Wake(Component c)
        {
            if (c.m_Awoken || c.m_Waking || c.m_Destroyed) return;
            c.m_Waking = true;
            if (c is MonoBehaviour || c.HasPhase(EnginePhase)) s_Live.Add(c);
            try { c.OnWake(); } catch (Exception e) { Report(e); }
            c.m_Waking = false;
            c.m_Awoken = true;
            Refresh(c);
        }

        internal static void Refresh(Component c)
        {
            if (c.m_Destroyed || c.m_Waking || ReferenceEquals(c.m_GameObject, null)) return;
            bool live = c.m_GameObject.Live;
            if (live && !c.m_Awoken) { Wake(c); return; }
            bool should = live && c.m_Awoken && c.LoopEnabled;
            if (should && !c.m_EnableCalled)
            {
                c.m_EnableCalled = true;
                try { c.OnEnabled(); } catch (Exception e) { Report(e); }
            }
            else if (!should && c.m_EnableCalled)
            {
                c.m_EnableCalled = false;
                try { c.OnDisabled(); } catch (Exception e) { Report(e); }
            }
            if (!live && c.m_Awoken && c is MonoBehaviour) StopCoroutines((MonoBehaviour)c, null, null, null);
        }

        internal static void RefreshTree(GameObject go)
        {
            if (go.m_Destroyed) return;
            foreach (Component c in go.m_Components.ToArray()) Refresh(c);
            foreach (Transform t in go.m_Transform.m_Children.ToArray()) RefreshTree(t.m_GameObject);
        }

        static void StartPending()
        {
            foreach (Component c in s_Live.ToArray())
            {
                if (c.m_Started || c.m_Destroyed || !c.m_EnableCalled) continue;
                c.m_Started = true;
                try { c.OnStart(); } catch (Exception e) { Report(e); }
            }
        }

        static void Phase(int phase)
        {
            foreach (Component c in s_Live.ToArray())
                if (!c.m_Destroyed && c.m_Started && c.m_EnableCalled && c.HasPhase(phase)) c.RunPhase(phase);
        }

        // ---- destroy ----
        internal static void ScheduleDestroy(Object o, float t)
        {
            s_Destroy.Add(new KeyValuePair<Object, double>(o, s_Time + Math.Max(0f, t)));
        }

        static void RunDestroys()
        {
            List<Object> due = new List<Object>();
            s_Destroy.RemoveAll(p => { bool d = p.Value <= s_Time + 1e-6 || Object.IsNull(p.Key); if (d) due.Add(p.Key); return d; });
            foreach (Object o in due) DestroyNow(o);
        }

        internal static void DestroyNow(Object o)
        {
            if (Object.IsNull(o)) return;
            GameObject go = o as GameObject;
            Component comp = o as Component;
            if (go != null)
            {
                List<Component> all = new List<Component>();
                List<GameObject> gos = new List<GameObject>();
                Gather(go, gos, all);
                foreach (Component c in all)
                    if (c.m_EnableCalled && !c.m_Destroyed) { c.m_EnableCalled = false; try { c.OnDisabled(); } catch (Exception e) { Report(e); } }
                foreach (Component c in all)
                    if (c.m_Awoken && !c.m_Destroyed) { try { c.OnDestroyed(); } catch (Exception e) { Report(e); } }
                foreach (Component c in all) Forget(c);
                foreach (GameObject g in gos) g.m_Destroyed = true;
                Transform p = go.m_Transform.m_Parent;
                if (p != null) p.m_Children.Remove(go.m_Transform);
                s_Roots.Remove(go);
            }
            else if (comp != null)
            {
                if (comp is Transform) { Debug.LogError("Destroying the transform component is not allowed."); return; }
                if (comp.m_EnableCalled) { comp.m_EnableCalled = false; try { comp.OnDisabled(); } catch (Exception e) { Report(e); } }
                if (comp.m_Awoken) { try { comp.OnDestroyed(); } catch (Exception e) { Report(e); } }
                Forget(comp);
                comp.m_GameObject.m_Components.Remove(comp);
            }
            else o.m_Destroyed = true;
        }

        static void Gather(GameObject go, List<GameObject> gos, List<Component> all)
        {
            gos.Add(go);
            all.AddRange(go.m_Components);
            foreach (Transform t in go.m_Transform.m_Children) Gather(t.m_GameObject, gos, all);
        }

        static void Forget(Component c)
        {
            c.m_Destroyed = true;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null) { StopCoroutines(mb, null, null, null); CancelInvoke(mb, null); }
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (routine == null) { Debug.LogError("StartCoroutine: routine is null"); return null; }
            if (Object.IsNull(owner) || !owner.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + (Object.IsNull(owner) ? "null" : owner.name) + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { m_Owner = owner, m_Method = method, m_Routine = routine };
            co.m_Stack.Push(routine);
            s_Coroutines.Add(co);
            Step(co);
            return co;
        }

        // A coroutine that yielded another resumes as soon as that one finishes (or is stopped).
        static void Step(Coroutine co)
        {
            StepOnly(co);
            if (!co.m_Done || co.m_Waiters.Count == 0) return;
            Coroutine[] waiters = co.m_Waiters.ToArray();
            co.m_Waiters.Clear();
            foreach (Coroutine w in waiters) if (!w.m_Done && w.m_Wait == WaitChild) Step(w);
        }

        static void StepOnly(Coroutine co)
        {
            while (!co.m_Done)
            {
                if (Object.IsNull(co.m_Owner)) { co.m_Done = true; return; }
                IEnumerator top = co.m_Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e); co.m_Done = true; return; }
                if (co.m_Done) return;
                if (!more)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count == 0) co.m_Done = true;
                    continue;
                }
                object y = top.Current;
                co.m_Until = null;
                co.m_ResumeFrame = Time.frameCount + 1;
                if (y is IEnumerator) { co.m_Stack.Push((IEnumerator)y); continue; }
                if (y is WaitForSeconds) { co.m_Wait = WaitSeconds; co.m_ResumeTime = s_Time + ((WaitForSeconds)y).m_Seconds; }
                else if (y is WaitForEndOfFrame) { co.m_Wait = WaitEndOfFrame; co.m_ResumeFrame = s_EndOfFramePass || !inFrame ? Time.frameCount + 1 : Time.frameCount; }
                else if (y is WaitForFixedUpdate) { co.m_Wait = WaitFixed; co.m_FixedStep = s_FixedSteps; }
                else if (y is Coroutine && !((Coroutine)y).m_Done) { co.m_Wait = WaitChild; ((Coroutine)y).m_Waiters.Add(co); }
                else if (y is WWW) { WWW w = (WWW)y; co.m_Wait = WaitUntil; co.m_Until = () => w.isDone; }
                else if (y is YieldInstruction) { YieldInstruction yi = (YieldInstruction)y; co.m_Wait = WaitUntil; co.m_Until = () => yi.IsDone; }
                else co.m_Wait = WaitFrame;
                return;
            }
        }

        static bool Due(Coroutine co, int pass)
        {
            if (co.m_Done) return false;
            int frame = Time.frameCount;
            switch (co.m_Wait)
            {
                case WaitFrame: return pass == WaitFrame && frame >= co.m_ResumeFrame;
                case WaitSeconds: return pass == WaitFrame && frame >= co.m_ResumeFrame && s_Time >= co.m_ResumeTime - 1e-5;
                case WaitUntil: return pass == WaitFrame && frame >= co.m_ResumeFrame && co.m_Until();
                case WaitEndOfFrame: return pass == WaitEndOfFrame && frame >= co.m_ResumeFrame;
                case WaitFixed: return pass == WaitFixed && s_FixedSteps > co.m_FixedStep;
            }
            return false;
        }

        static void ResumeCoroutines(int pass)
        {
            for (int i = 0; i < s_Coroutines.Count; i++)
            {
                Coroutine co = s_Coroutines[i];
                bool due;
                try { due = Due(co, pass); } catch (Exception e) { Report(e); co.m_Done = true; continue; }
                if (due) Step(co);
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner, string method, IEnumerator routine, Coroutine which)
        {
            foreach (Coroutine co in s_Coroutines)
            {
                if (co.m_Done || co.m_Owner != owner && !ReferenceEquals(co.m_Owner, owner)) continue;
                if (method != null && co.m_Method != method) continue;
                if (routine != null && co.m_Routine != routine) continue;
                if (which != null && co != which) continue;
                co.m_Done = true;
                foreach (Coroutine w in co.m_Waiters) { w.m_Wait = WaitFrame; w.m_ResumeFrame = Time.frameCount + 1; }
                co.m_Waiters.Clear();
            }
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
        {
            s_Invokes.Add(new InvokeEntry { owner = owner, method = method, at = s_Time + Math.Max(0f, time), rate = rate, frame = Time.frameCount });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            foreach (InvokeEntry e in s_Invokes)
                if (ReferenceEquals(e.owner, owner) && (method == null || e.method == method)) e.dead = true;
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in s_Invokes.ToArray())
            {
                if (e.dead || Object.IsNull(e.owner)) { e.dead = true; continue; }
                if (Time.frameCount <= e.frame || s_Time < e.at - 1e-5) continue;
                if (e.rate > 0f) e.at += e.rate; else e.dead = true;
                MethodInfo m = Reflect.Message(e.owner.GetType(), e.method);
                if (m == null || m.GetParameters().Length != 0) { Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called."); e.dead = true; continue; }
                Reflect.Call(e.owner, m, null);
            }
            s_Invokes.RemoveAll(e => e.dead);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        /// <summary>
        /// This property is internal here, while Unity's Time.unscaledTime is public.
        /// </summary>
        internal static float unscaledTime { get; set; }
        public static float realtimeSinceStartup { get { return (float)PlayerLoop.s_Real; } }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
    }

    // Reflection helpers: script messages are looked up by name on the class and its bases, any visibility.
    static class Reflect
    {
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> s_Messages = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> s_Lifecycle = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static MethodInfo Find(Type type, string name, bool noArgs)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                MethodInfo best = null;
                foreach (MethodInfo m in t.GetMethods(Flags))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    int n = m.GetParameters().Length;
                    if (n == 0) return m;
                    if (!noArgs && n == 1 && best == null) best = m;
                }
                if (best != null) return best;
            }
            return null;
        }

        internal static MethodInfo Message(Type type, string name)
        {
            KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
            MethodInfo m;
            if (!s_Messages.TryGetValue(key, out m)) s_Messages[key] = m = Find(type, name, false);
            return m;
        }

        internal static MethodInfo Lifecycle(Type type, string name)
        {
            KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
            MethodInfo m;
            if (!s_Lifecycle.TryGetValue(key, out m)) s_Lifecycle[key] = m = Find(type, name, true);
            return m;
        }

        internal static Action Action(object target, string name)
        {
            MethodInfo m = Lifecycle(target.GetType(), name);
            if (m == null) return null;
            if (m.ReturnType == typeof(void)) return (Action)Delegate.CreateDelegate(typeof(Action), target, m);
            return () => m.Invoke(target, null);
        }

        internal static object Call(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (Exception e) { PlayerLoop.Report(e); return null; }
        }
    }
}
