// Stand-in for Unity's art where it is missing: blank placeholder GameObjects that supply what the code looks up on them.
//
// A GameObject flagged m_Placeholder (Resources sets it on a GameObject asset that has no view file; copies and the
// children made here keep it) answers lookups that would fail on missing art:
//   - Transform.Find/FindChild of a missing child creates a blank placeholder child of that name (each path step);
//   - GetComponent/GetComponentInChildren of a missing concrete component type adds it (on the object itself);
//   - a component added to it (before its Awake) gets every null serialized field (public or [SerializeField]) whose
//     type is GameObject, Transform or a concrete Component filled with a blank placeholder child named after the field
//     (holding that component); null arrays, lists and strings become empty. Children made for fields count one level
//     of depth; from depth 2 on fields are no longer filled, so it cannot recurse forever.
// RequireComponent and AddComponent(string) also live here.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    static class Placeholder
    {
        const int MaxFillDepth = 2;
        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

        internal static GameObject Child(GameObject parent, string name)
        {
            GameObject g = new GameObject(name);
            g.m_Placeholder = true;
            g.m_PlaceholderDepth = parent.m_PlaceholderDepth;
            g.m_Transform.SetParent(parent.m_Transform, false);
            return g;
        }

        internal static bool CanAdd(Type t)
        {
            return typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface && !t.ContainsGenericParameters && t != typeof(Component);
        }

        internal static void Fill(Component c)
        {
            GameObject go = c.m_GameObject;
            foreach (FieldInfo f in Serial.Fields(c.GetType()))
            {
                if (Serial.IsEngine(f.DeclaringType) || !Serial.Unity(f) || f.GetValue(c) != null) continue;
                Type t = f.FieldType;
                if (t == typeof(GameObject) || t == typeof(Transform) || CanAdd(t))
                {
                    if (go.m_PlaceholderDepth >= MaxFillDepth) continue;
                    GameObject child = Child(go, f.Name);
                    child.m_PlaceholderDepth = go.m_PlaceholderDepth + 1;
                    f.SetValue(c, t == typeof(GameObject) ? (object)child : t == typeof(Transform) ? (object)child.m_Transform : child.AddComponent(t));
                }
                else if (t == typeof(string) || t.IsArray || t.IsGenericType) f.SetValue(c, Serial.Empty(t, 7));
            }
        }

        /// <summary>Component types named by RequireComponent on the type or its bases.</summary>
        internal static IEnumerable<Type> Required(Type type)
        {
            foreach (object a in type.GetCustomAttributes(true))
            {
                Type at = a.GetType();
                if (at.Name != "RequireComponent" && at.Name != "RequireComponentAttribute") continue;
                foreach (FieldInfo f in at.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (f.FieldType == typeof(Type) && f.GetValue(a) != null) yield return (Type)f.GetValue(a);
                foreach (PropertyInfo p in at.GetProperties(BindingFlags.Instance | BindingFlags.Public))
                    if (p.PropertyType == typeof(Type) && p.GetIndexParameters().Length == 0 && p.GetValue(a, null) != null && at.GetField("<" + p.Name + ">k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic) == null)
                        yield return (Type)p.GetValue(a, null);
            }
        }

        internal static Type FindType(string name)
        {
            Type t;
            if (s_Types.TryGetValue(name, out t)) return t;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (Type x in types)
                    if (x != null && (x.FullName == name || x.Name == name) && typeof(Component).IsAssignableFrom(x)) { t = x; break; }
                if (t != null) break;
            }
            return s_Types[name] = t;
        }
    }
}
