using System;
using System.Collections.Generic;
using UnityEngine;

using XLua;


public class HelloCall
{
    public int Add(int a, int b)
    {
        return a + b;
    }

    public int Add(int a)
    {
        return a;
    }
}

public class DDClass : BBClass
{
    new public void AB() {
        Debug.Log("DDClass.AB");
    }
    
    public override void CD() {
        Debug.Log("DDClass.CD");
    }
}

public class TestTestTest {
    ~TestTestTest() {
        Debug.Log("TestTestTest");
    }
}


[LuaCallCSharp(XLua.GenFlag.No)]
public struct Hehe : IHehe
{
	//struct is useless at that time
    public void Foo() { }
}

[LuaCallCSharp(XLua.GenFlag.No)]
public static class TestExtension
{
	//the extension method must defined at class with special attribute
    public static void AddInput<U, V>(this U p1, V p2)
    where U : struct, IHehe
    where V : struct, IHehe
    {

    }
	
	//extension method with no args
    public static void Des<U>(this U p1) where U : struct, IHehe
    {

    }
}

#if !XLUA_GENERAL
public class ABCDE
{
    public int AAA;
    public void Foo(int a)
    {
        Debug.Log("Abc.Foo :" + a+", AAA"+a);
    }

    public static void SFoo(int a)
    {
        Debug.Log("Abc.SFoo :" + a);
    }
	
    private void Bar(double b)
    {

    }

#if CSHARP_7_3_OR_NEWER
    public static Delegate CreateDelegate(Type type, object firstArgument, System.Reflection.MethodInfo method)
    {
        return Delegate.CreateDelegate(type, firstArgument, method);
    }
#endif
}

public static class CFG
{
    [LuaCallCSharp(XLua.GenFlag.No)]
    public static List<Type> si = new List<Type>()
    {
        typeof(Delegate),
        typeof(ABCDE),

    };
}
#endif

#if !XLUA_GENERAL
[LuaCallCSharp(XLua.GenFlag.No)]
public class MyInt
{
    private int m_value;

    public MyInt(int value)
    {
        m_value = value;
    }

    public int Value
    {
        get
        {
            return m_value;
        }

        set
        {
            m_value = value;
        }
    }

    public static MyInt operator &(MyInt a, MyInt b)
    {
        return new MyInt(0) { Value = a.Value & b.Value };
    }

    public static MyInt operator |(MyInt a, MyInt b)
    {
        return new MyInt(0) { Value = a.Value | b.Value };
    }

    public static MyInt operator ^(MyInt a, MyInt b)
    {
        return new MyInt(0) { Value = a.Value ^ b.Value };
    }

    public static MyInt operator ~(MyInt a)
    {
        return new MyInt(0) { Value = ~a.Value };
    }

    public static MyInt operator <<(MyInt a, int s)
    {
        return new MyInt(0) { Value = a.Value << s };
    }

    public static MyInt operator >>(MyInt a, int s)
    {
        return new MyInt(0) { Value = a.Value >> s };
    }
}
#endif
