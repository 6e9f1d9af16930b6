// Stand-in for xLua's native API class: the Lua 5.3 C API of Debian's liblua5.3 and xLua's helpers built on it.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace XLua
{
    public enum LuaTypes
    {
        LUA_TNONE = -1, LUA_TNIL = 0, LUA_TBOOLEAN = 1, LUA_TLIGHTUSERDATA = 2, LUA_TNUMBER = 3,
        LUA_TSTRING = 4, LUA_TTABLE = 5, LUA_TFUNCTION = 6, LUA_TUSERDATA = 7, LUA_TTHREAD = 8
    }
}

namespace XLua.LuaDLL
{
    public static class Lua
    {
        const string LIB = "liblua5.3.so.0";
        internal const int LUA_REGISTRYINDEX = -1001000, LUA_MULTRET = -1;

        [DllImport(LIB)] internal static extern IntPtr luaL_newstate();
        [DllImport(LIB)] internal static extern void luaL_openlibs(IntPtr L);
        [DllImport(LIB)] internal static extern void lua_close(IntPtr L);
        [DllImport(LIB)] public static extern int lua_gettop(IntPtr L);
        [DllImport(LIB)] public static extern void lua_settop(IntPtr L, int idx);
        [DllImport(LIB)] internal static extern void lua_pushvalue(IntPtr L, int idx);
        [DllImport(LIB)] internal static extern void lua_rotate(IntPtr L, int idx, int n);
        [DllImport(LIB)] public static extern LuaTypes lua_type(IntPtr L, int idx);
        [DllImport(LIB)] internal static extern double lua_tonumberx(IntPtr L, int idx, IntPtr isnum);
        [DllImport(LIB)] internal static extern long lua_tointegerx(IntPtr L, int idx, IntPtr isnum);
        [DllImport(LIB)] internal static extern int lua_isinteger(IntPtr L, int idx);
        [DllImport(LIB)] [return: MarshalAs(UnmanagedType.Bool)] public static extern bool lua_toboolean(IntPtr L, int idx);
        [DllImport(LIB)] internal static extern IntPtr lua_tolstring(IntPtr L, int idx, out UIntPtr len);
        [DllImport(LIB)] internal static extern UIntPtr lua_rawlen(IntPtr L, int idx);
        [DllImport(LIB)] internal static extern IntPtr lua_touserdata(IntPtr L, int idx);
        [DllImport(LIB)] internal static extern IntPtr lua_tothread(IntPtr L, int idx);
        [DllImport(LIB)] internal static extern void lua_pushnil(IntPtr L);
        [DllImport(LIB)] public static extern void lua_pushnumber(IntPtr L, double n);
        [DllImport(LIB)] internal static extern void lua_pushinteger(IntPtr L, long n);
        [DllImport(LIB)] static extern IntPtr lua_pushlstring(IntPtr L, byte[] s, UIntPtr len);
        [DllImport(LIB)] internal static extern void lua_pushcclosure(IntPtr L, IntPtr fn, int n);
        [DllImport(LIB)] public static extern void lua_pushboolean(IntPtr L, [MarshalAs(UnmanagedType.Bool)] bool b);
        [DllImport(LIB)] internal static extern int lua_getfield(IntPtr L, int idx, string k);
        [DllImport(LIB)] internal static extern int lua_getglobal(IntPtr L, string name);
        [DllImport(LIB)] internal static extern int lua_rawgeti(IntPtr L, int idx, long n);
        [DllImport(LIB)] internal static extern void lua_createtable(IntPtr L, int narr, int nrec);
        [DllImport(LIB)] internal static extern IntPtr lua_newuserdata(IntPtr L, UIntPtr size);
        [DllImport(LIB)] internal static extern int lua_getmetatable(IntPtr L, int idx);
        [DllImport(LIB)] internal static extern void lua_setfield(IntPtr L, int idx, string k);
        [DllImport(LIB)] internal static extern void lua_setglobal(IntPtr L, string name);
        [DllImport(LIB)] internal static extern void lua_rawseti(IntPtr L, int idx, long n);
        [DllImport(LIB)] internal static extern int lua_setmetatable(IntPtr L, int idx);
        [DllImport(LIB)] internal static extern int lua_next(IntPtr L, int idx);
        [DllImport(LIB)] static extern int lua_pcallk(IntPtr L, int nargs, int nresults, int errfunc, IntPtr ctx, IntPtr k);
        [DllImport(LIB)] static extern int luaL_loadbufferx(IntPtr L, byte[] buff, UIntPtr sz, string name, string mode);
        [DllImport(LIB)] internal static extern int luaL_ref(IntPtr L, int t);

