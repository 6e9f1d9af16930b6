/*
 * Delegate that maps a MyStruct to a MyStruct and can be bound to a Lua function through
 * CSharpCallLua.
 */
using XLua;

namespace XLuaTest
{
    [CSharpCallLua]
    public delegate MyStruct CustomValueTypeParam(MyStruct p);
}
