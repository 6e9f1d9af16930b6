// Stand-in for Unity's GameObject: components, activation, tags/layers, Find, messages; placeholder lookups (see Placeholder.cs).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal bool m_Template;      // root of an asset (prefab/view): not in the scene, nothing wakes
        internal bool m_DontDestroy;   // root kept when a level is loaded
        internal bool m_Placeholder;   // blank stand-in for missing art: missing children/components are supplied
        internal int m_PlaceholderDepth;
        string m_Tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool template)
        {
            m_Name = name;
            m_Template = template;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            if (!template) PlayerLoop.s_Roots.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return m_Transform; } }
        /// <summary>
        /// Any string is stored and null becomes Untagged, where Unity throws a UnityException for
        /// a tag that is not defined in its tag list.
        /// </summary>
        public string tag { get { return m_Tag; } set { m_Tag = value ?? "Untagged"; } }
        /// <summary>
        /// Any int is kept, where Unity accepts only layers 0 to 31 and logs an error for any other
        /// value.
        /// </summary>
        public int layer { get; set; }
        public bool activeSelf { get { return m_ActiveSelf; } }
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_Transform; t != null; t = t.m_Parent) if (!t.m_GameObject.m_ActiveSelf) return false;
                return true;
            }
        }
        internal bool InScene { get { return !m_Destroyed && !m_Transform.Root().m_GameObject.m_Template; } }
        internal bool Live { get { return InScene && activeInHierarchy; } }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            PlayerLoop.RefreshTree(this);
        }
        public void SetActiveRecursively(bool state)
        {
            foreach (Transform t in m_Transform.m_Children.ToArray()) t.m_GameObject.SetActiveRecursively(state);
            SetActive(state);
        }

        /// <summary>
        /// A plain string comparison with no check on the tag, where Unity also logs an error when
        /// the tag is not defined.
        /// </summary>
        public bool CompareTag(string tag) { return m_Tag == tag; }

        // ---- components ----
        public Component AddComponent(Type componentType)
        {
            if (m_Destroyed) throw new MissingReferenceException("The object of type 'GameObject' has been destroyed.");
            if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
            {
                Debug.LogError("AddComponent asking for invalid type " + componentType);
                return null;
            }
            if (componentType == typeof(Transform)) return m_Transform;
            foreach (Type req in Placeholder.Required(componentType))
                if (GetComponentDirect(req) == null && !req.IsAbstract) AddComponent(req);
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            if (m_Placeholder) Placeholder.Fill(c);
            if (Live) PlayerLoop.Wake(c);
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(string className) { return AddComponent(Placeholder.FindType(className)); }

        internal Component GetComponentDirect(Type type)
        {
            foreach (Component c in m_Components) if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
            return null;
        }

        public Component GetComponent(Type type)
        {
            Component c = GetComponentDirect(type);
            if (c == null && m_Placeholder && Placeholder.CanAdd(type)) c = AddComponent(type);
            return c;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        internal Component[] GetComponents(Type type)
        {
            List<Component> l = new List<Component>();
            Collect(type, l, false, false);
            return l.ToArray();
        }
        public T[] GetComponents<T>() { return Cast<T>(GetComponents(typeof(T))); }

        internal Component GetComponentInChildren(Type type, bool includeInactive)
        {
            Component c = FindInChildren(type, includeInactive);
            if (c == null && m_Placeholder && Placeholder.CanAdd(type)) c = AddComponent(type);
            return c;
        }
        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T), false); }

        Component FindInChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return null;
            Component c = GetComponentDirect(type);
            if (c != null) return c;
            foreach (Transform t in m_Transform.m_Children)
            {
                c = t.m_GameObject.FindInChildren(type, includeInactive);
                if (c != null) return c;
            }
            return null;
        }

        internal Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            List<Component> l = new List<Component>();
            Collect(type, l, true, includeInactive);
            return l.ToArray();
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return Cast<T>(GetComponentsInChildren(typeof(T), includeInactive)); }

        void Collect(Type type, List<Component> l, bool children, bool includeInactive)
        {
            if (children && !includeInactive && !activeInHierarchy) return;
            foreach (Component c in m_Components) if (type.IsInstanceOfType(c) && !c.m_Destroyed) l.Add(c);
            if (children) foreach (Transform t in m_Transform.m_Children) t.m_GameObject.Collect(type, l, true, includeInactive);
        }

        internal Component GetComponentInParent(Type type)
        {
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                if (!t.m_GameObject.activeInHierarchy) continue;
                Component c = t.m_GameObject.GetComponentDirect(type);
                if (c != null) return c;
            }
            return null;
        }
        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

        static T[] Cast<T>(Component[] cs)
        {
            T[] r = new T[cs.Length];
            for (int i = 0; i < cs.Length; i++) r[i] = (T)(object)cs[i];
            return r;
        }

        // ---- 4.x shortcuts ----
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

        // ---- find ----
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            bool rooted = name.StartsWith("/");
            string path = rooted ? name.Substring(1) : name;
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash), rest = slash < 0 ? null : path.Substring(slash + 1);
            foreach (GameObject root in PlayerLoop.s_Roots.ToArray())
            {
                if (root.m_Destroyed) continue;
                GameObject g = FindByPath(root, first, rest, rooted);
                if (g != null) return g;
            }
            return null;
        }
        static GameObject FindByPath(GameObject go, string first, string rest, bool rootOnly)
        {
            if (!go.m_ActiveSelf) return null;
            if (go.m_Name == first)
            {
                if (rest == null) return go;
                Transform t = go.m_Transform.FindPath(rest, false);
                if (t != null && t.m_GameObject.activeInHierarchy) return t.m_GameObject;
            }
            if (rootOnly) return null;
            foreach (Transform t in go.m_Transform.m_Children)
            {
                GameObject g = FindByPath(t.m_GameObject, first, rest, false);
                if (g != null) return g;
            }
            return null;
        }

        /// <summary>
        /// A tag that is not defined gives null here, unlike Unity, which throws a UnityException.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (Object o in PlayerLoop.SceneObjects(typeof(GameObject), false)) if (((GameObject)o).m_Tag == tag) return (GameObject)o;
            return null;
        }
        /// <summary>
        /// A tag that is not defined gives an empty array here, unlike Unity, which throws a
        /// UnityException.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> l = new List<GameObject>();
            foreach (Object o in PlayerLoop.SceneObjects(typeof(GameObject), false)) if (((GameObject)o).m_Tag == tag) l.Add((GameObject)o);
            return l.ToArray();
        }

        // ---- messages ----
        public void SendMessage(string methodName) { Messages.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { Messages.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { Messages.Send(this, methodName, value, true, options); }
        public void SendMessage(string methodName, SendMessageOptions options) { Messages.Send(this, methodName, null, false, options); }
        public void BroadcastMessage(string methodName) { Messages.Broadcast(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { Messages.Broadcast(this, methodName, parameter, true, options); }
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }

    // SendMessage/BroadcastMessage: every MonoBehaviour on the object that has the method gets it (disabled ones too).
    static class Messages
    {
        internal static void Send(GameObject go, string method, object value, bool hasValue, SendMessageOptions options)
        {
            if (Object.IsNull(go)) return;
            bool found = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.m_Destroyed) continue;
                MethodInfo m = Reflect.Message(mb.GetType(), method);
                if (m == null) continue;
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length > 1) continue;
                found = true;
                Reflect.Call(mb, m, ps.Length == 0 ? null : new object[] { hasValue ? value : null });
            }
            if (!found && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + method + " has no receiver!");
        }

        internal static void Broadcast(GameObject go, string method, object value, bool hasValue, SendMessageOptions options)
        {
            if (Object.IsNull(go)) return;
            List<GameObject> all = new List<GameObject>();
            Gather(go, all);
            bool any = false;
            foreach (GameObject g in all)
                foreach (Component c in g.m_Components)
                    if (c is MonoBehaviour && Reflect.Message(c.GetType(), method) != null) any = true;
            foreach (GameObject g in all) Send(g, method, value, hasValue, SendMessageOptions.DontRequireReceiver);
            if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + method + " has no receiver!");
        }

        static void Gather(GameObject go, List<GameObject> all)
        {
            if (!go.activeInHierarchy) return;
            all.Add(go);
            foreach (Transform t in go.m_Transform.m_Children) Gather(t.m_GameObject, all);
        }
    }
}