        public static int lua_pcall(IntPtr L, int nArgs, int nResults, int errfunc)
        {
            return lua_pcallk(L, nArgs, nResults, errfunc, IntPtr.Zero, IntPtr.Zero);
        }

        internal static int luaL_loadbuffer(IntPtr L, string chunk, string name)
        {
            byte[] b = Encoding.UTF8.GetBytes(chunk);
            return luaL_loadbufferx(L, b, (UIntPtr)b.Length, name, null);
        }

        // Pushes the error handler kept under the registry reference and returns its stack index.
        public static int load_error_func(IntPtr L, int errorFuncRef)
        {
            lua_getref(L, errorFuncRef);
            return lua_gettop(L);
        }

        public static void lua_getref(IntPtr L, int reference)
        {
            lua_rawgeti(L, LUA_REGISTRYINDEX, reference);
        }

        internal static void lua_remove(IntPtr L, int idx)
        {
            lua_rotate(L, idx, -1);
            lua_settop(L, -2);
        }

        public static void xlua_pushinteger(IntPtr L, int n) { lua_pushinteger(L, n); }
        public static void lua_pushint64(IntPtr L, long n) { lua_pushinteger(L, n); }

        public static long lua_toint64(IntPtr L, int idx)
        {
            return lua_isinteger(L, idx) != 0 ? lua_tointegerx(L, idx, IntPtr.Zero) : (long)lua_tonumberx(L, idx, IntPtr.Zero);
        }

        public static int xlua_tointeger(IntPtr L, int idx) { return (int)lua_toint64(L, idx); }

        public static double lua_tonumber(IntPtr L, int idx) { return lua_tonumberx(L, idx, IntPtr.Zero); }

        public static string lua_tostring(IntPtr L, int idx)
        {
            byte[] b = lua_tobytes(L, idx);
            return b == null ? null : Encoding.UTF8.GetString(b);
        }

        internal static byte[] lua_tobytes(IntPtr L, int idx)
        {
            UIntPtr len;
            IntPtr p = lua_tolstring(L, idx, out len);
            if (p == IntPtr.Zero) return null;
            byte[] b = new byte[(int)len];
            Marshal.Copy(p, b, 0, b.Length);
            return b;
        }

        public static void lua_pushstring(IntPtr L, string s)
        {
            if (s == null) { lua_pushnil(L); return; }
            lua_pushbytes(L, Encoding.UTF8.GetBytes(s));
        }

        internal static void lua_pushbytes(IntPtr L, byte[] b)
        {
            lua_pushlstring(L, b, (UIntPtr)b.Length);
        }

        // A C# function never raises a Lua error itself (that would unwind through managed frames):
        // it returns the error marker and the message, and the Lua wrapper around it (see
        // lua_pushstdcallcfunction) raises the error at the caller's line.
        public static int luaL_error(IntPtr L, string message)
        {
            lua_getfield(L, LUA_REGISTRYINDEX, "xlua.err");
            lua_pushstring(L, message);
            return 2;
        }

        static readonly Dictionary<lua_CSFunction, IntPtr> pinned = new Dictionary<lua_CSFunction, IntPtr>();

        internal static void lua_pushrawcfunction(IntPtr L, lua_CSFunction fn)
        {
            IntPtr p;
            lock (pinned)
                if (!pinned.TryGetValue(fn, out p)) pinned[fn] = p = Marshal.GetFunctionPointerForDelegate(fn);
            lua_pushcclosure(L, p, 0);
        }

        // Pushes a C# function wrapped so that a luaL_error return becomes a Lua error.
        internal static void lua_pushstdcallcfunction(IntPtr L, lua_CSFunction fn)
        {
            lua_getfield(L, LUA_REGISTRYINDEX, "xlua.wrap");
            lua_pushrawcfunction(L, fn);
            lua_call(L, 1, 1);
        }

        internal static void lua_call(IntPtr L, int nArgs, int nResults)
        {
            // This differs from the Lua C API's lua_call, which raises the error inside Lua. Here
            // the call is protected with no handler, so there is no traceback. The message is
            // popped and thrown as a LuaException.
            if (lua_pcall(L, nArgs, nResults, 0) != 0)
            {
                string msg = lua_tostring(L, -1);
                lua_settop(L, -2);
                throw new LuaException(msg);
            }
        }

        internal static int lua_absindex(IntPtr L, int idx)
        {
            return idx < 0 && idx > LUA_REGISTRYINDEX ? lua_gettop(L) + idx + 1 : idx;
        }
    }
}
