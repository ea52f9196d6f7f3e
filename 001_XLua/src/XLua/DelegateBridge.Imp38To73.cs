/*
 * Each method here lets C# call one Lua function, held by luaReference, through a typed signature.
 * It takes the environment's lock, then pushes the error handler, the function and the arguments
 * onto the shared Lua stack. It runs the function with lua_pcall, converts any result back to a C#
 * value and resets the stack. All methods share luaEnv's raw state and translator, and this
 * bridge's errorFuncRef and luaReference, which are read here but set elsewhere. The methods
 * differ only in arity, in how each argument is pushed and in how the return value is read. On a
 * nonzero pcall status they pass the pre-call stack height to ThrowExceptionFromError; otherwise
 * they restore that height with lua_settop.
 */
using System;
using System.Collections;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua
{
    public partial class DelegateBridge : DelegateBridgeBase
    {
        /// <summary>
        /// Calls the Lua function with one argument of any type and returns its single result as an
        /// int. Stack trace: with 2 values on the stack at entry, the handler lands at index 3 and
        /// errFunc is 3. The function goes to 4 and p0 to 5. lua_pcall(L, 1, 1, 3) replaces
        /// function and argument with one result at index 4, which is errFunc + 1. lua_settop(L, 2)
        /// then drops the handler and the result.
        /// </summary>
        public int __Gen_Delegate_Imp38(object p0)
        {
            // All stack work stays inside this lock because the raw state and its stack are shared
            // by every bridge of the environment. Interleaved pushes from two threads would shift
            // every index computed below.
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                // errFunc is used as the handler's stack index, so every later index is relative
                // to it. The callee sits at errFunc + 1 before the call, and the first result sits
                // there after it.
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                // The function must be pushed before its arguments, because lua_pcall expects the
                // callee directly below the nargs values it is told about.
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                // Asking for exactly one result makes Lua pad with nil when the function returns
                // nothing and drop any extra values, so index errFunc + 1 always holds something
                // to read.
                int error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (error != 0)
                {
                    // errFunc - 1 is the stack height from before the handler was pushed, the same
                    // level the success path restores with lua_settop.
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                // The result is read before the reset, because after lua_settop the slot at
                // errFunc + 1 is no longer part of the stack.
                int result = LuaAPI.xlua_tointeger(L, errFunc + 1);
                // Popping back to errFunc - 1 removes both the handler and the result, so the
                // stack is exactly as tall as it was on entry.
                LuaAPI.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Three arguments, no result. With nresults 0, Lua discards whatever the function returns,
        /// so nothing is read before the reset.
        /// </summary>
        public void __Gen_Delegate_Imp39(object p0, object p1, int p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // The int goes through xlua_pushinteger rather than being boxed into PushAny, so
                // it reaches Lua as an integer without the translator.
                LuaAPI.xlua_pushinteger(L, p2);
                // The count 3 must match the three pushes above. A different count would make
                // lua_pcall treat the wrong slot as the callee.
                int error = LuaAPI.lua_pcall(L, 3, 0, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// Returns the single Lua result converted by the translator to the requested collection
        /// type.
        /// </summary>
        public EZData.Collection<LeaderboardItemModel> __Gen_Delegate_Imp40(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                int error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                // The cast relies on GetObject returning either an instance of the requested type
                // or null for the value at errFunc + 1.
                var result = (EZData.Collection<LeaderboardItemModel>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<LeaderboardItemModel>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Same argument layout as Imp39, but it keeps one result and returns it as an IEnumerator
        /// produced by the translator.
        /// </summary>
        public IEnumerator __Gen_Delegate_Imp41(object p0, object p1, int p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                LuaAPI.xlua_pushinteger(L, p2);
                int error = LuaAPI.lua_pcall(L, 3, 1, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                // The target type is passed to GetObject so the translator knows what to build
                // from the Lua value. The cast then only restates that type for the compiler.
                var result = (IEnumerator)translator.GetObject(L, errFunc + 1, typeof(IEnumerator));
                LuaAPI.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Lua receives arguments in push order: p0 first, then p1 as an integer, then p2 as a Lua
        /// boolean.
        /// </summary>
        public void __Gen_Delegate_Imp42(object p0, int p1, bool p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                // lua_pushboolean maps the C# bool to a Lua boolean, so Lua sees true or false
                // rather than a number.
                LuaAPI.lua_pushboolean(L, p2);
                // Three arguments and zero results, so the stack after the call holds only the
                // handler above the caller's values.
                int error = LuaAPI.lua_pcall(L, 3, 0, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// One object and one bool in, and one value out, returned as an IEnumerator through the
        /// translator.
        /// </summary>
        public IEnumerator __Gen_Delegate_Imp43(object p0, bool p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaAPI.lua_pushboolean(L, p1);
                int error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                var result = (IEnumerator)translator.GetObject(L, errFunc + 1, typeof(IEnumerator));
                LuaAPI.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// The enum argument goes through translator.Push with its static type instead of PushAny,
        /// so the overload picked at compile time decides its Lua form.
        /// </summary>
        public void __Gen_Delegate_Imp44(object p0, SpringPanelDirection p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                int error = LuaAPI.lua_pcall(L, 2, 0, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// No translator is fetched here, because neither the int argument nor the string result
        /// needs one; both pass through LuaAPI directly.
        /// </summary>
        public string __Gen_Delegate_Imp45(int p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                LuaAPI.xlua_pushinteger(L, p0);
                int error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                // lua_tostring converts whatever sits at errFunc + 1. If the function returned
                // nothing, that slot holds the nil padding from lua_pcall.
                string result = LuaAPI.lua_tostring(L, errFunc + 1);
                LuaAPI.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// An object and a bool in, and a string out. The object needs the translator, while the
        /// bool and the string use LuaAPI directly.
        /// </summary>
        public string __Gen_Delegate_Imp46(object p0, bool p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaAPI.lua_pushboolean(L, p1);
                int error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                string result = LuaAPI.lua_tostring(L, errFunc + 1);
                LuaAPI.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Two objects and a double, no result.
        /// </summary>
        public void __Gen_Delegate_Imp47(object p0, object p1, double p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // lua_pushnumber receives the double as is, so Lua gets the full value with no
                // narrowing.
                LuaAPI.lua_pushnumber(L, p2);
                int error = LuaAPI.lua_pcall(L, 3, 0, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// Each argument is passed as object to PushAny, so the translator chooses its Lua form
        /// instead of a typed push as in neighbouring methods.
        /// </summary>
        public void __Gen_Delegate_Imp48(object p0, object p1, object p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                int error = LuaAPI.lua_pcall(L, 3, 0, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// Two objects and a trailing bool, no result. The bool uses lua_pushboolean so it stays a
        /// real Lua boolean.
        /// </summary>
        public void __Gen_Delegate_Imp49(object p0, object p1, bool p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                LuaAPI.lua_pushboolean(L, p2);
                int error = LuaAPI.lua_pcall(L, 3, 0, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// Two objects in, one value out, converted by the translator to DisplayTextMsg and cast
        /// back.
        /// </summary>
        public DisplayTextMsg __Gen_Delegate_Imp50(object p0, object p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                int error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                var result = (DisplayTextMsg)translator.GetObject(L, errFunc + 1, typeof(DisplayTextMsg));
                LuaAPI.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Three object arguments and a string result. The translator handles the inputs, while the
        /// output is read directly with lua_tostring.
        /// </summary>
        public string __Gen_Delegate_Imp51(object p0, object p1, object p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                int error = LuaAPI.lua_pcall(L, 3, 1, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                string result = LuaAPI.lua_tostring(L, errFunc + 1);
                LuaAPI.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Two object arguments and a string result, read from errFunc + 1 before the stack is
        /// reset.
        /// </summary>
        public string __Gen_Delegate_Imp52(object p0, object p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                int error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                string result = LuaAPI.lua_tostring(L, errFunc + 1);
                LuaAPI.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Emulates two ref string parameters. Their current values go in as the third and fourth
        /// arguments, and the Lua function's first two results become their new values.
        /// </summary>
        public void __Gen_Delegate_Imp53(object p0, object p1, ref string p2, ref string p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Both ref strings are pushed by value, so Lua cannot change p2 or p3 in place;
                // only the returned values reach the caller.
                LuaAPI.lua_pushstring(L, p2);
                LuaAPI.lua_pushstring(L, p3);
                // Four arguments in, two results out. With nresults 2, a function that returns
                // fewer values gets nil in the missing slots, and p2 or p3 is then set from that
                // nil.
                int error = LuaAPI.lua_pcall(L, 4, 2, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                // Results land in order from errFunc + 1, so the first return value becomes p2 and
                // the second p3. Both are read before lua_settop discards them.
                p2 = LuaAPI.lua_tostring(L, errFunc + 1);
                p3 = LuaAPI.lua_tostring(L, errFunc + 2);
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// Three objects in, one bool out.
        /// </summary>
        public bool __Gen_Delegate_Imp54(object p0, object p1, object p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                int error = LuaAPI.lua_pcall(L, 3, 1, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                // lua_toboolean follows Lua truthiness: only nil and false give false. A function
                // returning 0 or an empty string yields true, and one returning nothing yields
                // false through the nil padding.
                bool result = LuaAPI.lua_toboolean(L, errFunc + 1);
                LuaAPI.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Mixed layout: the int in second place is pushed directly, while the objects around it go
        /// through the translator. The push order must follow the parameter order, because Lua
        /// binds arguments by position.
        /// </summary>
        public string __Gen_Delegate_Imp55(object p0, int p1, object p2, object p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                translator.PushAny(L, p2);
                translator.PushAny(L, p3);
                int error = LuaAPI.lua_pcall(L, 4, 1, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                string result = LuaAPI.lua_tostring(L, errFunc + 1);
                LuaAPI.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Takes no arguments, so lua_pcall is told nargs 0 and the callee sits alone above the
        /// handler.
        /// </summary>
        public long __Gen_Delegate_Imp56()
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                LuaAPI.lua_getref(L, luaReference);
                int error = LuaAPI.lua_pcall(L, 0, 1, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                // lua_toint64 reads the result as a 64-bit integer, so a long value is not
                // squeezed through a 32-bit conversion as in the int-returning methods.
                long result = LuaAPI.lua_toint64(L, errFunc + 1);
                LuaAPI.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// An object and a WeaponType in, no result. The enum uses the typed translator.Push
        /// overload.
        /// </summary>
        public void __Gen_Delegate_Imp57(object p0, WeaponType p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                int error = LuaAPI.lua_pcall(L, 2, 0, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// Same inputs as Imp57, but one result is kept and returned as an IEnumerator.
        /// </summary>
        public IEnumerator __Gen_Delegate_Imp58(object p0, WeaponType p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                int error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                // The enumerator comes from the translator, just as in the other
                // IEnumerator-returning methods of this file.
                var result = (IEnumerator)translator.GetObject(L, errFunc + 1, typeof(IEnumerator));
                LuaAPI.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// One object in, one value out, converted to a collection of PlaneAttrProgressModel and
        /// cast.
        /// </summary>
        public EZData.Collection<PlaneAttrProgressModel> __Gen_Delegate_Imp59(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                int error = LuaAPI.lua_pcall(L, 1, 1, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                var result = (EZData.Collection<PlaneAttrProgressModel>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<PlaneAttrProgressModel>));
                LuaAPI.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Two objects and a ParameterType enum, no result. The enum is pushed last, in parameter
        /// order.
        /// </summary>
        public void __Gen_Delegate_Imp60(object p0, object p1, ParameterType p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.Push(L, p2);
                int error = LuaAPI.lua_pcall(L, 3, 0, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// Two objects and an int in. The single result is converted by the translator to
        /// PlaneAttrProgressModel.
        /// </summary>
        public PlaneAttrProgressModel __Gen_Delegate_Imp61(object p0, object p1, int p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                LuaAPI.xlua_pushinteger(L, p2);
                int error = LuaAPI.lua_pcall(L, 3, 1, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                var result = (PlaneAttrProgressModel)translator.GetObject(L, errFunc + 1, typeof(PlaneAttrProgressModel));
                LuaAPI.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// An object and a ParameterType in, and a float out.
        /// </summary>
        public float __Gen_Delegate_Imp62(object p0, ParameterType p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                int error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                // lua_tonumber yields a double, and the cast to float narrows it. A Lua result of
                // 0.1 comes back as the nearest float, 0.100000001490116.
                float result = (float)LuaAPI.lua_tonumber(L, errFunc + 1);
                LuaAPI.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Same argument layout as Imp61, but the result is converted to PlaneAttrItemModel
        /// instead.
        /// </summary>
        public PlaneAttrItemModel __Gen_Delegate_Imp63(object p0, object p1, int p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                LuaAPI.xlua_pushinteger(L, p2);
                int error = LuaAPI.lua_pcall(L, 3, 1, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                var result = (PlaneAttrItemModel)translator.GetObject(L, errFunc + 1, typeof(PlaneAttrItemModel));
                LuaAPI.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// An object and an int in, one IEnumerator out. The int skips the translator through
        /// xlua_pushinteger.
        /// </summary>
        public IEnumerator __Gen_Delegate_Imp64(object p0, int p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                int error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                var result = (IEnumerator)translator.GetObject(L, errFunc + 1, typeof(IEnumerator));
                LuaAPI.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Six arguments, the widest call here. nargs 6 must equal the six pushes.
        /// </summary>
        public void __Gen_Delegate_Imp65(object p0, int p1, int p2, object p3, object p4, int p5)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                LuaAPI.xlua_pushinteger(L, p1);
                LuaAPI.xlua_pushinteger(L, p2);
                translator.PushAny(L, p3);
                translator.PushAny(L, p4);
                LuaAPI.xlua_pushinteger(L, p5);
                // Before this call, the stack holds the handler, the function and six arguments:
                // eight new slots. With zero results, lua_pcall consumes seven of them and leaves
                // only the handler for lua_settop to remove.
                int error = LuaAPI.lua_pcall(L, 6, 0, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// An object and a float in, one IEnumerator out.
        /// </summary>
        public IEnumerator __Gen_Delegate_Imp66(object p0, float p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                // The float is widened to a Lua number when pushed, so 0.1f arrives as
                // 0.100000001490116 rather than 0.1.
                LuaAPI.lua_pushnumber(L, p1);
                int error = LuaAPI.lua_pcall(L, 2, 1, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                var result = (IEnumerator)translator.GetObject(L, errFunc + 1, typeof(IEnumerator));
                LuaAPI.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Pushes an object, a Vector2 and two more objects, and returns the function's truthiness
        /// as a bool.
        /// </summary>
        public bool __Gen_Delegate_Imp67(object p0, UnityEngine.Vector2 p1, object p2, object p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                // The Vector2 uses PushUnityEngineVector2, a translator method for that struct,
                // instead of the generic Push used for the enums in this file.
                translator.PushUnityEngineVector2(L, p1);
                translator.PushAny(L, p2);
                translator.PushAny(L, p3);
                int error = LuaAPI.lua_pcall(L, 4, 1, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                bool result = LuaAPI.lua_toboolean(L, errFunc + 1);
                LuaAPI.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Two enums, an int and an object, no result. GameModes uses its own PushGameModes method,
        /// while LevelRaceType goes through the generic Push, so the two take different push paths.
        /// </summary>
        public void __Gen_Delegate_Imp68(object p0, GameModes p1, LevelRaceType p2, int p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushGameModes(L, p1);
                translator.Push(L, p2);
                LuaAPI.xlua_pushinteger(L, p3);
                int error = LuaAPI.lua_pcall(L, 4, 0, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// Four object arguments, each through PushAny, with no result kept.
        /// </summary>
        public void __Gen_Delegate_Imp69(object p0, object p1, object p2, object p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                translator.PushAny(L, p3);
                int error = LuaAPI.lua_pcall(L, 4, 0, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// Same as Imp68 without the trailing int: three pushes follow the callee, so nargs is 3.
        /// </summary>
        public void __Gen_Delegate_Imp70(object p0, GameModes p1, LevelRaceType p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushGameModes(L, p1);
                translator.Push(L, p2);
                int error = LuaAPI.lua_pcall(L, 3, 0, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// Four arguments of four kinds: an object through PushAny, an enum through Push, a Lua
        /// boolean and an integer. They are pushed in parameter order.
        /// </summary>
        public void __Gen_Delegate_Imp71(object p0, ExchangeRateID p1, bool p2, int p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.Push(L, p1);
                LuaAPI.lua_pushboolean(L, p2);
                LuaAPI.xlua_pushinteger(L, p3);
                int error = LuaAPI.lua_pcall(L, 4, 0, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// CostType has its own PushCostType method. The int and the final object follow in
        /// parameter order, giving nargs 4.
        /// </summary>
        public void __Gen_Delegate_Imp72(object p0, CostType p1, int p2, object p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushCostType(L, p1);
                LuaAPI.xlua_pushinteger(L, p2);
                translator.PushAny(L, p3);
                int error = LuaAPI.lua_pcall(L, 4, 0, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// Five object arguments, no result. Each goes through PushAny, and nresults 0 makes Lua
        /// discard whatever the function returns.
        /// </summary>
        public void __Gen_Delegate_Imp73(object p0, object p1, object p2, object p3, object p4)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                int errFunc = LuaAPI.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                LuaAPI.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                translator.PushAny(L, p3);
                translator.PushAny(L, p4);
                // nargs 5 matches the five PushAny calls above. Any change to the parameter list
                // must change this count with it.
                int error = LuaAPI.lua_pcall(L, 5, 0, errFunc);
                if (error != 0)
                {
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                }
                LuaAPI.lua_settop(L, errFunc - 1);
            }
        }
    }
}
