/*
 * Delegate type for functions that take a native state pointer and return an int.
 */
using System;

namespace XLua.LuaDLL
{
    public delegate int lua_CSFunction(System.IntPtr L);
}
