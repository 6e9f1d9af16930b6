/*
 * Declares a delegate type marked CSharpCallLua, so XLua can bind Lua functions to it.
 */
using System;
using XLua;

[CSharpCallLua]
public delegate void AAA(IntPtr p, UIntPtr p2, out object o);
