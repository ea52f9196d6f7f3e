// Stands in for XLua's native bridge (XLua.LuaDLL.Lua): the Lua C API calls the generated wrappers and delegate
// bridges make, over the KeraLua package's native Lua 5.4. luaL_error raises nothing here: it leaves the message
// on the stack and returns a sentinel, and the Lua-side trampoline of every C# function raises the error, so no
// longjmp ever crosses managed frames.
using System;
using KLua = KeraLua.Lua;

namespace XLua.LuaDLL
{
    public enum LuaTypes
    {
        LUA_TNONE = -1,
        LUA_TNIL = 0,
        LUA_TBOOLEAN = 1,
        LUA_TLIGHTUSERDATA = 2,
        LUA_TNUMBER = 3,
        LUA_TSTRING = 4,
        LUA_TTABLE = 5,
        LUA_TFUNCTION = 6,
        LUA_TUSERDATA = 7,
        LUA_TTHREAD = 8,
    }

    public static class Lua
    {
        /// <summary>What a C# function returns after luaL_error: the trampoline raises the message on the stack.</summary>
        public const int ERROR_RESULT = -1;

        internal static KLua State(IntPtr L)
        {
            return KLua.FromIntPtr(L);
        }

        public static int lua_gettop(IntPtr L) { return State(L).GetTop(); }

        public static void lua_settop(IntPtr L, int top) { State(L).SetTop(top); }

        public static LuaTypes lua_type(IntPtr L, int idx) { return (LuaTypes)(int)State(L).Type(idx); }

        public static bool lua_isnil(IntPtr L, int idx) { return lua_type(L, idx) == LuaTypes.LUA_TNIL; }

        /// <summary>The string at idx (a number is turned into its text), or null.</summary>
        public static string lua_tostring(IntPtr L, int idx)
        {
            LuaTypes t = lua_type(L, idx);
            if (t != LuaTypes.LUA_TSTRING && t != LuaTypes.LUA_TNUMBER) return null;
            return State(L).ToString(idx, false);
        }

        public static byte[] lua_tobytes(IntPtr L, int idx)
        {
            return lua_type(L, idx) == LuaTypes.LUA_TSTRING ? State(L).ToBuffer(idx, false) : null;
        }

        public static bool lua_toboolean(IntPtr L, int idx) { return State(L).ToBoolean(idx); }

        public static double lua_tonumber(IntPtr L, int idx) { return State(L).ToNumber(idx); }

        /// <summary>An integer as is; a float is truncated.</summary>
        public static int xlua_tointeger(IntPtr L, int idx) { return (int)lua_toint64(L, idx); }

        public static long lua_toint64(IntPtr L, int idx)
        {
            KLua lua = State(L);
            return lua.IsInteger(idx) ? lua.ToInteger(idx) : (long)lua.ToNumber(idx);
        }

        /// <summary>Lua 5.4 numbers have a 64-bit integer subtype.</summary>
        public static bool lua_isint64(IntPtr L, int idx) { return State(L).IsInteger(idx); }

        public static void lua_pushnil(IntPtr L) { State(L).PushNil(); }

        public static void lua_pushboolean(IntPtr L, bool value) { State(L).PushBoolean(value); }

        public static void lua_pushnumber(IntPtr L, double value) { State(L).PushNumber(value); }

        public static void xlua_pushinteger(IntPtr L, int value) { State(L).PushInteger(value); }

        public static void lua_pushint64(IntPtr L, long value) { State(L).PushInteger(value); }

        public static void lua_pushstring(IntPtr L, string value)
        {
            if (value == null) State(L).PushNil();
            else State(L).PushString(value);
        }

        /// <summary>The bytes as one Lua string.</summary>
        public static void lua_pushstring(IntPtr L, byte[] value)
        {
            if (value == null) State(L).PushNil();
            else State(L).PushBuffer(value);
        }

        public static void lua_pushlightuserdata(IntPtr L, IntPtr value) { State(L).PushLightUserData(value); }

        public static void lua_pushvalue(IntPtr L, int idx) { State(L).PushCopy(idx); }

        /// <summary>Leaves the message on the stack and returns ERROR_RESULT, which the calling function returns.</summary>
        public static int luaL_error(IntPtr L, string message)
        {
            lua_pushstring(L, message);
            return ERROR_RESULT;
        }

        /// <summary>Pops the top value into the registry and returns its reference.</summary>
        public static int luaL_ref(IntPtr L) { return State(L).Ref(KeraLua.LuaRegistry.Index); }

        public static void lua_unref(IntPtr L, int reference) { State(L).Unref(KeraLua.LuaRegistry.Index, reference); }

        public static void lua_getref(IntPtr L, int reference) { State(L).RawGetInteger(KeraLua.LuaRegistry.Index, reference); }

        /// <summary>Pushes the error handler kept under reference and returns its stack index.</summary>
        public static int load_error_func(IntPtr L, int reference)
        {
            lua_getref(L, reference);
            return lua_gettop(L);
        }

        public static int lua_pcall(IntPtr L, int nArgs, int nResults, int errFunc)
        {
            return (int)State(L).PCall(nArgs, nResults, errFunc);
        }
    }
}
