// Stand-in for the xLua example types that src names but does not define (Helloworld, HotfixCalc, XLuaTest.MyStruct).
using System;
using UnityEngine;
using XLua;

public class Helloworld
{
    public static string CCC = "CCC";
    public static Vector3 AAA;
    public Action act;
    public MyDelegate md;
    int calls;

    // How many times Foo and TestMd have run.
    public int PP { get { return calls; } }

    // ret comes in as a sample of the wanted type and goes out as v converted to that type.
    public static void ToMyType(object v, ref object ret)
    {
        ret = ret == null || v == null ? v : Convert.ChangeType(v, ret.GetType());
    }

    public void TestMd()
    {
        calls++;
        if (md != null) md(calls);
    }

    public void Foo()
    {
        calls++;
        if (act != null) act();
    }

    // Lua hands over a table; nothing here reads it.
    public void CallCC(LuaTable t) { }
}

public class HotfixCalc
{
}

namespace XLuaTest
{
    public struct MyStruct
    {
    }
}
