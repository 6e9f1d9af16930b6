/*
 * Delegate from int to int that can be bound to a Lua function through CSharpCallLua.
 */
using XLua;

namespace XLuaTest
{
    [CSharpCallLua]
    public delegate int IntParam(int p);
}
