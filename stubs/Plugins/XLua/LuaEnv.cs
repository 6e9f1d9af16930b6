// Stand-in for xLua's LuaEnv, LuaTable and delegate-bridge base: one Lua 5.3 state and references into it.
using System;
using System.Collections.Generic;
using System.Reflection;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua
{
    public class LuaException : Exception
    {
        public LuaException(string message, Exception inner = null) : base(message, inner) { }
    }

    public class LuaEnv : IDisposable
    {
        public IntPtr rawL;
        public ObjectTranslator translator;
        internal int errorFuncRef;

        // Helpers kept in the registry: the error marker of luaL_error, the wrapper of C# functions,
        // the method-closure maker, the __index/__newindex makers of registered types, the error handler.
        const string Boot = @"
local ERR = setmetatable({}, { __tostring = function() return 'xlua error marker' end })
local rawequal, error, select, type = rawequal, error, select, type
local function chk(...)
    if rawequal((...), ERR) then error((select(2, ...)), 2) end
    return ...
end
return ERR,
    function(cf) return function(...) return chk(cf(...)) end end,
    function(call, name) return function(...) return chk(call(name, ...)) end end,
    function(methods, getters, fallback)
        return function(o, k)
            local m = methods and methods[k]
            if m ~= nil then return m end
            local g = getters[k]
            if g ~= nil then return g(o) end
            if fallback then return fallback(o, k) end
        end
    end,
    function(setters, fallback, static)
        return function(o, k, v)
            local s = setters[k]
            if s ~= nil then if static then return s(v) end return s(o, v) end
            if fallback then return fallback(o, k, v) end
            error('cannot set ' .. tostring(k), 2)
        end
    end,
    function(e) if type(e) == 'string' then return debug.traceback(e, 2) end return e end";

        public LuaEnv()
        {
            rawL = LuaAPI.luaL_newstate();
            if (rawL == IntPtr.Zero) throw new LuaException("cannot create a Lua state");
            LuaAPI.luaL_openlibs(rawL);
            if (LuaAPI.luaL_loadbuffer(rawL, Boot, "xlua") != 0) throw new LuaException(LuaAPI.lua_tostring(rawL, -1));
            LuaAPI.lua_call(rawL, 0, 6);
            errorFuncRef = LuaAPI.luaL_ref(rawL, LuaAPI.LUA_REGISTRYINDEX);
            foreach (string k in new[] { "xlua.newindex", "xlua.index", "xlua.method", "xlua.wrap", "xlua.err" })
                LuaAPI.lua_setfield(rawL, LuaAPI.LUA_REGISTRYINDEX, k);
            translator = new ObjectTranslator(this, rawL);
            ObjectTranslatorPool.Instance.Add(rawL, translator);
        }

        public object[] DoString(string chunk, string chunkName = "chunk")
        {
            IntPtr L = rawL;
            int oldTop = LuaAPI.lua_gettop(L);
            int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
            if (LuaAPI.luaL_loadbuffer(L, chunk, chunkName) != 0 || LuaAPI.lua_pcall(L, 0, LuaAPI.LUA_MULTRET, errFunc) != 0)
                ThrowExceptionFromError(oldTop);
            object[] ret = new object[LuaAPI.lua_gettop(L) - errFunc];
            for (int i = 0; i < ret.Length; i++) ret[i] = translator.GetObject(L, errFunc + 1 + i, typeof(object));
            LuaAPI.lua_settop(L, oldTop);
            return ret;
        }

        // The error value is on top of the stack: the stack goes back to oldTop and the error is thrown.
        public void ThrowExceptionFromError(int oldTop)
        {
            IntPtr L = rawL;
            LuaTypes t = LuaAPI.lua_type(L, -1);
            object err = t == LuaTypes.LUA_TSTRING || t == LuaTypes.LUA_TNUMBER ? LuaAPI.lua_tostring(L, -1) : translator.GetObject(L, -1, typeof(object));
            LuaAPI.lua_settop(L, oldTop);
            // A C# exception used as the Lua error comes back here as the inner exception of a
            // LuaException. xLua's LuaEnv rethrows that exception itself.
            Exception inner = err as Exception;
            throw new LuaException(inner != null ? inner.Message : err == null ? "error object is nil" : err.ToString(), inner);
        }

        public void Dispose()
        {
            if (rawL == IntPtr.Zero) return;
            // The state is closed straight away. xLua's Dispose first throws
            // InvalidOperationException while any C# delegate bound to a Lua function of this
            // state is still alive.
            LuaAPI.lua_close(rawL);
            ObjectTranslatorPool.Instance.Remove(rawL);
            rawL = IntPtr.Zero;
        }
    }

    public class LuaTable
    {
        /// <summary>
        /// Only the registry reference is kept, and nothing here ever releases it. There are no
        /// members to read or write fields. xLua's LuaTable offers those and frees its reference
        /// when disposed.
        /// </summary>
        internal readonly int luaReference;

        public LuaTable(int reference)
        {
            luaReference = reference;
        }
    }

    public abstract class DelegateBridgeBase
    {
        public LuaEnv luaEnv;
        public int luaReference;
        public int errorFuncRef;

        protected DelegateBridgeBase(int reference, LuaEnv luaenv)
        {
            luaReference = reference;
            luaEnv = luaenv;
            errorFuncRef = luaenv.errorFuncRef;
        }
    }

    // The runtime part of the generated bridge class: binds a Lua function and hands out C# delegates.
    public partial class DelegateBridge : DelegateBridgeBase
    {
        static MethodInfo[] imps;
        static readonly Dictionary<Type, MethodInfo> byType = new Dictionary<Type, MethodInfo>();

        public DelegateBridge(int reference, LuaEnv luaenv) : base(reference, luaenv) { }

        // A delegate of the given type over the __Gen_Delegate_Imp method whose signature fits it.
        public Delegate GetDelegateByType(Type type)
        {
            MethodInfo m;
            lock (byType)
                if (!byType.TryGetValue(type, out m))
                {
                    if (imps == null)
                        imps = Array.FindAll(typeof(DelegateBridge).GetMethods(BindingFlags.Public | BindingFlags.Instance), x => x.Name.StartsWith("__Gen_Delegate_Imp"));
                    MethodInfo invoke = type.GetMethod("Invoke");
                    m = Array.Find(imps, x => x.ReturnType == invoke.ReturnType && SameParams(x.GetParameters(), invoke.GetParameters()))
                        ?? Array.Find(imps, x => Delegate.CreateDelegate(type, this, x, false) != null);
                    byType[type] = m;
                }
            if (m == null) throw new InvalidCastException("no bridge method for delegate type " + type + " (it needs CSharpCallLua)");
            return Delegate.CreateDelegate(type, this, m);
        }

        static bool SameParams(ParameterInfo[] a, ParameterInfo[] b)
        {
            if (a.Length != b.Length) return false;
            for (int i = 0; i < a.Length; i++) if (a[i].ParameterType != b[i].ParameterType) return false;
            return true;
        }
    }
}
