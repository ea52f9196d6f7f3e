/*
 * Combinable bit options; Stateless is 0, meaning no bits are set. For example, Stateful|IntKey is
 * 0x21.
 */
using System;

namespace XLua
{
    [Flags]
    public enum HotfixFlag
    {
        Stateless = 0x0,
        Stateful = 0x1,
        ValueTypeBoxing = 0x2,
        IgnoreProperty = 0x4,
        IgnoreNotPublic = 0x8,
        Inline = 0x10,
        IntKey = 0x20,
    }
}
