/*
 * Bit flags combined with bitwise OR; Stateless is zero, so it means none of the other flags is
 * set.
 */
using System;

namespace XLua
{
    [Flags]
    public enum HotfixFlag
    {
        Stateless = 0,
        Stateful = 1,
        ValueTypeBoxing = 2,
        IgnoreProperty = 4,
        IgnoreNotPublic = 8,
        Inline = 16,
        IntKey = 32
    }
}
