/*
 * Exposes Client to Lua through xLua with a no-argument constructor and three instance methods,
 * and with no fields or properties. Request and RequestWithoutMask share one calling shape: the
 * event name comes from slot 2, every later argument is gathered into an object array, and the
 * bool result is pushed back. Release takes nothing and returns nothing. Any exception from Client
 * becomes a Lua error carrying the exception text.
 */
using System;
using XLua;
using RealStatePtr = System.IntPtr;
using LuaAPI = XLua.LuaDLL.Lua;
namespace XLua.CSObjectWrap
{
    public class ClientWrap
    {
        public ClientWrap()
        {
        }
        public static void __Register(IntPtr L)
        {
            XLua.ObjectTranslator __translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(Client);
            // The 3 matches the three methods registered below; the zero getter and setter counts
            // mean Lua can reach no Client field through this wrapper.
            XLua.Utils.BeginObjectRegister(type, L, __translator, 0, 3, 0, 0, -1);

            XLua.Utils.RegisterFunc(L, -3, "Request", _m_Request);
            XLua.Utils.RegisterFunc(L, -3, "RequestWithoutMask", _m_RequestWithoutMask);
            XLua.Utils.RegisterFunc(L, -3, "Release", _m_Release);


            XLua.Utils.EndObjectRegister(type, L, __translator, null, null,
                null, null, null);

            XLua.Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
            
            XLua.Utils.EndClassRegister(type, L, __translator);
        }

        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            
            try {
                ObjectTranslator __translator = ObjectTranslatorPool.Instance.Find(L);
                // Only a call with no arguments succeeds, because the class table is the sole
                // stack value; Client(x) falls through to the invalid arguments error.
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    
                    Client __cl_gen_ret = new Client();
                    __translator.Push(L, __cl_gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to Client constructor!");
            
        }

#region Methods
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Request(RealStatePtr L)
        {
            try {
			    ObjectTranslator __translator = ObjectTranslatorPool.Instance.Find(L);
                Client __cl_gen_to_be_invoked = (Client)__translator.FastGetCSObj(L, 1);
            
            
                {
                    string _eventName = LuaAPI.lua_tostring(L, 2);
                    // GetParams gathers slot 3 through the top of the stack, so
                    // client:Request("hit", 1, "a") passes an array of two elements, and a call
                    // with only the event name passes an empty array.
                    object[] _msgs = __translator.GetParams<object>(L, 3);
                    
                        bool __cl_gen_ret = __cl_gen_to_be_invoked.Request( _eventName, _msgs );
                        // The bool result is pushed, and the callback returns 1 so Lua sees a
                        // single true or false.
                        LuaAPI.lua_pushboolean(L, __cl_gen_ret);
                    
                    
                    return 1;
                }
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_RequestWithoutMask(RealStatePtr L)
        {
            try {
			    ObjectTranslator __translator = ObjectTranslatorPool.Instance.Find(L);
                Client __cl_gen_to_be_invoked = (Client)__translator.FastGetCSObj(L, 1);
            
            
                {
                    string _eventName = LuaAPI.lua_tostring(L, 2);
                    // Same variable-argument gathering as Request, from slot 3 to the top of the
                    // stack.
                    object[] _msgs = __translator.GetParams<object>(L, 3);
                    
                        bool __cl_gen_ret = __cl_gen_to_be_invoked.RequestWithoutMask( _eventName, _msgs );
                        LuaAPI.lua_pushboolean(L, __cl_gen_ret);
                    
                    
                    return 1;
                }
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Release(RealStatePtr L)
        {
            try {
			    ObjectTranslator __translator = ObjectTranslatorPool.Instance.Find(L);
                Client __cl_gen_to_be_invoked = (Client)__translator.FastGetCSObj(L, 1);
            
            
                    
                    // Nothing is pushed, so the callback returns 0 and a Lua caller receives no
                    // values.
                    __cl_gen_to_be_invoked.Release(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        


#endregion
    }
}
