/*
 * Delegate that takes an IntPtr L and returns an int, in the shape of Lua's C function callback.
 */
using System;

namespace XLua.LuaDLL
{
    public delegate int lua_CSFunction(System.IntPtr L);
}
