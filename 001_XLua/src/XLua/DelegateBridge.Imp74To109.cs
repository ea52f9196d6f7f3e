/*
 * Lets C# code call a Lua function, held by reference, as if it were a typed delegate. Each public
 * method here matches one delegate signature, and all of them follow the same sequence on the
 * shared Lua state. Under the environment lock, a method pushes the error handler named by
 * errorFuncRef, then the function named by luaReference, then each argument, in parameter order.
 * The ObjectTranslator converts some arguments and others use a direct LuaDLL push. It then runs
 * lua_pcall with that argument count. A nonzero status becomes a C# exception; otherwise any
 * result is read from the slot just above the handler, converted to the declared return type, and
 * the stack is cut back to the height it had on entry.
 */
using System;
using XLua;
using System.Collections.Generic;

namespace XLua
{
    public partial class DelegateBridge : DelegateBridgeBase
    {
        /// <summary>
        /// Calls the Lua function with eight values, five objects followed by three booleans, and
        /// converts its single result to a GameObject.
        /// </summary>
        public UnityEngine.GameObject __Gen_Delegate_Imp74(object p0, object p1, object p2, object p3, object p4, bool p5, bool p6, bool p7)
        {
            // Holding luaEnvLock from the first push to the final lua_settop keeps other threads
            // off this Lua stack while indices computed from errFunc are still in use; a C# lock
            // is reentrant, so the same thread may take it again.
            lock (luaEnv.luaEnvLock)
            {
                // rawL is the native state pointer taken from luaEnv, the same state every method
                // in this class works on.
                System.IntPtr L = luaEnv.rawL;
                // load_error_func puts the error handler on the stack and returns its index, which
                // anchors every later index: with four values already on the stack, errFunc is 5,
                // the function lands at 6 and the eight arguments at 7 to 14.
                int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
                // The translator converts C# values to and from Lua values on this state; it is
                // fetched once and used both for the pushes and for reading the result.
                ObjectTranslator translator = luaEnv.translator;
                // The referenced function must sit directly below its arguments, because lua_pcall
                // finds the function just beneath the number of arguments it is given.
                XLua.LuaDLL.Lua.lua_getref(L, luaReference);
                // Object-typed arguments go through PushAny, which has to choose a Lua form at run
                // time because the declared type object says nothing about the value.
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                translator.PushAny(L, p3);
                translator.PushAny(L, p4);
                // Booleans are pushed as Lua booleans directly, without going through the
                // translator.
                XLua.LuaDLL.Lua.lua_pushboolean(L, p5);
                XLua.LuaDLL.Lua.lua_pushboolean(L, p6);
                XLua.LuaDLL.Lua.lua_pushboolean(L, p7);
                
                // lua_pcall pops the function and its 8 arguments; on success it leaves exactly
                // one result at errFunc + 1, with nil supplied if the Lua function returned
                // nothing, and on failure the handler at errFunc is run.
                int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 8, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // The result is read before the stack is reset, because after lua_settop the slot
                // at errFunc + 1 no longer holds it.
                UnityEngine.GameObject __gen_ret = (UnityEngine.GameObject)translator.GetObject(L, errFunc + 1, typeof(UnityEngine.GameObject));
                // Cuts the stack back to its entry height, removing both the handler and the
                // result; without this step every call would leave two slots behind and the stack
                // would keep growing.
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Same eight-argument shape as the method above, but with no return value, so lua_pcall is
        /// asked for zero results and nothing is read back.
        /// </summary>
        public void __Gen_Delegate_Imp75(object p0, object p1, object p2, object p3, object p4, bool p5, bool p6, bool p7)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                XLua.LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                translator.PushAny(L, p3);
                translator.PushAny(L, p4);
                XLua.LuaDLL.Lua.lua_pushboolean(L, p5);
                XLua.LuaDLL.Lua.lua_pushboolean(L, p6);
                XLua.LuaDLL.Lua.lua_pushboolean(L, p7);
                
                // With zero results requested, a successful call leaves only the handler above the
                // entry height, and lua_settop removes it.
                int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 8, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                
            }
        }
        
