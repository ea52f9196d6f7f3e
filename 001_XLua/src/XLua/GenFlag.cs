/*
 * Generation flags; GCOptimize (0x1) is marked obsolete, so any use of it raises a compiler
 * warning.
 */
using System;

namespace XLua
{
    public enum GenFlag
    {
        No = 0,
        [ObsoleteAttribute("use GCOptimizeAttribute instead")]
        GCOptimize = 0x1
    }
}
