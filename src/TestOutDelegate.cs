/*
 * Declares a delegate marked CSharpCallLua so that XLua can bind Lua functions to it.
 */
using XLua;

[CSharpCallLua]
public delegate int TestOutDelegate(HotfixCalc calc, int a, out double b, ref string c);
