// Stand-in for Unity's MonoBehaviour: script messages by reflection, coroutines and Invoke (run by PlayerLoop).
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        Action m_FixedUpdate, m_Update, m_LateUpdate, m_OnGUI;
        bool m_Bound;

        public Coroutine StartCoroutine(IEnumerator routine) { return PlayerLoop.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Reflect.Message(GetType(), methodName);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            object r = Reflect.Call(this, m, m.GetParameters().Length == 0 ? null : new object[] { value });
            return PlayerLoop.StartCoroutine(this, r as IEnumerator, methodName);
        }
        public void StopCoroutine(string methodName) { PlayerLoop.StopCoroutines(this, methodName, null, null); }
        public void StopCoroutine(IEnumerator routine) { if (routine != null) PlayerLoop.StopCoroutines(this, null, routine, null); }
        public void StopCoroutine(Coroutine routine) { if (routine != null) PlayerLoop.StopCoroutines(this, null, null, routine); }
        public void StopAllCoroutines() { PlayerLoop.StopCoroutines(this, null, null, null); }

        public void Invoke(string methodName, float time) { PlayerLoop.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { PlayerLoop.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { PlayerLoop.CancelInvoke(this, null); }
        public void CancelInvoke(string methodName) { PlayerLoop.CancelInvoke(this, methodName); }

        void Message(string name)
        {
            MethodInfo m = Reflect.Lifecycle(GetType(), name);
            if (m != null) Reflect.Call(this, m, null);
        }
        internal override void OnWake() { Message("Awake"); }
        internal override void OnEnabled() { Message("OnEnable"); }
        internal override void OnDisabled() { Message("OnDisable"); }
        internal override void OnDestroyed() { Message("OnDestroy"); }
        internal override void OnStart()
        {
            MethodInfo m = Reflect.Lifecycle(GetType(), "Start");
            if (m == null) return;
            IEnumerator e = Reflect.Call(this, m, null) as IEnumerator;
            if (e != null) StartCoroutine(e);
        }

        void Bind()
        {
            m_Bound = true;
            m_FixedUpdate = Reflect.Action(this, "FixedUpdate");
            m_Update = Reflect.Action(this, "Update");
            m_LateUpdate = Reflect.Action(this, "LateUpdate");
            m_OnGUI = Reflect.Action(this, "OnGUI");
        }
        internal override bool HasPhase(int phase)
        {
            if (!m_Bound) Bind();
            return (phase == PlayerLoop.FixedPhase ? m_FixedUpdate : phase == PlayerLoop.UpdatePhase ? m_Update : phase == PlayerLoop.LatePhase ? m_LateUpdate : phase == PlayerLoop.GuiPhase ? m_OnGUI : null) != null;
        }
        internal override void RunPhase(int phase)
        {
            Action a = phase == PlayerLoop.FixedPhase ? m_FixedUpdate : phase == PlayerLoop.UpdatePhase ? m_Update : phase == PlayerLoop.LatePhase ? m_LateUpdate : phase == PlayerLoop.GuiPhase ? m_OnGUI : null;
            if (a == null) return;
            try { a(); }
            catch (Exception e) { PlayerLoop.Report(e); }
        }
    }

    public class YieldInstruction
    {
        // Polled by the coroutine runner for any yielded instruction it has no special case for (see PlayerLoop.cs).
        internal virtual bool IsDone { get { return true; } }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        internal bool m_Done;
        internal AsyncOperation() { }
        public bool isDone { get { return m_Done; } }
        /// <summary>
        /// Progress only jumps from 0 to 1 when Finish is called, whereas Unity's AsyncOperation
        /// reports values in between while the operation runs.
        /// </summary>
        public float progress { get { return m_Done ? 1f : 0f; } }
        internal void Finish() { m_Done = true; }
        internal override bool IsDone { get { return m_Done; } }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal string m_Method;
        internal IEnumerator m_Routine;
        internal readonly System.Collections.Generic.Stack<IEnumerator> m_Stack = new System.Collections.Generic.Stack<IEnumerator>();
        internal bool m_Done;
        internal int m_Wait;          // PlayerLoop.Wait* kind
        internal int m_ResumeFrame;
        internal double m_ResumeTime;
        internal long m_FixedStep;
        internal Func<bool> m_Until;
        internal readonly System.Collections.Generic.List<Coroutine> m_Waiters = new System.Collections.Generic.List<Coroutine>();
        internal Coroutine() { }
        internal override bool IsDone { get { return m_Done; } }
    }
}
