/*
 * Delegate taking and returning a MyEnum, which can be bound to a Lua function through
 * CSharpCallLua.
 */
using XLua;

namespace XLuaTest
{
    [CSharpCallLua]
    public delegate MyEnum EnumParam(MyEnum p);
}
