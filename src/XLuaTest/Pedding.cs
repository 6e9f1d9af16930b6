/*
 * Single-byte struct exposed to Lua and marked GCOptimize with OptimizeFlag.Default.
 */
using XLua;

namespace XLuaTest
{
    [LuaCallCSharp(GenFlag.No)]
    [GCOptimize(OptimizeFlag.Default)]
    public struct Pedding
    {
        public byte c;
    }
}
