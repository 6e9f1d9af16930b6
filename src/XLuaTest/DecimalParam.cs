/*
 * Delegate taking and returning a Decimal, which can be bound to a Lua function through
 * CSharpCallLua.
 */
using System;
using XLua;

namespace XLuaTest
{
    [CSharpCallLua]
    public delegate Decimal DecimalParam(Decimal p);
}
