// Stand-in for xLua's Utils: the registration calls of generated wraps (object metatables and class tables).
using System;
using XLua.LuaDLL;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua
{
    public static class Utils
    {
        // Pushes the metatable, method, getter and setter tables of a type's objects (-4 .. -1).
        public static void BeginObjectRegister(Type type, IntPtr L, ObjectTranslator translator, int meta_count, int method_count, int getter_count, int setter_count, int type_id = -1)
        {
            // This stub always makes a new plain table and ignores type, translator and type_id,
            // unlike xLua, which reuses or creates the metatable registered under the type's full
            // name and puts its tag, __gc and __tostring in it here.
            LuaAPI.lua_createtable(L, 0, meta_count + 4);
            LuaAPI.lua_createtable(L, 0, method_count);
            LuaAPI.lua_createtable(L, 0, getter_count);
            LuaAPI.lua_createtable(L, 0, setter_count);
        }

        public static void RegisterFunc(IntPtr L, int idx, string name, lua_CSFunction func)
        {
            idx = LuaAPI.lua_absindex(L, idx);
            LuaAPI.lua_pushstdcallcfunction(L, func);
            LuaAPI.lua_setfield(L, idx, name);
        }

        public static void RegisterObject(IntPtr L, ObjectTranslator translator, int idx, string name, object obj)
        {
            idx = LuaAPI.lua_absindex(L, idx);
            translator.PushAny(L, obj);
            LuaAPI.lua_setfield(L, idx, name);
        }

        // Members not in the tables fall back to csIndexer/csNewIndexer, else to reflection.
        public static void EndObjectRegister(Type type, IntPtr L, ObjectTranslator translator, lua_CSFunction csIndexer, lua_CSFunction csNewIndexer, Type base_type, lua_CSFunction arrayIndexer, lua_CSFunction arrayNewIndexer)
        {
            int top = LuaAPI.lua_gettop(L), meta = top - 3;
            // base_type, arrayIndexer and arrayNewIndexer are ignored in this stub, unlike xLua,
            // whose indexers use them to reach base-class members and array elements.
            LuaAPI.lua_getfield(L, LuaAPI.LUA_REGISTRYINDEX, "xlua.index");
            LuaAPI.lua_pushvalue(L, top - 2);
            LuaAPI.lua_pushvalue(L, top - 1);
            PushFallback(L, csIndexer, translator.indexRef);
            LuaAPI.lua_call(L, 3, 1);
            LuaAPI.lua_setfield(L, meta, "__index");
            LuaAPI.lua_getfield(L, LuaAPI.LUA_REGISTRYINDEX, "xlua.newindex");
            LuaAPI.lua_pushvalue(L, top);
            PushFallback(L, csNewIndexer, translator.newIndexRef);
            LuaAPI.lua_pushboolean(L, false);
            LuaAPI.lua_call(L, 3, 1);
            LuaAPI.lua_setfield(L, meta, "__newindex");
            translator.SetupMeta(L, meta);
            LuaAPI.lua_pushvalue(L, meta);
            translator.typeMetas[type] = LuaAPI.luaL_ref(L, LuaAPI.LUA_REGISTRYINDEX);
            LuaAPI.lua_settop(L, top - 4);
        }

        static void PushFallback(IntPtr L, lua_CSFunction fn, int reflectionRef)
        {
            if (fn != null) LuaAPI.lua_pushstdcallcfunction(L, fn);
            else LuaAPI.lua_getref(L, reflectionRef);
        }

        // Pushes the class table, its metatable (called: creator), static getters and setters (-4 .. -1).
        public static void BeginClassRegister(Type type, IntPtr L, lua_CSFunction creator, int class_field_count, int static_getter_count, int static_setter_count)
        {
            // The class table stays empty here, unlike xLua, which stores the type itself in it as
            // UnderlyingSystemType.
            LuaAPI.lua_createtable(L, 0, class_field_count);
            LuaAPI.lua_createtable(L, 0, 3);
            if (creator != null)
            {
                LuaAPI.lua_pushstdcallcfunction(L, creator);
                LuaAPI.lua_setfield(L, -2, "__call");
            }
            LuaAPI.lua_createtable(L, 0, static_getter_count);
            LuaAPI.lua_createtable(L, 0, static_setter_count);
        }

        // Finishes the class table and publishes it as CS.<namespace>.<name>.
        public static void EndClassRegister(Type type, IntPtr L, ObjectTranslator translator)
        {
            int top = LuaAPI.lua_gettop(L), cls = top - 3, meta = top - 2;
            LuaAPI.lua_getfield(L, LuaAPI.LUA_REGISTRYINDEX, "xlua.index");
            LuaAPI.lua_pushnil(L);
            LuaAPI.lua_pushvalue(L, top - 1);
            LuaAPI.lua_pushnil(L);
            LuaAPI.lua_call(L, 3, 1);
            LuaAPI.lua_setfield(L, meta, "__index");
            LuaAPI.lua_getfield(L, LuaAPI.LUA_REGISTRYINDEX, "xlua.newindex");
            LuaAPI.lua_pushvalue(L, top);
            LuaAPI.lua_pushnil(L);
            LuaAPI.lua_pushboolean(L, true);
            LuaAPI.lua_call(L, 3, 1);
            LuaAPI.lua_setfield(L, meta, "__newindex");
            LuaAPI.lua_pushvalue(L, meta);
            LuaAPI.lua_setmetatable(L, cls);
            if (LuaAPI.lua_getglobal(L, "CS") != (int)LuaTypes.LUA_TTABLE)
            {
                LuaAPI.lua_settop(L, -2);
                LuaAPI.lua_createtable(L, 0, 0);
                LuaAPI.lua_pushvalue(L, -1);
                LuaAPI.lua_setglobal(L, "CS");
            }
            string[] path = type.FullName.Replace('+', '.').Split('.');
            for (int i = 0; i < path.Length - 1; i++)
            {
                if (LuaAPI.lua_getfield(L, -1, path[i]) != (int)LuaTypes.LUA_TTABLE)
                {
                    LuaAPI.lua_settop(L, -2);
                    LuaAPI.lua_createtable(L, 0, 0);
                    LuaAPI.lua_pushvalue(L, -1);
                    LuaAPI.lua_setfield(L, -3, path[i]);
                }
                LuaAPI.lua_remove(L, -2);
            }
            LuaAPI.lua_pushvalue(L, cls);
            LuaAPI.lua_setfield(L, -2, path[path.Length - 1]);
            LuaAPI.lua_settop(L, top - 4);
        }
    }
}
