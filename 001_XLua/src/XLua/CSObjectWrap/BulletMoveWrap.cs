/*
 * Exposes BulletMove to Lua through xLua. __Register fills the object's method, getter and setter
 * tables and a class table whose constructor is __CreateInstance. At call time each callback finds
 * the ObjectTranslator for the Lua state and reads the target object from stack slot 1. It then
 * reads any argument or new value from the following slots, touches the C# member, and pushes
 * results back. Every callback wraps its work in try/catch and turns a C# exception into a Lua
 * error carrying the exception text, so a bad cast or a null target shows up in Lua as an error.
 */
using System;
using XLua;
using UnityEngine;
using RealStatePtr = System.IntPtr;
using LuaAPI = XLua.LuaDLL.Lua;
namespace XLua.CSObjectWrap
{
    /// <summary>
    /// Holds only static callbacks and keeps no state between calls; each callback looks up its
    /// translator again from the Lua state it is handed.
    /// </summary>
    public class BulletMoveWrap
    {
        public BulletMoveWrap()
        {
        }
        public static void __Register(IntPtr L)
        {
            // The translator is found by Lua state, the same lookup every callback uses, so
            // objects pushed here and objects read back later go through one translator.
            XLua.ObjectTranslator __translator = XLua.ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(BulletMove);
            // The 2, 11 and 11 match the two methods, eleven getters and eleven setters registered
            // below, so adding or removing a registration means changing these counts too.
            XLua.Utils.BeginObjectRegister(type, L, __translator, 0, 2, 11, 11, -1);

            // Index -3 is the method table, the deepest of the three tables left on the stack by
            // BeginObjectRegister.
            XLua.Utils.RegisterFunc(L, -3, "MoveForward", _m_MoveForward);
            XLua.Utils.RegisterFunc(L, -3, "InitBullet", _m_InitBullet);

            // Index -2 is the getter table; each key is the name Lua code indexes, so
            // obj.bulletSpeed in Lua reaches _g_get_bulletSpeed.
            XLua.Utils.RegisterFunc(L, -2, "myTransform", _g_get_myTransform);
            XLua.Utils.RegisterFunc(L, -2, "myCollider", _g_get_myCollider);
            XLua.Utils.RegisterFunc(L, -2, "bulletSpeed", _g_get_bulletSpeed);
            XLua.Utils.RegisterFunc(L, -2, "damage", _g_get_damage);
            XLua.Utils.RegisterFunc(L, -2, "attackerTrans", _g_get_attackerTrans);
            XLua.Utils.RegisterFunc(L, -2, "damageName", _g_get_damageName);
            XLua.Utils.RegisterFunc(L, -2, "flyTime", _g_get_flyTime);
            XLua.Utils.RegisterFunc(L, -2, "distance", _g_get_distance);
            XLua.Utils.RegisterFunc(L, -2, "isLocal", _g_get_isLocal);
            XLua.Utils.RegisterFunc(L, -2, "colliderSize", _g_get_colliderSize);
            XLua.Utils.RegisterFunc(L, -2, "alias", _g_get_alias);

            // Index -1 is the setter table, the topmost one; an assignment such as obj.damage = 5
            // in Lua reaches the setter under that key.
            XLua.Utils.RegisterFunc(L, -1, "myTransform", _s_set_myTransform);
            XLua.Utils.RegisterFunc(L, -1, "myCollider", _s_set_myCollider);
            XLua.Utils.RegisterFunc(L, -1, "bulletSpeed", _s_set_bulletSpeed);
            XLua.Utils.RegisterFunc(L, -1, "damage", _s_set_damage);
            XLua.Utils.RegisterFunc(L, -1, "attackerTrans", _s_set_attackerTrans);
            XLua.Utils.RegisterFunc(L, -1, "damageName", _s_set_damageName);
            XLua.Utils.RegisterFunc(L, -1, "flyTime", _s_set_flyTime);
            XLua.Utils.RegisterFunc(L, -1, "distance", _s_set_distance);
            XLua.Utils.RegisterFunc(L, -1, "isLocal", _s_set_isLocal);
            XLua.Utils.RegisterFunc(L, -1, "colliderSize", _s_set_colliderSize);
            XLua.Utils.RegisterFunc(L, -1, "alias", _s_set_alias);

            XLua.Utils.EndObjectRegister(type, L, __translator, null, null,
                null, null, null);

            // The class table gets __CreateInstance as its constructor, and nothing static is
            // registered between this call and EndClassRegister.
            XLua.Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
            
            XLua.Utils.EndClassRegister(type, L, __translator);
        }

