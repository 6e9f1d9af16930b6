/*
 * Marked with xLua's GCOptimize attribute using PackAsTable, so xLua passes it to and from Lua as
 * a table of its two int fields.
 */
using UnityEngine;

using XLua;

[GCOptimize(OptimizeFlag.PackAsTable)]
public struct PushAsTableStruct
{
    public int x;
    public int y;
}
