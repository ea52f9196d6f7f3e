/*
 * Bit flags for optimization; Default is 0 and PackAsTable sets bit 0x1.
 */
using System;

namespace XLua
{
    [Flags]
    public enum OptimizeFlag
    {
        Default = 0x0,
        PackAsTable = 0x1,
    }
}
