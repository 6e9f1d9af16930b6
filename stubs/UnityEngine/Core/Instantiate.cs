// Stand-in for Unity's Instantiate: a deep copy of a GameObject hierarchy through the serialization rules.
//
// Copied: on engine components their state; on script components every instance field declared below MonoBehaviour,
// public or private (stand-ins keep their state in private fields), that is not [NonSerialized], static or readonly
// and whose type Unity can serialize (primitives, enums, strings, engine values, Object references, 1-D arrays and
// List<T> of those, [Serializable] classes/structs of the game, copied deeply up to depth 7). Other fields (dictionaries,
// delegates, plain classes...) keep what the class's own initialisers give. Object references that point inside the
// original hierarchy are re-pointed to the copies; null public arrays/lists/strings/[Serializable] objects come out
// empty as from Unity's serializer. Awake/OnEnable (and Start before the first Update) then run for the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    static class Cloner
    {
        internal sealed class RefEq : IEqualityComparer<Object>
        {
            public bool Equals(Object a, Object b) { return ReferenceEquals(a, b); }
            public int GetHashCode(Object o) { return RuntimeHelpers.GetHashCode(o); }
        }

        internal static GameObject CloneHierarchy(GameObject src, out Dictionary<Object, Object> map) { return CloneHierarchy(src, src.m_Transform.position, src.m_Transform.rotation, out map); }

        /// <summary>Copies src's hierarchy as a new scene root at the given pose, then wakes it.</summary>
        internal static GameObject CloneHierarchy(GameObject src, Vector3 position, Quaternion rotation, out Dictionary<Object, Object> map)
        {
            map = new Dictionary<Object, Object>(new RefEq());
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = Build(src, null, map, pairs);
            root.m_Name = src.m_Name + "(Clone)";
            root.m_Transform.m_LocalPosition = position;
            root.m_Transform.m_LocalRotation = rotation;
            foreach (KeyValuePair<Component, Component> p in pairs) CopyFields(p.Key, p.Value, map);
            root.m_Template = false;
            PlayerLoop.s_Roots.Add(root);
            PlayerLoop.RefreshTree(root);
            return root;
        }

        static GameObject Build(GameObject s, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject d = new GameObject(s.m_Name, true);
            d.tag = s.tag;
            d.layer = s.layer;
            d.m_ActiveSelf = s.m_ActiveSelf;
            d.m_Placeholder = s.m_Placeholder;
            d.m_PlaceholderDepth = s.m_PlaceholderDepth;
            Transform st = s.m_Transform, dt = d.m_Transform;
            dt.m_LocalPosition = st.m_LocalPosition;
            dt.m_LocalRotation = st.m_LocalRotation;
            dt.m_LocalScale = st.m_LocalScale;
            map[s] = d;
            map[st] = dt;
            if (parent != null)
            {
                d.m_Template = false;
                dt.m_Parent = parent;
                parent.m_Children.Add(dt);
            }
            foreach (Component c in s.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                Component n = (Component)Create(c.GetType());
                n.m_GameObject = d;
                d.m_Components.Add(n);
                map[c] = n;
                pairs.Add(new KeyValuePair<Component, Component>(c, n));
            }
            foreach (Transform child in st.m_Children) Build(child.m_GameObject, dt, map, pairs);
            return d;
        }

        static object Create(Type t)
        {
            if (t.IsValueType) return Activator.CreateInstance(t);
            return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : System.Runtime.Serialization.FormatterServices.GetUninitializedObject(t);
        }

        static void CopyFields(Component s, Component d, Dictionary<Object, Object> map)
        {
            if (s is Behaviour) ((Behaviour)d).m_Enabled = ((Behaviour)s).m_Enabled;
            foreach (FieldInfo f in Serial.Fields(s.GetType())) CopyField(f, s, d, map, 0);
        }

        // A null private field stays null; a null serialized one comes out as Unity's serializer makes it.
        static void CopyField(FieldInfo f, object from, object to, Dictionary<Object, Object> map, int depth)
        {
            object v = f.GetValue(from);
            f.SetValue(to, v == null && !Serial.Unity(f) ? null : Copy(v, f.FieldType, map, depth));
        }

        static object Copy(object v, Type declared, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return Serial.Empty(declared, depth);
            Object o = v as Object;
            if (o != null) { Object m; return map.TryGetValue(o, out m) ? m : o; }
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string) return v;
            if (t.IsArray)
            {
                Array a = (Array)v;
                Type et = t.GetElementType();
                Array n = Array.CreateInstance(et, a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(Copy(a.GetValue(i), et, map, depth + 1), i);
                return n;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type et = t.GetGenericArguments()[0];
                IList n = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) n.Add(Copy(e, et, map, depth + 1));
                return n;
            }
            if (Serial.IsEngine(t) || !Serial.Serializable(t)) return v;
            if (depth >= 7) return t.IsValueType ? v : null;
            object r = Create(t);
            foreach (FieldInfo f in Serial.Fields(t)) CopyField(f, v, r, map, depth + 1);
            return r;
        }
    }

    // Unity's serialization rules, shared by Instantiate and the placeholders.
    static class Serial
    {
        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();
        static readonly Assembly s_Engine = typeof(Object).Assembly;

        internal static bool IsEngine(Type t) { return t.Assembly == s_Engine; }

        internal static bool HasAttribute(MemberInfo m, string name)
        {
            foreach (object a in m.GetCustomAttributes(false)) if (a.GetType().Name == name || a.GetType().Name == name + "Attribute") return true;
            return false;
        }

        /// <summary>Copied fields of a component or [Serializable] type, base classes included, down to MonoBehaviour.</summary>
        internal static FieldInfo[] Fields(Type type)
        {
            FieldInfo[] r;
            if (s_Fields.TryGetValue(type, out r)) return r;
            List<FieldInfo> l = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Copyable(f)) l.Add(f);
            return s_Fields[type] = l.ToArray();
        }

        static bool Copyable(FieldInfo f)
        {
            if (f.IsStatic || f.IsLiteral || f.IsInitOnly || f.IsNotSerialized) return false;
            return IsEngine(f.DeclaringType) || Serializable(f.FieldType);
        }

        /// <summary>A field Unity itself serializes: public or [SerializeField].</summary>
        internal static bool Unity(FieldInfo f) { return f.IsPublic || HasAttribute(f, "SerializeField"); }

        internal static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsPointer) return false;
            if (t.IsArray) return t.GetArrayRank() == 1 && Element(t.GetElementType());
            if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Element(t.GetGenericArguments()[0]);
            if (IsEngine(t)) return true;
            if (t.Assembly == typeof(object).Assembly || t.IsAbstract) return false;
            return t.IsSerializable;
        }
        static bool Element(Type e) { return !e.IsArray && !(e.IsGenericType && e.GetGenericTypeDefinition() == typeof(List<>)) && Serializable(e); }

        /// <summary>What the serializer gives a null field: empty string/array/list, a fresh [Serializable] object.</summary>
        internal static object Empty(Type t, int depth)
        {
            if (t == typeof(string)) return string.Empty;
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
            if (depth < 7 && !t.IsValueType && !IsEngine(t) && !typeof(Object).IsAssignableFrom(t) && Serializable(t)
                && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return Activator.CreateInstance(t, true);
            return null;
        }
    }
}
