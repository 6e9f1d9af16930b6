/*
 * Bit flags for GC optimization; Default is zero and PackAsTable is the only set bit.
 */
using System;

namespace XLua
{
    [Flags]
    public enum OptimizeFlag
    {
        Default = 0,
        PackAsTable = 1
    }
}
