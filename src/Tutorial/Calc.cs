/*
 * Interface with one integer add method, marked LuaCallCSharp so Lua code can call it.
 */
using XLua;

namespace Tutorial
{
    [LuaCallCSharp(GenFlag.No)]
    public interface Calc
    {
        int add(int a, int b);
    }
}