        /// <summary>
        /// Ten-argument variant: seven objects followed by three booleans, pushed in that order so
        /// the Lua function receives them as its parameters 1 to 10.
        /// </summary>
        public void __Gen_Delegate_Imp76(object p0, object p1, object p2, object p3, object p4, object p5, object p6, bool p7, bool p8, bool p9)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                XLua.LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                translator.PushAny(L, p3);
                translator.PushAny(L, p4);
                translator.PushAny(L, p5);
                translator.PushAny(L, p6);
                XLua.LuaDLL.Lua.lua_pushboolean(L, p7);
                XLua.LuaDLL.Lua.lua_pushboolean(L, p8);
                XLua.LuaDLL.Lua.lua_pushboolean(L, p9);
                
                // The count 10 must equal the number of values pushed after the function; with 9,
                // lua_pcall would take the slot holding p0 as the function to call.
                int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 10, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                
            }
        }
        
        /// <summary>
        /// Two objects and two ints, no result; the ints go straight onto the stack with
        /// xlua_pushinteger instead of through the translator.
        /// </summary>
        public void __Gen_Delegate_Imp77(object p0, object p1, int p2, int p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                XLua.LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                XLua.LuaDLL.Lua.xlua_pushinteger(L, p2);
                XLua.LuaDLL.Lua.xlua_pushinteger(L, p3);
                
                // Four values were pushed after the function and four are declared here; the 0
                // discards anything the Lua function returns.
                int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 4, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                
            }
        }
        
        /// <summary>
        /// Mixed argument kinds, two objects, a bool and a float, each pushed with the call that
        /// matches its type; no result.
        /// </summary>
        public void __Gen_Delegate_Imp78(object p0, object p1, bool p2, float p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                XLua.LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                XLua.LuaDLL.Lua.lua_pushboolean(L, p2);
                // The float is pushed as a Lua number, so it is widened to double on the way in.
                XLua.LuaDLL.Lua.lua_pushnumber(L, p3);
                
                int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 4, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                
            }
        }
        
        /// <summary>
        /// One object and one float, no result; the object goes through PushAny and the float
        /// through lua_pushnumber.
        /// </summary>
        public void __Gen_Delegate_Imp79(object p0, float p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                XLua.LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                XLua.LuaDLL.Lua.lua_pushnumber(L, p1);
                
                int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 2, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                
            }
        }
        
        /// <summary>
        /// Four arguments with a PlaneCategory enum in third place, between two ints that are
        /// pushed directly; the order of the pushes follows the parameter order.
        /// </summary>
        public void __Gen_Delegate_Imp80(object p0, int p1, PlaneCategory p2, int p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                XLua.LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                XLua.LuaDLL.Lua.xlua_pushinteger(L, p1);
                // The enum gets its own translator method, PushPlaneCategory, instead of being
                // pushed with xlua_pushinteger like p1 and p3.
                translator.PushPlaneCategory(L, p2);
                XLua.LuaDLL.Lua.xlua_pushinteger(L, p3);
                
                int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 4, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                
            }
        }
        
        /// <summary>
        /// Calls the Lua function with two objects and returns its single result as a bool.
        /// </summary>
        public bool __Gen_Delegate_Imp81(object p0, object p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                XLua.LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                
                int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // lua_toboolean follows Lua truth rules: only nil and false give false, so a
                // missing result (padded to nil) or an explicit false returns false, while a
                // number such as 0 returns true.
                bool __gen_ret = XLua.LuaDLL.Lua.lua_toboolean(L, errFunc + 1);
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Four arguments with an int third, and the result is converted to a BasePage.
        /// </summary>
        public BasePage __Gen_Delegate_Imp82(object p0, object p1, int p2, object p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                XLua.LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                XLua.LuaDLL.Lua.xlua_pushinteger(L, p2);
                translator.PushAny(L, p3);
                
                int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 4, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // GetObject converts the stack value toward the requested type and the explicit
                // cast then fixes the static type; if GetObject handed back an object of an
                // unrelated type, the cast would throw InvalidCastException, while null passes
                // through.
                BasePage __gen_ret = (BasePage)translator.GetObject(L, errFunc + 1, typeof(BasePage));
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Three object arguments, and the result is returned as a BasePage through GetObject and a
        /// cast.
        /// </summary>
        public BasePage __Gen_Delegate_Imp83(object p0, object p1, object p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                XLua.LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                
                int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 3, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                BasePage __gen_ret = (BasePage)translator.GetObject(L, errFunc + 1, typeof(BasePage));
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Two objects and a bool, and the result is returned as a BasePage; the bool is pushed
        /// last because it is the last parameter.
        /// </summary>
        public BasePage __Gen_Delegate_Imp84(object p0, object p1, bool p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                XLua.LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                XLua.LuaDLL.Lua.lua_pushboolean(L, p2);
                
                int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 3, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                BasePage __gen_ret = (BasePage)translator.GetObject(L, errFunc + 1, typeof(BasePage));
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Three objects and a GameObject result: the same steps as the eight-argument GameObject
        /// method above, with a shorter argument list and a count of 3.
        /// </summary>
        public UnityEngine.GameObject __Gen_Delegate_Imp85(object p0, object p1, object p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                XLua.LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                
                int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 3, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                UnityEngine.GameObject __gen_ret = (UnityEngine.GameObject)translator.GetObject(L, errFunc + 1, typeof(UnityEngine.GameObject));
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Two objects and a GameObject result; the count of 2 matches the two PushAny calls.
        /// </summary>
        public UnityEngine.GameObject __Gen_Delegate_Imp86(object p0, object p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                XLua.LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                
                int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                UnityEngine.GameObject __gen_ret = (UnityEngine.GameObject)translator.GetObject(L, errFunc + 1, typeof(UnityEngine.GameObject));
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Enum first, then an object: PushPlaneCategory handles p0 and PushAny handles p1; no
        /// result is kept.
        /// </summary>
        public void __Gen_Delegate_Imp87(PlaneCategory p0, object p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                XLua.LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushPlaneCategory(L, p0);
                translator.PushAny(L, p1);
                
                int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 2, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                
            }
        }
        
        /// <summary>
        /// Two objects in, and the single Lua result is returned as a float.
        /// </summary>
        public float __Gen_Delegate_Imp88(object p0, object p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                XLua.LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                
                int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // lua_tonumber gives 0 for a value that is neither a number nor a numeric string,
                // so a nil or missing result comes back as 0; the double is then narrowed to float
                // and loses precision beyond about seven significant digits.
                float __gen_ret = (float)XLua.LuaDLL.Lua.lua_tonumber(L, errFunc + 1);
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// One object in and a float out, using the same lua_tonumber read and the same narrowing
        /// as the method above.
        /// </summary>
        public float __Gen_Delegate_Imp89(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                XLua.LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                float __gen_ret = (float)XLua.LuaDLL.Lua.lua_tonumber(L, errFunc + 1);
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Only a number goes in and an int comes out, so no ObjectTranslator is fetched; every
        /// push and the read are direct LuaDLL calls.
        /// </summary>
        public int __Gen_Delegate_Imp90(float p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
                XLua.LuaDLL.Lua.lua_getref(L, luaReference);
                XLua.LuaDLL.Lua.lua_pushnumber(L, p0);
                
                int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                int __gen_ret = XLua.LuaDLL.Lua.xlua_tointeger(L, errFunc + 1);
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Two Vector2 values go in through translator methods specific to that type, and a float
        /// comes back out.
        /// </summary>
        public float __Gen_Delegate_Imp91(UnityEngine.Vector2 p0, UnityEngine.Vector2 p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                XLua.LuaDLL.Lua.lua_getref(L, luaReference);
                // Passing the struct to PushAny would box it into an object first; the Vector2
                // method takes it as a struct.
                translator.PushUnityEngineVector2(L, p0);
                translator.PushUnityEngineVector2(L, p1);
                
                int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                float __gen_ret = (float)XLua.LuaDLL.Lua.lua_tonumber(L, errFunc + 1);
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Seven arguments of mixed kinds, objects, a bool and three enums, with no result; the
        /// enums go through the translator's Push overloads rather than named methods such as
        /// PushPlaneCategory.
        /// </summary>
        public void __Gen_Delegate_Imp92(object p0, object p1, PlayerType p2, bool p3, object p4, SpecificType p5, UnitType p6)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                XLua.LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Which Push overload runs is settled at compile time from the static types of p2,
                // p5 and p6, not from their run-time values.
                translator.Push(L, p2);
                XLua.LuaDLL.Lua.lua_pushboolean(L, p3);
                translator.PushAny(L, p4);
                translator.Push(L, p5);
                translator.Push(L, p6);
                
                // Seven values follow the function on the stack: three through PushAny, one
                // boolean and three through Push, which matches the count of 7.
                int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 7, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                
            }
        }
        
        /// <summary>
        /// One object and two floats, no result; both floats are widened to double and pushed as
        /// Lua numbers in parameter order.
        /// </summary>
        public void __Gen_Delegate_Imp93(object p0, float p1, float p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                XLua.LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                XLua.LuaDLL.Lua.lua_pushnumber(L, p1);
                XLua.LuaDLL.Lua.lua_pushnumber(L, p2);
                
                int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 3, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                
            }
        }
        
        /// <summary>
        /// One object in, and the result comes out as a UserProfile through GetObject and a cast.
        /// </summary>
        public UserProfile __Gen_Delegate_Imp94(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                XLua.LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                UserProfile __gen_ret = (UserProfile)translator.GetObject(L, errFunc + 1, typeof(UserProfile));
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// One object in, and the result is converted to NewPlaneFlag through the translator.
        /// </summary>
        public NewPlaneFlag __Gen_Delegate_Imp95(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                XLua.LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                NewPlaneFlag __gen_ret = (NewPlaneFlag)translator.GetObject(L, errFunc + 1, typeof(NewPlaneFlag));
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// One object in, and the result is converted to EZData.StringProperty with GetObject and a
        /// cast.
        /// </summary>
        public EZData.StringProperty __Gen_Delegate_Imp96(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                XLua.LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                EZData.StringProperty __gen_ret = (EZData.StringProperty)translator.GetObject(L, errFunc + 1, typeof(EZData.StringProperty));
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// One object in; the closed generic type Collection&lt;UIPageIdxDotModel&gt; is passed to
        /// GetObject, so conversion targets that exact constructed type.
        /// </summary>
        public EZData.Collection<UIPageIdxDotModel> __Gen_Delegate_Imp97(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                XLua.LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // The typeof argument and the cast name the same type, so a value GetObject
                // returns for this type passes the cast unchanged.
                EZData.Collection<UIPageIdxDotModel> __gen_ret = (EZData.Collection<UIPageIdxDotModel>)translator.GetObject(L, errFunc + 1, typeof(EZData.Collection<UIPageIdxDotModel>));
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// One object in, and the result is converted to
        /// EZData.Property&lt;UnityEngine.Vector3&gt;, a reference to a property object rather than
        /// a Vector3 value.
        /// </summary>
        public EZData.Property<UnityEngine.Vector3> __Gen_Delegate_Imp98(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                XLua.LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                EZData.Property<UnityEngine.Vector3> __gen_ret = (EZData.Property<UnityEngine.Vector3>)translator.GetObject(L, errFunc + 1, typeof(EZData.Property<UnityEngine.Vector3>));
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// One object in and a Vector3 struct out; it is read with the translator's out-parameter
        /// Get overload instead of GetObject and a cast.
        /// </summary>
        public UnityEngine.Vector3 __Gen_Delegate_Imp99(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                XLua.LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // GetObject would return the struct as an object that then needs unboxing; the out
                // overload hands back a typed Vector3, and it still runs before lua_settop clears
                // the slot.
                UnityEngine.Vector3 __gen_ret;translator.Get(L, errFunc + 1, out __gen_ret);
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Object plus Vector3, no result; the Vector3 goes through PushUnityEngineVector3, the
        /// counterpart of the Vector2 push used above.
        /// </summary>
        public void __Gen_Delegate_Imp100(object p0, UnityEngine.Vector3 p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                XLua.LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushUnityEngineVector3(L, p1);
                
                int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 2, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                
            }
        }
        
        /// <summary>
        /// Takes no arguments: only the function is pushed and lua_pcall is told 0 arguments.
        /// </summary>
        public PvpController __Gen_Delegate_Imp101()
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                XLua.LuaDLL.Lua.lua_getref(L, luaReference);
                
                // The function sits at errFunc + 1 and its single result replaces it in that same
                // slot, so the read below uses the same index as in the methods that take
                // arguments.
                int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 0, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                PvpController __gen_ret = (PvpController)translator.GetObject(L, errFunc + 1, typeof(PvpController));
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// One object in, and the result is converted to a PhotonView through GetObject and a cast.
        /// </summary>
        public PhotonView __Gen_Delegate_Imp102(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                XLua.LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                PhotonView __gen_ret = (PhotonView)translator.GetObject(L, errFunc + 1, typeof(PhotonView));
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Object plus a PvpResult, no result; PvpResult goes through its own translator method,
        /// PushPvpResult.
        /// </summary>
        public void __Gen_Delegate_Imp103(object p0, PvpResult p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                XLua.LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushPvpResult(L, p1);
                
                int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 2, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                
            }
        }
        
        /// <summary>
        /// One object in, and the result is converted to a List&lt;PlayerInfo&gt;.
        /// </summary>
        public System.Collections.Generic.List<PlayerInfo> __Gen_Delegate_Imp104(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                XLua.LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                
                int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 1, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // The cast requires GetObject to return that list type or null; null passes a
                // reference-type cast unchanged.
                System.Collections.Generic.List<PlayerInfo> __gen_ret = (System.Collections.Generic.List<PlayerInfo>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<PlayerInfo>));
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Two objects in, and the result is converted to a PlayerInfo.
        /// </summary>
        public PlayerInfo __Gen_Delegate_Imp105(object p0, object p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                XLua.LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                
                int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                PlayerInfo __gen_ret = (PlayerInfo)translator.GetObject(L, errFunc + 1, typeof(PlayerInfo));
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Emulates ref parameters: the current values of p1 and p2 are passed in, and the Lua
        /// function is expected to return the new values as its two results, which overwrite p1 and
        /// p2 in order.
        /// </summary>
        public void __Gen_Delegate_Imp106(object p0, ref int p1, ref int p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                XLua.LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                XLua.LuaDLL.Lua.xlua_pushinteger(L, p1);
                XLua.LuaDLL.Lua.xlua_pushinteger(L, p2);
                
                // Two results are requested, so on success they occupy errFunc + 1 and errFunc +
                // 2; if Lua returns only one, the second slot is nil, and any results beyond two
                // are dropped.
                int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 3, 2, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                
                    // The first result becomes p1 and the second p2: called with 3 and 7, a Lua
                    // function ending in return a + 1, b sets p1 to 4 and p2 to 7; if the error
                    // branch throws, these writes never happen and the caller's values stay as
                    // they were.
                    p1 = XLua.LuaDLL.Lua.xlua_tointeger(L, errFunc + 1);
                    p2 = XLua.LuaDLL.Lua.xlua_tointeger(L, errFunc + 2);
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                
            }
        }
        
        /// <summary>
        /// Object, PvpResult and bool, no result; the PvpResult is pushed with PushPvpResult and
        /// the bool directly.
        /// </summary>
        public void __Gen_Delegate_Imp107(object p0, PvpResult p1, bool p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                XLua.LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushPvpResult(L, p1);
                XLua.LuaDLL.Lua.lua_pushboolean(L, p2);
                
                int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 3, 0, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                
            }
        }
        
        /// <summary>
        /// Object and int in, int out; the int argument is pushed directly with xlua_pushinteger.
        /// </summary>
        public int __Gen_Delegate_Imp108(object p0, int p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                XLua.LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                XLua.LuaDLL.Lua.xlua_pushinteger(L, p1);
                
                int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 2, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                // errFunc + 1 is where the called function itself sat before lua_pcall replaced it
                // and its arguments with the single result.
                int __gen_ret = XLua.LuaDLL.Lua.xlua_tointeger(L, errFunc + 1);
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Five arguments and an int result, combining the PvpResult push with direct integer and
        /// boolean pushes.
        /// </summary>
        public int __Gen_Delegate_Imp109(object p0, PvpResult p1, int p2, int p3, bool p4)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.load_error_func(L, errorFuncRef);
                ObjectTranslator translator = luaEnv.translator;
                XLua.LuaDLL.Lua.lua_getref(L, luaReference);
                translator.PushAny(L, p0);
                translator.PushPvpResult(L, p1);
                XLua.LuaDLL.Lua.xlua_pushinteger(L, p2);
                XLua.LuaDLL.Lua.xlua_pushinteger(L, p3);
                XLua.LuaDLL.Lua.lua_pushboolean(L, p4);
                
                // Five values follow the function, an object, a PvpResult, two ints and a bool, in
                // parameter order, and one result is kept.
                int __gen_error = XLua.LuaDLL.Lua.lua_pcall(L, 5, 1, errFunc);
                if (__gen_error != 0)
                    luaEnv.ThrowExceptionFromError(errFunc - 1);
                int __gen_ret = XLua.LuaDLL.Lua.xlua_tointeger(L, errFunc + 1);
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
    }
}
