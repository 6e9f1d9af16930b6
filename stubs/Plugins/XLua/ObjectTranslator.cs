// Stand-in for xLua's ObjectTranslator: C# values to Lua values and back; C# objects live in Lua as userdata.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using UnityEngine;
using XLua.LuaDLL;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua
{
    public class ObjectTranslator
    {
        readonly LuaEnv luaEnv;
        readonly List<object> objects = new List<object>();
        readonly Stack<int> freeSlots = new Stack<int>();
        readonly Dictionary<object, int> reverseMap = new Dictionary<object, int>(new IdentityComparer());
        internal readonly Dictionary<Type, int> typeMetas = new Dictionary<Type, int>();
        readonly int cacheRef, genericMetaRef;
        internal readonly int indexRef, newIndexRef;
        const BindingFlags Members = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

        // Reference objects and enum values keep one userdata each (so == works in Lua); structs get a fresh one.
        class IdentityComparer : IEqualityComparer<object>
        {
            public new bool Equals(object x, object y) { return x is Enum ? x.Equals(y) : ReferenceEquals(x, y); }
            public int GetHashCode(object o) { return o is Enum ? o.GetHashCode() : RuntimeHelpers.GetHashCode(o); }
        }

        public ObjectTranslator(LuaEnv luaenv, IntPtr L)
        {
            luaEnv = luaenv;
            LuaAPI.lua_createtable(L, 0, 0);
            LuaAPI.lua_createtable(L, 0, 1);
            LuaAPI.lua_pushstring(L, "v");
            LuaAPI.lua_setfield(L, -2, "__mode");
            LuaAPI.lua_setmetatable(L, -2);
            cacheRef = LuaAPI.luaL_ref(L, LuaAPI.LUA_REGISTRYINDEX);
            LuaAPI.lua_pushstdcallcfunction(L, ReflectIndex);
            indexRef = LuaAPI.luaL_ref(L, LuaAPI.LUA_REGISTRYINDEX);
            LuaAPI.lua_pushstdcallcfunction(L, ReflectNewIndex);
            newIndexRef = LuaAPI.luaL_ref(L, LuaAPI.LUA_REGISTRYINDEX);
            LuaAPI.lua_createtable(L, 0, 6);
            LuaAPI.lua_getref(L, indexRef);
            LuaAPI.lua_setfield(L, -2, "__index");
            LuaAPI.lua_getref(L, newIndexRef);
            LuaAPI.lua_setfield(L, -2, "__newindex");
            SetupMeta(L, -1);
            genericMetaRef = LuaAPI.luaL_ref(L, LuaAPI.LUA_REGISTRYINDEX);
        }

        // Marks a metatable as one of C# objects and gives it the collection and tostring hooks.
        internal void SetupMeta(IntPtr L, int meta)
        {
            meta = LuaAPI.lua_absindex(L, meta);
            LuaAPI.lua_pushboolean(L, true);
            LuaAPI.lua_setfield(L, meta, "__csobj");
            LuaAPI.lua_pushrawcfunction(L, Gc);
            LuaAPI.lua_setfield(L, meta, "__gc");
            LuaAPI.lua_pushstdcallcfunction(L, ToStr);
            LuaAPI.lua_setfield(L, meta, "__tostring");
        }

        public void PushAny(IntPtr L, object o)
        {
            if (o == null) { LuaAPI.lua_pushnil(L); return; }
            if (!(o is Enum))
                switch (Type.GetTypeCode(o.GetType()))
                {
                    case TypeCode.Boolean: LuaAPI.lua_pushboolean(L, (bool)o); return;
                    case TypeCode.Char: case TypeCode.SByte: case TypeCode.Byte: case TypeCode.Int16:
                    case TypeCode.UInt16: case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64:
                        LuaAPI.lua_pushinteger(L, Convert.ToInt64(o)); return;
                    case TypeCode.UInt64: LuaAPI.lua_pushinteger(L, unchecked((long)(ulong)o)); return;
                    case TypeCode.Single: case TypeCode.Double: LuaAPI.lua_pushnumber(L, Convert.ToDouble(o)); return;
                    case TypeCode.String: LuaAPI.lua_pushstring(L, (string)o); return;
                }
            byte[] bytes = o as byte[];
            if (bytes != null) { LuaAPI.lua_pushbytes(L, bytes); return; }
            LuaTable table = o as LuaTable;
            if (table != null) { LuaAPI.lua_getref(L, table.luaReference); return; }
            Delegate d = o as Delegate;
            DelegateBridgeBase bridge = (d != null ? d.Target : o) as DelegateBridgeBase;
            if (bridge != null) { LuaAPI.lua_getref(L, bridge.luaReference); return; }
            PushObject(L, o);
        }

        public void Push(IntPtr L, object o) { PushAny(L, o); }
        public void PushDecimal(IntPtr L, decimal v) { PushObject(L, v); }
        public void PushUnityEngineVector2(IntPtr L, Vector2 v) { PushObject(L, v); }
        public void PushUnityEngineVector3(IntPtr L, Vector3 v) { PushObject(L, v); }
        public void PushUnityEngineQuaternion(IntPtr L, Quaternion v) { PushObject(L, v); }
        public void PushUnityEngineColor(IntPtr L, Color v) { PushObject(L, v); }
        public void PushUnityEngineBounds(IntPtr L, Bounds v) { PushObject(L, v); }

        void PushObject(IntPtr L, object o)
        {
            bool cached = !o.GetType().IsValueType || o is Enum;
            int slot;
            LuaAPI.lua_getref(L, cacheRef);
            if (cached && reverseMap.TryGetValue(o, out slot))
            {
                if (LuaAPI.lua_rawgeti(L, -1, slot) != (int)LuaTypes.LUA_TNIL) { LuaAPI.lua_remove(L, -2); return; }
                LuaAPI.lua_settop(L, -2);
            }
            if (freeSlots.Count > 0) { slot = freeSlots.Pop(); objects[slot] = o; }
            else { slot = objects.Count; objects.Add(o); }
            Marshal.WriteInt32(LuaAPI.lua_newuserdata(L, (UIntPtr)4), slot);
            int meta = genericMetaRef, found;
            for (Type t = o.GetType(); t != null; t = t.BaseType)
                if (typeMetas.TryGetValue(t, out found)) { meta = found; break; }
            LuaAPI.lua_getref(L, meta);
            LuaAPI.lua_setmetatable(L, -2);
            if (cached)
            {
                reverseMap[o] = slot;
                LuaAPI.lua_pushvalue(L, -1);
                LuaAPI.lua_rawseti(L, -3, slot);
            }
            LuaAPI.lua_remove(L, -2);
        }

        int Slot(IntPtr L, int idx)
        {
            if (LuaAPI.lua_type(L, idx) != LuaTypes.LUA_TUSERDATA || LuaAPI.lua_getmetatable(L, idx) == 0) return -1;
            LuaAPI.lua_getfield(L, -1, "__csobj");
            bool ours = LuaAPI.lua_toboolean(L, -1);
            LuaAPI.lua_settop(L, -3);
            return ours ? Marshal.ReadInt32(LuaAPI.lua_touserdata(L, idx)) : -1;
        }

        public object FastGetCSObj(IntPtr L, int idx)
        {
            int slot = Slot(L, idx);
            return slot >= 0 ? objects[slot] : null;
        }

        // Writes a changed struct back into the userdata it came from.
        public void Update(IntPtr L, int idx, object obj)
        {
            int slot = Slot(L, idx);
            if (slot >= 0) objects[slot] = obj;
        }

        public void Get<T>(IntPtr L, int idx, out T v)
        {
            v = (T)GetObject(L, idx, typeof(T));
        }

        public object GetObject(IntPtr L, int idx, Type type)
        {
            idx = LuaAPI.lua_absindex(L, idx);
            Type t = Nullable.GetUnderlyingType(type) ?? type;
            switch (LuaAPI.lua_type(L, idx))
            {
                case LuaTypes.LUA_TBOOLEAN: return LuaAPI.lua_toboolean(L, idx);
                case LuaTypes.LUA_TNUMBER:
                    object n = LuaAPI.lua_isinteger(L, idx) != 0 ? (object)LuaAPI.lua_tointegerx(L, idx, IntPtr.Zero) : LuaAPI.lua_tonumber(L, idx);
                    if (t.IsEnum) return Enum.ToObject(t, Convert.ToInt64(n));
                    if (t == typeof(object)) return n is long && (long)n >= int.MinValue && (long)n <= int.MaxValue ? (int)(long)n : n;
                    if (t == typeof(string)) return LuaAPI.lua_tostring(L, idx);
                    return t.IsPrimitive || t == typeof(decimal) ? Convert.ChangeType(n, t) : n;
                case LuaTypes.LUA_TSTRING:
                    return t == typeof(byte[]) ? (object)LuaAPI.lua_tobytes(L, idx) : LuaAPI.lua_tostring(L, idx);
                case LuaTypes.LUA_TUSERDATA: return FastGetCSObj(L, idx);
                case LuaTypes.LUA_TTABLE: return TableTo(L, idx, t);
                case LuaTypes.LUA_TFUNCTION:
                    if (typeof(Delegate).IsAssignableFrom(t)) return GetDelegate(L, idx, t);
                    return new DelegateBridge(Ref(L, idx), luaEnv);
                case LuaTypes.LUA_TNIL: case LuaTypes.LUA_TNONE:
                    return type.IsValueType && type == t ? Activator.CreateInstance(t) : null;
            }
            return null;
        }

        int Ref(IntPtr L, int idx)
        {
            LuaAPI.lua_pushvalue(L, idx);
            return LuaAPI.luaL_ref(L, LuaAPI.LUA_REGISTRYINDEX);
        }

        // A table becomes a LuaTable, or is copied into an array, list, dictionary or object with the same fields.
        object TableTo(IntPtr L, int idx, Type t)
        {
            if (t == typeof(object) || t == typeof(LuaTable)) return new LuaTable(Ref(L, idx));
            if (t.IsArray || t.IsInterface || t.IsAbstract)
            {
                Type e = t.IsArray ? t.GetElementType() : t.IsGenericType ? t.GetGenericArguments()[0] : typeof(object);
                int len = (int)LuaAPI.lua_rawlen(L, idx);
                Array a = Array.CreateInstance(e, len);
                for (int i = 0; i < len; i++) { LuaAPI.lua_rawgeti(L, idx, i + 1); a.SetValue(GetObject(L, -1, e), i); LuaAPI.lua_settop(L, -2); }
                return t.IsInstanceOfType(a) ? a : null;
            }
            object o = Activator.CreateInstance(t);
            IDictionary dict = o as IDictionary;
            IList list = o as IList;
            Type[] ga = t.IsGenericType ? t.GetGenericArguments() : new[] { typeof(object), typeof(object) };
            if (dict != null)
            {
                LuaAPI.lua_pushnil(L);
                while (LuaAPI.lua_next(L, idx) != 0)
                {
                    dict[GetObject(L, -2, ga[0])] = GetObject(L, -1, ga[ga.Length - 1]);
                    LuaAPI.lua_settop(L, -2);
                }
            }
            else if (list != null)
            {
                int len = (int)LuaAPI.lua_rawlen(L, idx);
                for (int i = 1; i <= len; i++) { LuaAPI.lua_rawgeti(L, idx, i); list.Add(GetObject(L, -1, ga[0])); LuaAPI.lua_settop(L, -2); }
            }
            else
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (LuaAPI.lua_getfield(L, idx, f.Name) != (int)LuaTypes.LUA_TNIL) f.SetValue(o, GetObject(L, -1, f.FieldType));
                    LuaAPI.lua_settop(L, -2);
                }
                foreach (PropertyInfo p in t.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (!p.CanWrite || p.GetIndexParameters().Length > 0) continue;
                    if (LuaAPI.lua_getfield(L, idx, p.Name) != (int)LuaTypes.LUA_TNIL) p.SetValue(o, GetObject(L, -1, p.PropertyType), null);
                    LuaAPI.lua_settop(L, -2);
                }
            }
            return o;
        }

        public bool Assignable<T>(IntPtr L, int idx) { return Assignable(L, idx, typeof(T)); }

        bool Assignable(IntPtr L, int idx, Type type)
        {
            Type t = Nullable.GetUnderlyingType(type) ?? type;
            if (t == typeof(object)) return true;
            switch (LuaAPI.lua_type(L, idx))
            {
                case LuaTypes.LUA_TNIL: case LuaTypes.LUA_TNONE: return !type.IsValueType || type != t;
                case LuaTypes.LUA_TBOOLEAN: return t == typeof(bool);
                case LuaTypes.LUA_TNUMBER: return t.IsEnum || (t.IsPrimitive && t != typeof(bool)) || t == typeof(decimal);
                case LuaTypes.LUA_TSTRING: return t == typeof(string) || t == typeof(byte[]);
                case LuaTypes.LUA_TUSERDATA: return t.IsInstanceOfType(FastGetCSObj(L, idx));
                case LuaTypes.LUA_TTABLE: return t == typeof(LuaTable) || t.IsArray || (!t.IsAbstract && !t.IsInterface && (t.IsValueType || t.GetConstructor(Type.EmptyTypes) != null));
                case LuaTypes.LUA_TFUNCTION: return typeof(Delegate).IsAssignableFrom(t) || typeof(DelegateBridgeBase).IsAssignableFrom(t);
            }
            return false;
        }

        public T GetDelegate<T>(IntPtr L, int idx) where T : class
        {
            return (T)(object)GetDelegate(L, idx, typeof(T));
        }

        Delegate GetDelegate(IntPtr L, int idx, Type type)
        {
            switch (LuaAPI.lua_type(L, idx))
            {
                case LuaTypes.LUA_TUSERDATA: return FastGetCSObj(L, idx) as Delegate;
                case LuaTypes.LUA_TFUNCTION: return new DelegateBridge(Ref(L, idx), luaEnv).GetDelegateByType(type);
            }
            return null;
        }

        // __gc of every C# object userdata: the slot is freed for reuse.
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int Gc(IntPtr L)
        {
            try
            {
                ObjectTranslator tr = ObjectTranslatorPool.Instance.Find(L);
                int slot = Marshal.ReadInt32(LuaAPI.lua_touserdata(L, 1));
                object o = tr.objects[slot];
                int cur;
                if (o != null && tr.reverseMap.TryGetValue(o, out cur) && cur == slot) tr.reverseMap.Remove(o);
                tr.objects[slot] = null;
                tr.freeSlots.Push(slot);
            }
            catch (Exception) { }
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int ToStr(IntPtr L)
        {
            try
            {
                object o = ObjectTranslatorPool.Instance.Find(L).FastGetCSObj(L, 1);
                // This gives only ToString(), or "null" for a missing object. xLua's __tostring
                // appends a colon and the object's hash code, and gives <invalid c# object> when
                // none is found.
                LuaAPI.lua_pushstring(L, o == null ? "null" : o.ToString());
                return 1;
            }
            catch (Exception e) { return LuaAPI.luaL_error(L, "c# exception:" + e); }
        }

        // __index of objects whose type registered no wrap: fields, properties, methods and list items by reflection.
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int ReflectIndex(IntPtr L)
        {
            try
            {
                ObjectTranslator tr = ObjectTranslatorPool.Instance.Find(L);
                object o = tr.FastGetCSObj(L, 1);
                if (o == null) return LuaAPI.luaL_error(L, "indexing a C# object that is gone");
                if (LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER && o is IList)
                {
                    tr.PushAny(L, ((IList)o)[LuaAPI.xlua_tointeger(L, 2)]);
                    return 1;
                }
                string name = LuaAPI.lua_tostring(L, 2);
                Type t = o.GetType();
                FieldInfo f = t.GetField(name, Members);
                if (f != null) { tr.PushAny(L, f.GetValue(o)); return 1; }
                PropertyInfo p = Property(t, name);
                if (p != null && p.CanRead) { tr.PushAny(L, p.GetValue(o, null)); return 1; }
                if (t.GetMember(name, MemberTypes.Method, Members).Length > 0)
                {
                    LuaAPI.lua_getfield(L, LuaAPI.LUA_REGISTRYINDEX, "xlua.method");
                    LuaAPI.lua_pushrawcfunction(L, CallMethod);
                    LuaAPI.lua_pushstring(L, name);
                    LuaAPI.lua_call(L, 2, 1);
                    return 1;
                }
                LuaAPI.lua_pushnil(L);
                return 1;
            }
            catch (Exception e) { return LuaAPI.luaL_error(L, "c# exception:" + e); }
        }

        static PropertyInfo Property(Type t, string name)
        {
            foreach (PropertyInfo p in t.GetProperties(Members))
                if (p.Name == name && p.GetIndexParameters().Length == 0) return p;
            return null;
        }

        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int ReflectNewIndex(IntPtr L)
        {
            try
            {
                ObjectTranslator tr = ObjectTranslatorPool.Instance.Find(L);
                object o = tr.FastGetCSObj(L, 1);
                string name = LuaAPI.lua_tostring(L, 2);
                Type t = o == null ? null : o.GetType();
                FieldInfo f = t == null ? null : t.GetField(name, Members);
                PropertyInfo p = t == null || f != null ? null : Property(t, name);
                if (f != null) f.SetValue(o, tr.GetObject(L, 3, f.FieldType));
                else if (p != null && p.CanWrite) p.SetValue(o, tr.GetObject(L, 3, p.PropertyType), null);
                else return LuaAPI.luaL_error(L, "no field or property " + name + " to set on " + t);
                return 0;
            }
            catch (Exception e) { return LuaAPI.luaL_error(L, "c# exception:" + e); }
        }

        // Called as (name, self, args...): the overload whose parameters take the arguments is invoked.
        [MonoPInvokeCallback(typeof(lua_CSFunction))]
        static int CallMethod(IntPtr L)
        {
            try
            {
                ObjectTranslator tr = ObjectTranslatorPool.Instance.Find(L);
                string name = LuaAPI.lua_tostring(L, 1);
                object o = tr.FastGetCSObj(L, 2);
                if (o == null) return LuaAPI.luaL_error(L, "call " + name + " with ':' on a C# object");
                int argc = LuaAPI.lua_gettop(L) - 2;
                foreach (MethodInfo m in o.GetType().GetMethods(Members))
                {
                    if (m.Name != name || m.ContainsGenericParameters) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    // Only overloads with exactly as many parameters as arguments are tried, and
                    // out or ref values are never handed back. xLua's method calls also fill
                    // default and params parameters and return out and ref values as extra
                    // results.
                    if (ps.Length != argc) continue;
                    bool fits = true;
                    for (int i = 0; i < argc && fits; i++) fits = tr.Assignable(L, i + 3, ps[i].ParameterType);
                    if (!fits) continue;
                    object[] args = new object[argc];
                    for (int i = 0; i < argc; i++) args[i] = tr.GetObject(L, i + 3, ps[i].ParameterType);
                    object ret = m.Invoke(m.IsStatic ? null : o, args);
                    if (m.ReturnType == typeof(void)) return 0;
                    tr.PushAny(L, ret);
                    return 1;
                }
                return LuaAPI.luaL_error(L, "invalid arguments to " + o.GetType() + "." + name);
            }
            catch (Exception e) { return LuaAPI.luaL_error(L, "c# exception:" + (e is TargetInvocationException ? e.InnerException : e)); }
        }
    }

    public class ObjectTranslatorPool
    {
        static readonly ObjectTranslatorPool instance = new ObjectTranslatorPool();
        readonly Dictionary<IntPtr, ObjectTranslator> translators = new Dictionary<IntPtr, ObjectTranslator>();
        public static ObjectTranslatorPool Instance { get { return instance; } }

        internal void Add(IntPtr L, ObjectTranslator tr) { lock (translators) translators[L] = tr; }
        internal void Remove(IntPtr L) { lock (translators) translators.Remove(L); }

        // A coroutine has its own lua_State: it is looked up through its main thread.
        public ObjectTranslator Find(IntPtr L)
        {
            ObjectTranslator tr;
            lock (translators)
            {
                if (translators.TryGetValue(L, out tr)) return tr;
                LuaAPI.lua_rawgeti(L, LuaAPI.LUA_REGISTRYINDEX, 1);
                IntPtr main = LuaAPI.lua_tothread(L, -1);
                LuaAPI.lua_settop(L, -2);
                translators.TryGetValue(main, out tr);
                return tr;
            }
        }
    }
}
