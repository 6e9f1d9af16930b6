/*
 * Code generation flag passed to xLua attributes; GCOptimize is obsolete in favour of
 * GCOptimizeAttribute.
 */
using System;

namespace XLua
{
    public enum GenFlag
    {
        No,
        [Obsolete("use GCOptimizeAttribute instead")]
        GCOptimize
    }
}
