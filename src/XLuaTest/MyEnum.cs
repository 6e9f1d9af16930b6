/*
 * Two-member enum, E1 as 0 and E2 as 1, marked LuaCallCSharp so Lua can use it.
 */
using XLua;

namespace XLuaTest
{
    [LuaCallCSharp(GenFlag.No)]
    public enum MyEnum
    {
        E1 = 0,
        E2 = 1
    }
}