        /// <summary>
        /// Builds a BulletMove only when the Lua stack holds exactly one value, the class table
        /// itself, so BulletMove() in Lua gives a top of 1 and a new object, while BulletMove(5)
        /// gives a top of 2 and falls through to the invalid arguments error.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            
            try {
                ObjectTranslator __translator = ObjectTranslatorPool.Instance.Find(L);
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    
                    BulletMove __cl_gen_ret = new BulletMove();
                    __translator.Push(L, __cl_gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception __gen_e) {
                // Concatenating the exception calls its ToString, so the Lua message carries the
                // exception type, message and C# stack trace.
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            // luaL_error raises a Lua error and does not return normally; the return statement
            // only satisfies the C# signature.
            return LuaAPI.luaL_error(L, "invalid arguments to BulletMove constructor!");
            
        }

#region Methods
        /// <summary>
        /// Expects the object in slot 1, as a colon call obj:MoveForward() supplies. Anything that
        /// is not a BulletMove fails the cast, and a null target throws when the method is called;
        /// both become Lua errors. It returns 0 because nothing is pushed.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_MoveForward(RealStatePtr L)
        {
            try {
			    ObjectTranslator __translator = ObjectTranslatorPool.Instance.Find(L);
                BulletMove __cl_gen_to_be_invoked = (BulletMove)__translator.FastGetCSObj(L, 1);
            
            
                    
                    __cl_gen_to_be_invoked.MoveForward(  );
                    
                    
                    
                    return 0;
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        
        /// <summary>
        /// Arguments are read by position after self: slot 2 the attacker Transform, slot 3 the
        /// CannonProperty, slot 4 the flag, so a Lua call obj:InitBullet(t, p, true) maps one to
        /// one.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_InitBullet(RealStatePtr L)
        {
            try {
			    ObjectTranslator __translator = ObjectTranslatorPool.Instance.Find(L);
                BulletMove __cl_gen_to_be_invoked = (BulletMove)__translator.FastGetCSObj(L, 1);
            
            
                    UnityEngine.Transform _attackerTrans = (UnityEngine.Transform)__translator.GetObject(L, 2, typeof(UnityEngine.Transform));
                    CannonProperty _cannonProperty = (CannonProperty)__translator.GetObject(L, 3, typeof(CannonProperty));
                    // lua_toboolean gives false only for nil, false or a missing slot, so
                    // obj:InitBullet(t, p) passes false while obj:InitBullet(t, p, 0) passes true,
                    // because 0 is truthy in Lua.
                    bool _isLocal = LuaAPI.lua_toboolean(L, 4);
                    
                    __cl_gen_to_be_invoked.InitBullet( _attackerTrans, _cannonProperty, _isLocal );
                    
                    
                    
                    return 0;
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        


#endregion

#region Getters
        /// <summary>
        /// Each getter reads the field from the object in slot 1, pushes it, and returns 1 after
        /// the try block so Lua receives exactly one value; reference fields go through the
        /// translator's Push.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_myTransform(RealStatePtr L)
        {
            try {
			    ObjectTranslator __translator = ObjectTranslatorPool.Instance.Find(L);
                BulletMove __cl_gen_to_be_invoked = (BulletMove)__translator.FastGetCSObj(L, 1);
                __translator.Push(L, __cl_gen_to_be_invoked.myTransform);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_myCollider(RealStatePtr L)
        {
            try {
			    ObjectTranslator __translator = ObjectTranslatorPool.Instance.Find(L);
                BulletMove __cl_gen_to_be_invoked = (BulletMove)__translator.FastGetCSObj(L, 1);
                __translator.Push(L, __cl_gen_to_be_invoked.myCollider);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_bulletSpeed(RealStatePtr L)
        {
            try {
			    ObjectTranslator __translator = ObjectTranslatorPool.Instance.Find(L);
                BulletMove __cl_gen_to_be_invoked = (BulletMove)__translator.FastGetCSObj(L, 1);
                // The float field is widened to a Lua number (a double), so a stored 0.1f reads in
                // Lua as about 0.100000001490116 rather than 0.1.
                LuaAPI.lua_pushnumber(L, __cl_gen_to_be_invoked.bulletSpeed);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_damage(RealStatePtr L)
        {
            try {
			    ObjectTranslator __translator = ObjectTranslatorPool.Instance.Find(L);
                BulletMove __cl_gen_to_be_invoked = (BulletMove)__translator.FastGetCSObj(L, 1);
                // Same widening as bulletSpeed, so Lua comparisons against literal decimals such
                // as damage == 0.1 can be false.
                LuaAPI.lua_pushnumber(L, __cl_gen_to_be_invoked.damage);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_attackerTrans(RealStatePtr L)
        {
            try {
			    ObjectTranslator __translator = ObjectTranslatorPool.Instance.Find(L);
                BulletMove __cl_gen_to_be_invoked = (BulletMove)__translator.FastGetCSObj(L, 1);
                __translator.Push(L, __cl_gen_to_be_invoked.attackerTrans);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_damageName(RealStatePtr L)
        {
            try {
			    ObjectTranslator __translator = ObjectTranslatorPool.Instance.Find(L);
                BulletMove __cl_gen_to_be_invoked = (BulletMove)__translator.FastGetCSObj(L, 1);
                // String fields go out with lua_pushstring rather than the translator, so Lua
                // receives a plain Lua string.
                LuaAPI.lua_pushstring(L, __cl_gen_to_be_invoked.damageName);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_flyTime(RealStatePtr L)
        {
            try {
			    ObjectTranslator __translator = ObjectTranslatorPool.Instance.Find(L);
                BulletMove __cl_gen_to_be_invoked = (BulletMove)__translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushnumber(L, __cl_gen_to_be_invoked.flyTime);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_distance(RealStatePtr L)
        {
            try {
			    ObjectTranslator __translator = ObjectTranslatorPool.Instance.Find(L);
                BulletMove __cl_gen_to_be_invoked = (BulletMove)__translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushnumber(L, __cl_gen_to_be_invoked.distance);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_isLocal(RealStatePtr L)
        {
            try {
			    ObjectTranslator __translator = ObjectTranslatorPool.Instance.Find(L);
                BulletMove __cl_gen_to_be_invoked = (BulletMove)__translator.FastGetCSObj(L, 1);
                // Pushed as a Lua boolean, so Lua code can test it directly in an if without
                // comparing.
                LuaAPI.lua_pushboolean(L, __cl_gen_to_be_invoked.isLocal);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_colliderSize(RealStatePtr L)
        {
            try {
			    ObjectTranslator __translator = ObjectTranslatorPool.Instance.Find(L);
                BulletMove __cl_gen_to_be_invoked = (BulletMove)__translator.FastGetCSObj(L, 1);
                // Same float-to-double widening as the other numeric getters.
                LuaAPI.lua_pushnumber(L, __cl_gen_to_be_invoked.colliderSize);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_alias(RealStatePtr L)
        {
            try {
			    ObjectTranslator __translator = ObjectTranslatorPool.Instance.Find(L);
                BulletMove __cl_gen_to_be_invoked = (BulletMove)__translator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushstring(L, __cl_gen_to_be_invoked.alias);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 1;
        }
        
        
#endregion

#region Setters
        /// <summary>
        /// Each setter finds the object in slot 1 and the assigned value in slot 2, as a Lua field
        /// assignment places them, and returns 0 because an assignment yields no values.
        /// </summary>
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_myTransform(RealStatePtr L)
        {
            try {
                ObjectTranslator __translator = ObjectTranslatorPool.Instance.Find(L);
                BulletMove __cl_gen_to_be_invoked = (BulletMove)__translator.FastGetCSObj(L, 1);
                __cl_gen_to_be_invoked.myTransform = (UnityEngine.Transform)__translator.GetObject(L, 2, typeof(UnityEngine.Transform));
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_myCollider(RealStatePtr L)
        {
            try {
                ObjectTranslator __translator = ObjectTranslatorPool.Instance.Find(L);
                BulletMove __cl_gen_to_be_invoked = (BulletMove)__translator.FastGetCSObj(L, 1);
                // The value must convert to a BoxCollider; a value of another type ends in a
                // failed cast and a Lua error, with the field unchanged.
                __cl_gen_to_be_invoked.myCollider = (UnityEngine.BoxCollider)__translator.GetObject(L, 2, typeof(UnityEngine.BoxCollider));
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_bulletSpeed(RealStatePtr L)
        {
            try {
                ObjectTranslator __translator = ObjectTranslatorPool.Instance.Find(L);
                BulletMove __cl_gen_to_be_invoked = (BulletMove)__translator.FastGetCSObj(L, 1);
                // lua_tonumber gives 0 for a value that is not a number or numeric string, so
                // obj.bulletSpeed = "12" stores 12 but obj.bulletSpeed = "fast" stores 0. The
                // double is then narrowed to float, so 0.1 is kept as 0.1f.
                __cl_gen_to_be_invoked.bulletSpeed = (float)LuaAPI.lua_tonumber(L, 2);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_damage(RealStatePtr L)
        {
            try {
                ObjectTranslator __translator = ObjectTranslatorPool.Instance.Find(L);
                BulletMove __cl_gen_to_be_invoked = (BulletMove)__translator.FastGetCSObj(L, 1);
                // Same conversion as bulletSpeed: a non-numeric value silently becomes 0 damage
                // rather than raising an error.
                __cl_gen_to_be_invoked.damage = (float)LuaAPI.lua_tonumber(L, 2);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_attackerTrans(RealStatePtr L)
        {
            try {
                ObjectTranslator __translator = ObjectTranslatorPool.Instance.Find(L);
                BulletMove __cl_gen_to_be_invoked = (BulletMove)__translator.FastGetCSObj(L, 1);
                __cl_gen_to_be_invoked.attackerTrans = (UnityEngine.Transform)__translator.GetObject(L, 2, typeof(UnityEngine.Transform));
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_damageName(RealStatePtr L)
        {
            try {
                ObjectTranslator __translator = ObjectTranslatorPool.Instance.Find(L);
                BulletMove __cl_gen_to_be_invoked = (BulletMove)__translator.FastGetCSObj(L, 1);
                // lua_tostring also accepts numbers and turns them into their string form, so
                // obj.damageName = 5 stores "5".
                __cl_gen_to_be_invoked.damageName = LuaAPI.lua_tostring(L, 2);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_flyTime(RealStatePtr L)
        {
            try {
                ObjectTranslator __translator = ObjectTranslatorPool.Instance.Find(L);
                BulletMove __cl_gen_to_be_invoked = (BulletMove)__translator.FastGetCSObj(L, 1);
                // Non-numeric input stores 0, as in the other numeric setters.
                __cl_gen_to_be_invoked.flyTime = (float)LuaAPI.lua_tonumber(L, 2);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_distance(RealStatePtr L)
        {
            try {
                ObjectTranslator __translator = ObjectTranslatorPool.Instance.Find(L);
                BulletMove __cl_gen_to_be_invoked = (BulletMove)__translator.FastGetCSObj(L, 1);
                __cl_gen_to_be_invoked.distance = (float)LuaAPI.lua_tonumber(L, 2);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_isLocal(RealStatePtr L)
        {
            try {
                ObjectTranslator __translator = ObjectTranslatorPool.Instance.Find(L);
                BulletMove __cl_gen_to_be_invoked = (BulletMove)__translator.FastGetCSObj(L, 1);
                // Same truthiness rule as InitBullet: obj.isLocal = 0 stores true, and obj.isLocal
                // = nil stores false.
                __cl_gen_to_be_invoked.isLocal = LuaAPI.lua_toboolean(L, 2);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_colliderSize(RealStatePtr L)
        {
            try {
                ObjectTranslator __translator = ObjectTranslatorPool.Instance.Find(L);
                BulletMove __cl_gen_to_be_invoked = (BulletMove)__translator.FastGetCSObj(L, 1);
                // Narrowed from double to float like the other numeric setters; a non-numeric
                // value stores 0.
                __cl_gen_to_be_invoked.colliderSize = (float)LuaAPI.lua_tonumber(L, 2);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_alias(RealStatePtr L)
        {
            try {
                ObjectTranslator __translator = ObjectTranslatorPool.Instance.Find(L);
                BulletMove __cl_gen_to_be_invoked = (BulletMove)__translator.FastGetCSObj(L, 1);
                // Like damageName, a number assigned here is stored as its string form.
                __cl_gen_to_be_invoked.alias = LuaAPI.lua_tostring(L, 2);
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return 0;
        }
        
        
#endregion
    }
}
