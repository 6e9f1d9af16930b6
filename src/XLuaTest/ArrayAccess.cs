/*
 * Delegate taking an Array, marked CSharpCallLua so a Lua function can be bound to it.
 */
using System;
using XLua;

namespace XLuaTest
{
    [CSharpCallLua]
    public delegate void ArrayAccess(Array arr);
}
