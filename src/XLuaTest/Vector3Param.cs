/*
 * Delegate taking and returning a Unity Vector3, which can be bound to a Lua function through
 * CSharpCallLua.
 */
using UnityEngine;
using XLua;

namespace XLuaTest
{
    [CSharpCallLua]
    public delegate Vector3 Vector3Param(Vector3 p);
}
