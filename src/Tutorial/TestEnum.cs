/*
 * Two-member enum, E1 as 0 and E2 as 1, marked LuaCallCSharp so Lua can use it.
 */
using XLua;

namespace Tutorial
{
    [LuaCallCSharp(GenFlag.No)]
    public enum TestEnum
    {
        E1 = 0,
        E2 = 1
    }
}
