/*
 * Exposes UnityEngine.AndroidJavaObject to Lua scripts under xLua. __Register installs one
 * Lua-callable static function per exposed instance method, plus a constructor. Each method
 * wrapper finds the ObjectTranslator bound to the calling Lua state, takes the target object from
 * stack index 1, reads the remaining arguments from the Lua stack, forwards them to the wrapped
 * object and pushes any result back. The Call* wrappers pass a method name, a static flag and
 * trailing arguments straight through. The Get* and Set* wrappers pick an overload by argument
 * count and Lua type, and raise an "invalid arguments" Lua error when none matches. C# exceptions
 * become Lua errors that carry the exception text.
 */
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
using System;
using System.Text;
using XLua;
using XLua.LuaDLL;
using UnityEngine;


namespace XLua.CSObjectWrap
{
    /// <summary>
    /// Stateless holder of static Lua C functions. All data lives on the Lua stack of the state
    /// passed in as L, or in the ObjectTranslator found for that state, so the class keeps no
    /// fields and can serve several Lua states.
    /// </summary>
    public class UnityEngineAndroidJavaObjectWrap 
    {
        /// <summary>
        /// Builds the Lua-side binding for AndroidJavaObject in two phases. The object phase runs
        /// between BeginObjectRegister and EndObjectRegister and attaches instance methods. The
        /// class phase runs between BeginClassRegister and EndClassRegister and attaches the
        /// constructor. Each Begin call opens registration state on the Lua stack that its End call
        /// closes, so the pairs must stay balanced and in this order.
        /// </summary>
        public static void __Register(RealStatePtr L)
        {
			// The translator is looked up from L rather than stored, because the same static code
			// may serve more than one Lua state and each state has its own translator.
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(UnityEngine.AndroidJavaObject);
			// The 58 passed here equals the number of METHOD_IDX registrations that follow,
			// counted from Dispose through GetByteArrayInputStream.
			Utils.BeginObjectRegister(type, L, translator, 0, 58, 0, 0);
			
			
			
			// Each entry binds a Lua method name to one of the static functions below, so
			// obj:Dispose() in Lua reaches _m_Dispose. The Lua names copy the C# member names
			// exactly, including CallLongAray, GetLongAray and SetAndroidJavClass, so scripts must
			// use those spellings.
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "Dispose", _m_Dispose);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "Call", _m_Call);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CallStatic", _m_CallStatic);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetRawObject", _m_GetRawObject);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetRawClass", _m_GetRawClass);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CallAndroidJavaObject", _m_CallAndroidJavaObject);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CallAndroidJavaClass", _m_CallAndroidJavaClass);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CallInt", _m_CallInt);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CallBoolean", _m_CallBoolean);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CallByte", _m_CallByte);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CallShort", _m_CallShort);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CallLong", _m_CallLong);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CallFloat", _m_CallFloat);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CallDouble", _m_CallDouble);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CallString", _m_CallString);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CallAndroidJavaObjectArray", _m_CallAndroidJavaObjectArray);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CallAndroidJavaClassArray", _m_CallAndroidJavaClassArray);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CallIntArray", _m_CallIntArray);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CallBooleanArray", _m_CallBooleanArray);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CallByteArray", _m_CallByteArray);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CallByteArrayToString", _m_CallByteArrayToString);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CallShortArray", _m_CallShortArray);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CallLongAray", _m_CallLongAray);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CallFloatArray", _m_CallFloatArray);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CallDoubleArray", _m_CallDoubleArray);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CallStringArray", _m_CallStringArray);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetAndroidJavaObject", _m_GetAndroidJavaObject);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetAndroidJavaClass", _m_GetAndroidJavaClass);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetInt", _m_GetInt);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetBoolean", _m_GetBoolean);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetByte", _m_GetByte);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetShort", _m_GetShort);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetLong", _m_GetLong);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetFloat", _m_GetFloat);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetDouble", _m_GetDouble);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetString", _m_GetString);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetAndroidJavaObjectArray", _m_GetAndroidJavaObjectArray);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetAndroidJavaClassArray", _m_GetAndroidJavaClassArray);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetIntArray", _m_GetIntArray);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetBooleanArray", _m_GetBooleanArray);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetByteArray", _m_GetByteArray);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetByteArrayToString", _m_GetByteArrayToString);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetShortArray", _m_GetShortArray);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetLongAray", _m_GetLongAray);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetFloatArray", _m_GetFloatArray);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetDoubleArray", _m_GetDoubleArray);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetStringArray", _m_GetStringArray);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetAndroidJavaObject", _m_SetAndroidJavaObject);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetAndroidJavClass", _m_SetAndroidJavClass);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetInt", _m_SetInt);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetBoolean", _m_SetBoolean);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetByte", _m_SetByte);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetShort", _m_SetShort);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetLong", _m_SetLong);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetFloat", _m_SetFloat);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetDouble", _m_SetDouble);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetString", _m_SetString);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetByteArrayInputStream", _m_GetByteArrayInputStream);
			
			
			// Closes the object phase, passing null for every remaining argument.
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

		    // Opens the class phase and supplies __CreateInstance as the constructor, so calling
		    // the type from Lua with a class name and arguments reaches that function.
		    Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
			
			
            
			
			
			
			// Closes the class phase. No static members are registered between BeginClassRegister
			// and this call, so the class table exposes only the constructor.
			Utils.EndClassRegister(type, L, translator);
        }
		
		/// <summary>
		/// Constructor bridge. It reads the Java class name from stack index 2 and gathers
		/// everything from index 3 onward as constructor arguments. For example, a Lua call with
		/// "java.lang.String" and "abc" yields _className "java.lang.String" and _args holding one
		/// element, "abc". The new wrapper is pushed as the single return value. Any argument shape
		/// that fails the checks falls through to the "invalid arguments" error at the end.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            
			try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				// At least two stack slots are needed, and slot 2 must be nil or a string. Slot 1
				// is never read by the constructor, so the class name always comes from slot 2. A
				// nil in slot 2 passes this test too, and whatever lua_tostring returns for it
				// becomes the class name.
				if(LuaAPI.lua_gettop(L) >= 2 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)))
				{
					// Slot 3 may be absent (LUA_TNONE), which gives a constructor call with no
					// Java arguments. If it is present, it must be assignable to object. Only slot
					// 3 is checked here; later slots are handled by GetParams.
					if(LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TNONE || translator.Assignable<object>(L, 3))
					{
						string _className = LuaAPI.lua_tostring(L, 2);
						// Gathers the trailing Lua values starting at slot 3 into the params
						// array. With no slot 3 this is the no-argument case allowed by the check
						// above.
						object[] _args = translator.GetParams<object>(L, 3);
						
						var gen_ret = new UnityEngine.AndroidJavaObject(_className, _args);
						// Pushes the newly constructed wrapper so Lua receives a userdata it can
						// call the registered methods on. The return of 1 tells Lua that exactly
						// one result is on the stack.
						translator.Push(L, gen_ret);
						
						return 1;
					}
				}
				
			} catch(System.Exception gen_e) {
				// Any exception thrown while reading arguments or constructing the Java object
				// becomes a Lua error. The message is "c# exception:" followed by
				// Exception.ToString(), which includes the exception type, message and stack
				// trace.
				return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
			}
            // Reached only when the argument checks fail without an exception. luaL_error raises a
            // Lua error, and its return value is handed back as the function result.
            return LuaAPI.luaL_error(L, "invalid arguments to UnityEngine.AndroidJavaObject constructor!");
            
        }
        
		
        
		/// <summary>
		/// Forwards Dispose to the wrapped object. It reads nothing beyond slot 1 and pushes
		/// nothing, so it returns 0.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_Dispose(RealStatePtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                // Slot 1 holds the receiver, which is what Lua's colon syntax obj:Dispose() places
                // there. If slot 1 holds some other C# type, the cast throws InvalidCastException,
                // and the catch below reports it as a Lua error. A null result passes the cast and
                // fails only at the method call.
                UnityEngine.AndroidJavaObject gen_to_be_invoked = (UnityEngine.AndroidJavaObject)translator.FastGetCSObj(L, 1);
                
                    gen_to_be_invoked.Dispose(  );
                    
                    
                    
                    // Zero results: the Lua call evaluates to nothing.
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        /// <summary>
        /// Invokes a Java instance method by name and discards any return value. Slot 2 is the
        /// method name and every slot from 3 up is an argument. Unlike the Get* and Set* wrappers,
        /// nothing here is type-checked before use. A bad argument surfaces only as an exception
        /// from the Java bridge, reported as "c# exception:".
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_Call(RealStatePtr L)
        {
            
            try {
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            
                UnityEngine.AndroidJavaObject gen_to_be_invoked = (UnityEngine.AndroidJavaObject)translator.FastGetCSObj(L, 1);
                // No type check guards slot 2; whatever lua_tostring gives for it is used as the
                // method name.
                string name = LuaAPI.lua_tostring(L, 2);
                // Collects every trailing value from slot 3 up. obj:Call("setX", 5, "y") produces
                // two arguments, 5 and "y".
                object[] args = translator.GetParams<object>(L, 3);
                
                    gen_to_be_invoked.Call( name, args );
                    
                    
                    
                    // Returns no results, even if the Java method produces a value; use one of the
                    // typed Call* variants to receive it.
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        /// <summary>
        /// Same argument layout as _m_Call, but forwards to CallStatic on the wrapped object. The
        /// name still comes from slot 2 and the arguments from slot 3 up, and any return value is
        /// dropped.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_CallStatic(RealStatePtr L)
        {
            
            try {
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            
                UnityEngine.AndroidJavaObject gen_to_be_invoked = (UnityEngine.AndroidJavaObject)translator.FastGetCSObj(L, 1);
                string name = LuaAPI.lua_tostring(L, 2);
                // Trailing values from slot 3 up become the static method's arguments.
                object[] args = translator.GetParams<object>(L, 3);
                
                    gen_to_be_invoked.CallStatic( name, args );
                    
                    
                    
                    return 0;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        /// <summary>
        /// Returns the raw native handle behind the wrapper as a Lua light userdata.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetRawObject(RealStatePtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                UnityEngine.AndroidJavaObject gen_to_be_invoked = (UnityEngine.AndroidJavaObject)translator.FastGetCSObj(L, 1);
                
                    IntPtr gen_ret = gen_to_be_invoked.GetRawObject(  );
                    // A light userdata is a bare pointer value with no metatable, so Lua can
                    // compare it or pass it back into C#, but cannot call methods on it.
                    LuaAPI.lua_pushlightuserdata(L, gen_ret);
                    
                    
                    
                    return 1;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        /// <summary>
        /// Same pattern as _m_GetRawObject, but for the handle returned by GetRawClass.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetRawClass(RealStatePtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                UnityEngine.AndroidJavaObject gen_to_be_invoked = (UnityEngine.AndroidJavaObject)translator.FastGetCSObj(L, 1);
                
                    IntPtr gen_ret = gen_to_be_invoked.GetRawClass(  );
                    // Pushed as a light userdata, so the value cannot be indexed or called from
                    // Lua.
                    LuaAPI.lua_pushlightuserdata(L, gen_ret);
                    
                    
                    
                    return 1;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }

        /// <summary>
        /// First of the typed call wrappers. They all share one layout: slot 2 is the method name,
        /// slot 3 is the static flag, and slots 4 and up are the Java arguments. Each pushes
        /// exactly one typed result. This one returns the call's result as a wrapped
        /// AndroidJavaObject that Lua can keep calling methods on.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_CallAndroidJavaObject(RealStatePtr L)
        {
            
            try {
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            
                UnityEngine.AndroidJavaObject gen_to_be_invoked = (UnityEngine.AndroidJavaObject)translator.FastGetCSObj(L, 1);
                string methodName = LuaAPI.lua_tostring(L, 2);
                // Slot 3 is not type-checked. lua_toboolean follows Lua truthiness: only nil and
                // false give false, so 0 or "" in this slot still selects true. An omitted flag
                // (nothing in slot 3) also reads as false.
                bool _static = LuaAPI.lua_toboolean(L, 3);
                // Arguments start one slot later than in _m_Call, because slot 3 holds the static
                // flag. obj:CallInt("add", false, 2, 3) passes 2 and 3.
                object[] parameters = translator.GetParams<object>(L, 4);
                
                    UnityEngine.AndroidJavaObject gen_ret = gen_to_be_invoked.CallAndroidJavaObject( methodName, _static, parameters );
                    // The translator wraps the returned C# object for Lua so the caller can chain
                    // further registered methods on it.
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        /// <summary>
        /// Same slot layout as _m_CallAndroidJavaObject, but the result is an AndroidJavaClass. The
        /// translator pushes it as that type.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_CallAndroidJavaClass(RealStatePtr L)
        {
            
            try {
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            
                UnityEngine.AndroidJavaObject gen_to_be_invoked = (UnityEngine.AndroidJavaObject)translator.FastGetCSObj(L, 1);
                string methodName = LuaAPI.lua_tostring(L, 2);
                bool _static = LuaAPI.lua_toboolean(L, 3);
                object[] parameters = translator.GetParams<object>(L, 4);
                
                    // The static flag from slot 3 and the arguments from slot 4 up are passed
                    // straight through, with no overload checking in this wrapper.
                    UnityEngine.AndroidJavaClass gen_ret = gen_to_be_invoked.CallAndroidJavaClass( methodName, _static, parameters );
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        /// <summary>
        /// Calls a Java method whose result is read as int and pushes it as a Lua integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_CallInt(RealStatePtr L)
        {
            
            try {
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            
                UnityEngine.AndroidJavaObject gen_to_be_invoked = (UnityEngine.AndroidJavaObject)translator.FastGetCSObj(L, 1);
                string methodName = LuaAPI.lua_tostring(L, 2);
                // Any Lua value is accepted here; a numeric 1 counts as true under lua_toboolean.
                bool _static = LuaAPI.lua_toboolean(L, 3);
                object[] parameters = translator.GetParams<object>(L, 4);
                
                    int gen_ret = gen_to_be_invoked.CallInt( methodName, _static, parameters );
                    // xlua_pushinteger carries the whole 32-bit int range, so 2147483647 arrives
                    // unchanged.
                    LuaAPI.xlua_pushinteger(L, gen_ret);
                    
                    
                    
                    return 1;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        /// <summary>
        /// Calls a Java method whose result is read as bool and returns it as a genuine Lua
        /// boolean, so Lua tests such as "if obj:CallBoolean(...)" behave as expected.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_CallBoolean(RealStatePtr L)
        {
            
            try {
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            
                UnityEngine.AndroidJavaObject gen_to_be_invoked = (UnityEngine.AndroidJavaObject)translator.FastGetCSObj(L, 1);
                string methodName = LuaAPI.lua_tostring(L, 2);
                bool _static = LuaAPI.lua_toboolean(L, 3);
                object[] parameters = translator.GetParams<object>(L, 4);
                
                    bool gen_ret = gen_to_be_invoked.CallBoolean( methodName, _static, parameters );
                // Pushing a Lua boolean rather than a number means a false result really is false
                // in Lua. A numeric 0 would count as true there.
                LuaAPI.lua_pushboolean(L, gen_ret);
					
                    
                    
                    
                    return 1;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        /// <summary>
        /// Calls a Java method read as a C# byte. The unsigned byte is widened to int when pushed,
        /// so Lua always sees a value between 0 and 255.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_CallByte(RealStatePtr L)
        {
            
            try {
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            
                UnityEngine.AndroidJavaObject gen_to_be_invoked = (UnityEngine.AndroidJavaObject)translator.FastGetCSObj(L, 1);
                string methodName = LuaAPI.lua_tostring(L, 2);
                bool _static = LuaAPI.lua_toboolean(L, 3);
                object[] parameters = translator.GetParams<object>(L, 4);
                
                    byte gen_ret = gen_to_be_invoked.CallByte( methodName, _static, parameters );
                    // The byte is pushed as an integer; a result of 200 arrives in Lua as 200, not
                    // as a negative number.
                    LuaAPI.xlua_pushinteger(L, gen_ret);
                    
                    
                    
                    return 1;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        /// <summary>
        /// Calls a Java method read as short and pushes it through the same integer path as
        /// CallInt, keeping the sign: -5 stays -5.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_CallShort(RealStatePtr L)
        {
            
            try {
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            
                UnityEngine.AndroidJavaObject gen_to_be_invoked = (UnityEngine.AndroidJavaObject)translator.FastGetCSObj(L, 1);
                string methodName = LuaAPI.lua_tostring(L, 2);
                bool _static = LuaAPI.lua_toboolean(L, 3);
                object[] parameters = translator.GetParams<object>(L, 4);
                
                    short gen_ret = gen_to_be_invoked.CallShort( methodName, _static, parameters );
                    // short widens to int without loss, so the full range -32768 to 32767 arrives
                    // unchanged.
                    LuaAPI.xlua_pushinteger(L, gen_ret);
                    
                    
                    
                    return 1;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        /// <summary>
        /// Calls a Java method read as long. The result goes out through lua_pushint64 rather than
        /// xlua_pushinteger, so the full 64-bit value is handed to xLua's int64 push path instead
        /// of being narrowed to int.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_CallLong(RealStatePtr L)
        {
            
            try {
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            
                UnityEngine.AndroidJavaObject gen_to_be_invoked = (UnityEngine.AndroidJavaObject)translator.FastGetCSObj(L, 1);
                string methodName = LuaAPI.lua_tostring(L, 2);
                bool _static = LuaAPI.lua_toboolean(L, 3);
                object[] parameters = translator.GetParams<object>(L, 4);
                
                    long gen_ret = gen_to_be_invoked.CallLong( methodName, _static, parameters );
                // Values outside the int range, such as 5000000000, need this path;
                // xlua_pushinteger takes an int.
                LuaAPI.lua_pushint64(L, gen_ret);
					
                    
                    
                    
                    return 1;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        /// <summary>
        /// Calls a Java method read as float and pushes it as a Lua number.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_CallFloat(RealStatePtr L)
        {
            
            try {
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            
                UnityEngine.AndroidJavaObject gen_to_be_invoked = (UnityEngine.AndroidJavaObject)translator.FastGetCSObj(L, 1);
                string methodName = LuaAPI.lua_tostring(L, 2);
                bool _static = LuaAPI.lua_toboolean(L, 3);
                object[] parameters = translator.GetParams<object>(L, 4);
                
                    float gen_ret = gen_to_be_invoked.CallFloat( methodName, _static, parameters );
                // The float is widened to double for Lua. The widening is exact, but it exposes
                // float rounding: a result of 0.1f arrives as 0.100000001490116..., so Lua code
                // should not compare it for equality with the literal 0.1.
                LuaAPI.lua_pushnumber(L, gen_ret);
					
                    
                    
                    
                    return 1;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        /// <summary>
        /// Calls a Java method read as double and pushes it as a Lua number with no conversion in
        /// between.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_CallDouble(RealStatePtr L)
        {
            
            try {
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            
                UnityEngine.AndroidJavaObject gen_to_be_invoked = (UnityEngine.AndroidJavaObject)translator.FastGetCSObj(L, 1);
                string methodName = LuaAPI.lua_tostring(L, 2);
                bool _static = LuaAPI.lua_toboolean(L, 3);
                object[] parameters = translator.GetParams<object>(L, 4);
                
                    double gen_ret = gen_to_be_invoked.CallDouble( methodName, _static, parameters );
                // Unlike CallFloat, no widening happens here; the double arrives unchanged.
                LuaAPI.lua_pushnumber(L, gen_ret);
					
                    
                    
                    
                    return 1;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        /// <summary>
        /// Calls a Java method read as string and pushes it as a Lua string.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_CallString(RealStatePtr L)
        {
            
            try {
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            
                UnityEngine.AndroidJavaObject gen_to_be_invoked = (UnityEngine.AndroidJavaObject)translator.FastGetCSObj(L, 1);
                string methodName = LuaAPI.lua_tostring(L, 2);
                bool _static = LuaAPI.lua_toboolean(L, 3);
                object[] parameters = translator.GetParams<object>(L, 4);
                
                    string gen_ret = gen_to_be_invoked.CallString( methodName, _static, parameters );
                LuaAPI.lua_pushstring(L, gen_ret);
					
                    
                    
                    
                    return 1;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        /// <summary>
        /// Calls a Java method that yields an array of AndroidJavaObject. The C# array is pushed
        /// through the translator, so Lua receives a translator-managed C# array object rather than
        /// a Lua table.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_CallAndroidJavaObjectArray(RealStatePtr L)
        {
            
            try {
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            
                UnityEngine.AndroidJavaObject gen_to_be_invoked = (UnityEngine.AndroidJavaObject)translator.FastGetCSObj(L, 1);
                string methodName = LuaAPI.lua_tostring(L, 2);
                bool _static = LuaAPI.lua_toboolean(L, 3);
                object[] parameters = translator.GetParams<object>(L, 4);
                
                    UnityEngine.AndroidJavaObject[] gen_ret = gen_to_be_invoked.CallAndroidJavaObjectArray( methodName, _static, parameters );
                    // Pushed as a C# array through the translator, not unpacked element by element
                    // into a Lua table.
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        /// <summary>
        /// Array counterpart of _m_CallAndroidJavaClass; the AndroidJavaClass[] result reaches Lua
        /// through translator.Push.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_CallAndroidJavaClassArray(RealStatePtr L)
        {
            
            try {
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            
                UnityEngine.AndroidJavaObject gen_to_be_invoked = (UnityEngine.AndroidJavaObject)translator.FastGetCSObj(L, 1);
                string methodName = LuaAPI.lua_tostring(L, 2);
                bool _static = LuaAPI.lua_toboolean(L, 3);
                object[] parameters = translator.GetParams<object>(L, 4);
                
                    UnityEngine.AndroidJavaClass[] gen_ret = gen_to_be_invoked.CallAndroidJavaClassArray( methodName, _static, parameters );
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        /// <summary>
        /// Same layout as the scalar Call* wrappers; the int[] result goes to Lua through
        /// translator.Push as a single C# array value.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_CallIntArray(RealStatePtr L)
        {
            
            try {
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            
                UnityEngine.AndroidJavaObject gen_to_be_invoked = (UnityEngine.AndroidJavaObject)translator.FastGetCSObj(L, 1);
                string methodName = LuaAPI.lua_tostring(L, 2);
                bool _static = LuaAPI.lua_toboolean(L, 3);
                object[] parameters = translator.GetParams<object>(L, 4);
                
                    int[] gen_ret = gen_to_be_invoked.CallIntArray( methodName, _static, parameters );
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        /// <summary>
        /// Calls a Java method yielding bool[] and pushes the array through the translator as one
        /// value.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_CallBooleanArray(RealStatePtr L)
        {
            
            try {
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            
                UnityEngine.AndroidJavaObject gen_to_be_invoked = (UnityEngine.AndroidJavaObject)translator.FastGetCSObj(L, 1);
                string methodName = LuaAPI.lua_tostring(L, 2);
                bool _static = LuaAPI.lua_toboolean(L, 3);
                object[] parameters = translator.GetParams<object>(L, 4);
                
                    bool[] gen_ret = gen_to_be_invoked.CallBooleanArray( methodName, _static, parameters );
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        /// <summary>
        /// Calls a Java method yielding byte[]. Unlike the other array wrappers, the bytes are
        /// pushed through the byte[] overload of lua_pushstring, so Lua receives a Lua string,
        /// which can hold any byte values, instead of a C# array object.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_CallByteArray(RealStatePtr L)
        {
            
            try {
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            
                UnityEngine.AndroidJavaObject gen_to_be_invoked = (UnityEngine.AndroidJavaObject)translator.FastGetCSObj(L, 1);
                string methodName = LuaAPI.lua_tostring(L, 2);
                bool _static = LuaAPI.lua_toboolean(L, 3);
                object[] parameters = translator.GetParams<object>(L, 4);
                
                    byte[] gen_ret = gen_to_be_invoked.CallByteArray( methodName, _static, parameters );
                // Pushing as a Lua string lets scripts use string.byte and string.sub on the data
                // directly. Three bytes 65, 66, 67 would arrive as "ABC".
                LuaAPI.lua_pushstring(L, gen_ret);
					
                    
                    
                    
                    return 1;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        /// <summary>
        /// Forwards to CallByteArrayToString, which already returns a C# string, and pushes that
        /// string; no byte-level handling happens in this wrapper.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_CallByteArrayToString(RealStatePtr L)
        {
            
            try {
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            
                UnityEngine.AndroidJavaObject gen_to_be_invoked = (UnityEngine.AndroidJavaObject)translator.FastGetCSObj(L, 1);
                string methodName = LuaAPI.lua_tostring(L, 2);
                bool _static = LuaAPI.lua_toboolean(L, 3);
                object[] parameters = translator.GetParams<object>(L, 4);
                
                    string gen_ret = gen_to_be_invoked.CallByteArrayToString( methodName, _static, parameters );
                LuaAPI.lua_pushstring(L, gen_ret);
					
                    
                    
                    
                    return 1;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        /// <summary>
        /// Calls a Java method yielding short[]; the array reaches Lua as a C# array through
        /// translator.Push.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_CallShortArray(RealStatePtr L)
        {
            
            try {
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            
                UnityEngine.AndroidJavaObject gen_to_be_invoked = (UnityEngine.AndroidJavaObject)translator.FastGetCSObj(L, 1);
                string methodName = LuaAPI.lua_tostring(L, 2);
                bool _static = LuaAPI.lua_toboolean(L, 3);
                object[] parameters = translator.GetParams<object>(L, 4);
                
                    short[] gen_ret = gen_to_be_invoked.CallShortArray( methodName, _static, parameters );
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        /// <summary>
        /// Calls the wrapped object's CallLongAray, under the same Lua name, and pushes the long[]
        /// result as a C# array through the translator.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_CallLongAray(RealStatePtr L)
        {
            
            try {
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            
                UnityEngine.AndroidJavaObject gen_to_be_invoked = (UnityEngine.AndroidJavaObject)translator.FastGetCSObj(L, 1);
                string methodName = LuaAPI.lua_tostring(L, 2);
                bool _static = LuaAPI.lua_toboolean(L, 3);
                object[] parameters = translator.GetParams<object>(L, 4);
                
                    long[] gen_ret = gen_to_be_invoked.CallLongAray( methodName, _static, parameters );
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        /// <summary>
        /// Calls a Java method yielding float[]. Through translator.Push the elements stay floats
        /// inside the C# array; no per-element conversion to Lua numbers happens in this wrapper.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_CallFloatArray(RealStatePtr L)
        {
            
            try {
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            
                UnityEngine.AndroidJavaObject gen_to_be_invoked = (UnityEngine.AndroidJavaObject)translator.FastGetCSObj(L, 1);
                string methodName = LuaAPI.lua_tostring(L, 2);
                bool _static = LuaAPI.lua_toboolean(L, 3);
                object[] parameters = translator.GetParams<object>(L, 4);
                
                    float[] gen_ret = gen_to_be_invoked.CallFloatArray( methodName, _static, parameters );
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        /// <summary>
        /// Calls a Java method yielding double[]; the array reaches Lua as a C# array through
        /// translator.Push.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_CallDoubleArray(RealStatePtr L)
        {
            
            try {
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            
                UnityEngine.AndroidJavaObject gen_to_be_invoked = (UnityEngine.AndroidJavaObject)translator.FastGetCSObj(L, 1);
                string methodName = LuaAPI.lua_tostring(L, 2);
                bool _static = LuaAPI.lua_toboolean(L, 3);
                object[] parameters = translator.GetParams<object>(L, 4);
                
                    double[] gen_ret = gen_to_be_invoked.CallDoubleArray( methodName, _static, parameters );
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        /// <summary>
        /// Calls a Java method yielding string[] and pushes it as a C# array through the
        /// translator, not as a Lua table of strings.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_CallStringArray(RealStatePtr L)
        {
            
            try {
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            
                UnityEngine.AndroidJavaObject gen_to_be_invoked = (UnityEngine.AndroidJavaObject)translator.FastGetCSObj(L, 1);
                string methodName = LuaAPI.lua_tostring(L, 2);
                bool _static = LuaAPI.lua_toboolean(L, 3);
                object[] parameters = translator.GetParams<object>(L, 4);
                
                    string[] gen_ret = gen_to_be_invoked.CallStringArray( methodName, _static, parameters );
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        /// <summary>
        /// First of the field readers, which have two overloads picked by stack size.
        /// obj:GetAndroidJavaObject("f", true) leaves 3 slots and uses the overload with a static
        /// flag. obj:GetAndroidJavaObject("f") leaves 2 and uses the one without. Slot 1 is cast
        /// before either test, so a wrong receiver type reports a "c# exception:" error rather than
        /// "invalid arguments".
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetAndroidJavaObject(RealStatePtr L)
        {
            
            try {
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            
                UnityEngine.AndroidJavaObject gen_to_be_invoked = (UnityEngine.AndroidJavaObject)translator.FastGetCSObj(L, 1);
            
            
            
                
                {
                    // The static flag must be a real Lua boolean (LUA_TBOOLEAN). Unlike the Call*
                    // wrappers, passing 1 instead of true fails both tests and ends at the
                    // "invalid arguments" error.
                    if(LuaAPI.lua_gettop(L) == 3 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)) && LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 3))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        bool _static = LuaAPI.lua_toboolean(L, 3);
                        
                        UnityEngine.AndroidJavaObject gen_ret = gen_to_be_invoked.GetAndroidJavaObject( fieldName, _static );
                        translator.Push(L, gen_ret);
                        
                        
                        return 1;
                    }
                    // Exactly two slots: receiver and field name. A single extra argument of any
                    // type makes gettop 3, which this test rejects.
                    if(LuaAPI.lua_gettop(L) == 2 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        
                        UnityEngine.AndroidJavaObject gen_ret = gen_to_be_invoked.GetAndroidJavaObject( fieldName );
                        translator.Push(L, gen_ret);
                        
                        
                        return 1;
                    }
                    
                }
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }

            // Reached when neither arity test matches, for example when the field name is a number
            // or when four arguments are given.
            return LuaAPI.luaL_error(L, "invalid arguments to UnityEngine.AndroidJavaObject.GetAndroidJavaObject!");
        }
        
        /// <summary>
        /// Field reader for AndroidJavaClass values, with the same two-overload choice by argument
        /// count. The 3-slot form needs a boolean in slot 3; the 2-slot form takes only the name.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetAndroidJavaClass(RealStatePtr L)
        {
            
            try {
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            
                UnityEngine.AndroidJavaObject gen_to_be_invoked = (UnityEngine.AndroidJavaObject)translator.FastGetCSObj(L, 1);
            
            
            
                
                {
                    // Three slots: the receiver, a string or nil name, and a true boolean. Only
                    // this combination selects the overload with the static flag.
                    if(LuaAPI.lua_gettop(L) == 3 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)) && LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 3))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        bool _static = LuaAPI.lua_toboolean(L, 3);
                        
                        UnityEngine.AndroidJavaClass gen_ret = gen_to_be_invoked.GetAndroidJavaClass( fieldName, _static );
                        translator.Push(L, gen_ret);
                        
                        
                        return 1;
                    }
                    // Two slots select the overload without a static flag; lua_gettop makes the
                    // two tests mutually exclusive, so their order does not matter.
                    if(LuaAPI.lua_gettop(L) == 2 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        
                        UnityEngine.AndroidJavaClass gen_ret = gen_to_be_invoked.GetAndroidJavaClass( fieldName );
                        translator.Push(L, gen_ret);
                        
                        
                        return 1;
                    }
                    
                }
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }

            return LuaAPI.luaL_error(L, "invalid arguments to UnityEngine.AndroidJavaObject.GetAndroidJavaClass!");
        }
        
        /// <summary>
        /// Reads an int field. With three slots the boolean in slot 3 is forwarded as the static
        /// flag; with two slots the overload without the flag is used. The value is pushed as a Lua
        /// integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetInt(RealStatePtr L)
        {
            
            try {
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            
                UnityEngine.AndroidJavaObject gen_to_be_invoked = (UnityEngine.AndroidJavaObject)translator.FastGetCSObj(L, 1);
            
            
            
                
                {
                    // Slot 2 may also be nil, which passes this check and reaches the Java bridge
                    // as the field name.
                    if(LuaAPI.lua_gettop(L) == 3 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)) && LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 3))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        bool _static = LuaAPI.lua_toboolean(L, 3);
                        
                        int gen_ret = gen_to_be_invoked.GetInt( fieldName, _static );
                        // Pushed through the same integer path as CallInt, so the whole int range
                        // survives.
                        LuaAPI.xlua_pushinteger(L, gen_ret);
                        
                        
                        return 1;
                    }
                    if(LuaAPI.lua_gettop(L) == 2 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        
                        int gen_ret = gen_to_be_invoked.GetInt( fieldName );
                        LuaAPI.xlua_pushinteger(L, gen_ret);
                        
                        
                        return 1;
                    }
                    
                }
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }

            return LuaAPI.luaL_error(L, "invalid arguments to UnityEngine.AndroidJavaObject.GetInt!");
        }
        
        /// <summary>
        /// Reads a bool field with the same arity choice as GetInt and pushes a real Lua boolean,
        /// so a false field is falsy in Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetBoolean(RealStatePtr L)
        {
            
            try {
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            
                UnityEngine.AndroidJavaObject gen_to_be_invoked = (UnityEngine.AndroidJavaObject)translator.FastGetCSObj(L, 1);
            
            
            
                
                {
                    // A boolean in slot 3 is required; a string such as "true" fails the type test
                    // and falls through to the error.
                    if(LuaAPI.lua_gettop(L) == 3 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)) && LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 3))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        bool _static = LuaAPI.lua_toboolean(L, 3);
                        
                        bool gen_ret = gen_to_be_invoked.GetBoolean( fieldName, _static );
                    LuaAPI.lua_pushboolean(L, gen_ret);
						
                        
                        
                        return 1;
                    }
                    if(LuaAPI.lua_gettop(L) == 2 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        
                        bool gen_ret = gen_to_be_invoked.GetBoolean( fieldName );
                    LuaAPI.lua_pushboolean(L, gen_ret);
						
                        
                        
                        return 1;
                    }
                    
                }
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }

            return LuaAPI.luaL_error(L, "invalid arguments to UnityEngine.AndroidJavaObject.GetBoolean!");
        }
        
        /// <summary>
        /// Reads a byte field and pushes it as an integer from 0 to 255; the arity choice matches
        /// the other Get* wrappers.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetByte(RealStatePtr L)
        {
            
            try {
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            
                UnityEngine.AndroidJavaObject gen_to_be_invoked = (UnityEngine.AndroidJavaObject)translator.FastGetCSObj(L, 1);
            
            
            
                
                {
                    if(LuaAPI.lua_gettop(L) == 3 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)) && LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 3))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        bool _static = LuaAPI.lua_toboolean(L, 3);
                        
                        byte gen_ret = gen_to_be_invoked.GetByte( fieldName, _static );
                        // The unsigned byte widens to int, so a field holding 255 arrives as 255.
                        LuaAPI.xlua_pushinteger(L, gen_ret);
                        
                        
                        return 1;
                    }
                    if(LuaAPI.lua_gettop(L) == 2 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        
                        byte gen_ret = gen_to_be_invoked.GetByte( fieldName );
                        LuaAPI.xlua_pushinteger(L, gen_ret);
                        
                        
                        return 1;
                    }
                    
                }
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }

            return LuaAPI.luaL_error(L, "invalid arguments to UnityEngine.AndroidJavaObject.GetByte!");
        }
        
        /// <summary>
        /// Reads a short field; the signed value is pushed through the integer path, so -1 arrives
        /// as -1.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetShort(RealStatePtr L)
        {
            
            try {
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            
                UnityEngine.AndroidJavaObject gen_to_be_invoked = (UnityEngine.AndroidJavaObject)translator.FastGetCSObj(L, 1);
            
            
            
                
                {
                    if(LuaAPI.lua_gettop(L) == 3 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)) && LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 3))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        bool _static = LuaAPI.lua_toboolean(L, 3);
                        
                        short gen_ret = gen_to_be_invoked.GetShort( fieldName, _static );
                        LuaAPI.xlua_pushinteger(L, gen_ret);
                        
                        
                        return 1;
                    }
                    if(LuaAPI.lua_gettop(L) == 2 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        
                        short gen_ret = gen_to_be_invoked.GetShort( fieldName );
                        LuaAPI.xlua_pushinteger(L, gen_ret);
                        
                        
                        return 1;
                    }
                    
                }
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }

            return LuaAPI.luaL_error(L, "invalid arguments to UnityEngine.AndroidJavaObject.GetShort!");
        }
        
        /// <summary>
        /// Reads a long field and pushes it through lua_pushint64, so values beyond the int range
        /// are not narrowed in this wrapper.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetLong(RealStatePtr L)
        {
            
            try {
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            
                UnityEngine.AndroidJavaObject gen_to_be_invoked = (UnityEngine.AndroidJavaObject)translator.FastGetCSObj(L, 1);
            
            
            
                
                {
                    if(LuaAPI.lua_gettop(L) == 3 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)) && LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 3))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        bool _static = LuaAPI.lua_toboolean(L, 3);
                        
                        long gen_ret = gen_to_be_invoked.GetLong( fieldName, _static );
                    // Uses the 64-bit push just like CallLong, in both branches.
                    LuaAPI.lua_pushint64(L, gen_ret);
						
                        
                        
                        return 1;
                    }
                    if(LuaAPI.lua_gettop(L) == 2 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        
                        long gen_ret = gen_to_be_invoked.GetLong( fieldName );
                    LuaAPI.lua_pushint64(L, gen_ret);
						
                        
                        
                        return 1;
                    }
                    
                }
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }

            return LuaAPI.luaL_error(L, "invalid arguments to UnityEngine.AndroidJavaObject.GetLong!");
        }
        
        /// <summary>
        /// Reads a float field and pushes it widened to double, so the same rounding artifacts as
        /// CallFloat appear: 0.1f arrives as about 0.1000000015.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetFloat(RealStatePtr L)
        {
            
            try {
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            
                UnityEngine.AndroidJavaObject gen_to_be_invoked = (UnityEngine.AndroidJavaObject)translator.FastGetCSObj(L, 1);
            
            
            
                
                {
                    if(LuaAPI.lua_gettop(L) == 3 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)) && LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 3))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        bool _static = LuaAPI.lua_toboolean(L, 3);
                        
                        float gen_ret = gen_to_be_invoked.GetFloat( fieldName, _static );
                    LuaAPI.lua_pushnumber(L, gen_ret);
						
                        
                        
                        return 1;
                    }
                    if(LuaAPI.lua_gettop(L) == 2 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        
                        float gen_ret = gen_to_be_invoked.GetFloat( fieldName );
                    LuaAPI.lua_pushnumber(L, gen_ret);
						
                        
                        
                        return 1;
                    }
                    
                }
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }

            return LuaAPI.luaL_error(L, "invalid arguments to UnityEngine.AndroidJavaObject.GetFloat!");
        }
        
        /// <summary>
        /// Reads a double field and pushes it without conversion.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetDouble(RealStatePtr L)
        {
            
            try {
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            
                UnityEngine.AndroidJavaObject gen_to_be_invoked = (UnityEngine.AndroidJavaObject)translator.FastGetCSObj(L, 1);
            
            
            
                
                {
                    if(LuaAPI.lua_gettop(L) == 3 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)) && LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 3))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        bool _static = LuaAPI.lua_toboolean(L, 3);
                        
                        double gen_ret = gen_to_be_invoked.GetDouble( fieldName, _static );
                    LuaAPI.lua_pushnumber(L, gen_ret);
						
                        
                        
                        return 1;
                    }
                    if(LuaAPI.lua_gettop(L) == 2 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        
                        double gen_ret = gen_to_be_invoked.GetDouble( fieldName );
                    LuaAPI.lua_pushnumber(L, gen_ret);
						
                        
                        
                        return 1;
                    }
                    
                }
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }

            return LuaAPI.luaL_error(L, "invalid arguments to UnityEngine.AndroidJavaObject.GetDouble!");
        }
        
        /// <summary>
        /// Reads a string field and pushes it as a Lua string; the two branches differ only in
        /// whether the static flag is forwarded.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetString(RealStatePtr L)
        {
            
            try {
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            
                UnityEngine.AndroidJavaObject gen_to_be_invoked = (UnityEngine.AndroidJavaObject)translator.FastGetCSObj(L, 1);
            
            
            
                
                {
                    if(LuaAPI.lua_gettop(L) == 3 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)) && LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 3))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        bool _static = LuaAPI.lua_toboolean(L, 3);
                        
                        string gen_ret = gen_to_be_invoked.GetString( fieldName, _static );
                    LuaAPI.lua_pushstring(L, gen_ret);
						
                        
                        
                        return 1;
                    }
                    if(LuaAPI.lua_gettop(L) == 2 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        
                        string gen_ret = gen_to_be_invoked.GetString( fieldName );
                    LuaAPI.lua_pushstring(L, gen_ret);
						
                        
                        
                        return 1;
                    }
                    
                }
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }

            return LuaAPI.luaL_error(L, "invalid arguments to UnityEngine.AndroidJavaObject.GetString!");
        }
        
        /// <summary>
        /// Reads a field holding an array of AndroidJavaObject. The chosen overload depends on
        /// whether a boolean static flag is present, and the result goes to Lua as a C# array
        /// through the translator.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetAndroidJavaObjectArray(RealStatePtr L)
        {
            
            try {
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            
                UnityEngine.AndroidJavaObject gen_to_be_invoked = (UnityEngine.AndroidJavaObject)translator.FastGetCSObj(L, 1);
            
            
            
                
                {
                    if(LuaAPI.lua_gettop(L) == 3 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)) && LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 3))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        bool _static = LuaAPI.lua_toboolean(L, 3);
                        
                        UnityEngine.AndroidJavaObject[] gen_ret = gen_to_be_invoked.GetAndroidJavaObjectArray( fieldName, _static );
                        translator.Push(L, gen_ret);
                        
                        
                        return 1;
                    }
                    if(LuaAPI.lua_gettop(L) == 2 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        
                        UnityEngine.AndroidJavaObject[] gen_ret = gen_to_be_invoked.GetAndroidJavaObjectArray( fieldName );
                        translator.Push(L, gen_ret);
                        
                        
                        return 1;
                    }
                    
                }
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }

            return LuaAPI.luaL_error(L, "invalid arguments to UnityEngine.AndroidJavaObject.GetAndroidJavaObjectArray!");
        }
        
        /// <summary>
        /// Reads an AndroidJavaClass[] field, with the same arity choice, and pushes the array
        /// through the translator.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetAndroidJavaClassArray(RealStatePtr L)
        {
            
            try {
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            
                UnityEngine.AndroidJavaObject gen_to_be_invoked = (UnityEngine.AndroidJavaObject)translator.FastGetCSObj(L, 1);
            
            
            
                
                {
                    if(LuaAPI.lua_gettop(L) == 3 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)) && LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 3))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        bool _static = LuaAPI.lua_toboolean(L, 3);
                        
                        UnityEngine.AndroidJavaClass[] gen_ret = gen_to_be_invoked.GetAndroidJavaClassArray( fieldName, _static );
                        translator.Push(L, gen_ret);
                        
                        
                        return 1;
                    }
                    if(LuaAPI.lua_gettop(L) == 2 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        
                        UnityEngine.AndroidJavaClass[] gen_ret = gen_to_be_invoked.GetAndroidJavaClassArray( fieldName );
                        translator.Push(L, gen_ret);
                        
                        
                        return 1;
                    }
                    
                }
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }

            return LuaAPI.luaL_error(L, "invalid arguments to UnityEngine.AndroidJavaObject.GetAndroidJavaClassArray!");
        }
        
        /// <summary>
        /// Reads an int[] field. With or without the static flag, the array is pushed as one C#
        /// array value.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetIntArray(RealStatePtr L)
        {
            
            try {
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            
                UnityEngine.AndroidJavaObject gen_to_be_invoked = (UnityEngine.AndroidJavaObject)translator.FastGetCSObj(L, 1);
            
            
            
                
                {
                    if(LuaAPI.lua_gettop(L) == 3 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)) && LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 3))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        bool _static = LuaAPI.lua_toboolean(L, 3);
                        
                        int[] gen_ret = gen_to_be_invoked.GetIntArray( fieldName, _static );
                        translator.Push(L, gen_ret);
                        
                        
                        return 1;
                    }
                    if(LuaAPI.lua_gettop(L) == 2 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        
                        int[] gen_ret = gen_to_be_invoked.GetIntArray( fieldName );
                        translator.Push(L, gen_ret);
                        
                        
                        return 1;
                    }
                    
                }
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }

            return LuaAPI.luaL_error(L, "invalid arguments to UnityEngine.AndroidJavaObject.GetIntArray!");
        }
        
        /// <summary>
        /// Reads a bool[] field and pushes it through the translator as a C# array.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetBooleanArray(RealStatePtr L)
        {
            
            try {
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            
                UnityEngine.AndroidJavaObject gen_to_be_invoked = (UnityEngine.AndroidJavaObject)translator.FastGetCSObj(L, 1);
            
            
            
                
                {
                    if(LuaAPI.lua_gettop(L) == 3 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)) && LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 3))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        bool _static = LuaAPI.lua_toboolean(L, 3);
                        
                        bool[] gen_ret = gen_to_be_invoked.GetBooleanArray( fieldName, _static );
                        translator.Push(L, gen_ret);
                        
                        
                        return 1;
                    }
                    if(LuaAPI.lua_gettop(L) == 2 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        
                        bool[] gen_ret = gen_to_be_invoked.GetBooleanArray( fieldName );
                        translator.Push(L, gen_ret);
                        
                        
                        return 1;
                    }
                    
                }
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }

            return LuaAPI.luaL_error(L, "invalid arguments to UnityEngine.AndroidJavaObject.GetBooleanArray!");
        }
        
        /// <summary>
        /// Reads a byte[] field and, like CallByteArray, pushes it as a Lua string rather than as a
        /// C# array.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetByteArray(RealStatePtr L)
        {
            
            try {
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            
                UnityEngine.AndroidJavaObject gen_to_be_invoked = (UnityEngine.AndroidJavaObject)translator.FastGetCSObj(L, 1);
            
            
            
                
                {
                    if(LuaAPI.lua_gettop(L) == 3 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)) && LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 3))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        bool _static = LuaAPI.lua_toboolean(L, 3);
                        
                        byte[] gen_ret = gen_to_be_invoked.GetByteArray( fieldName, _static );
                    // The byte[] overload of lua_pushstring is used, so the field bytes become the
                    // content of a Lua string.
                    LuaAPI.lua_pushstring(L, gen_ret);
						
                        
                        
                        return 1;
                    }
                    if(LuaAPI.lua_gettop(L) == 2 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        
                        byte[] gen_ret = gen_to_be_invoked.GetByteArray( fieldName );
                    LuaAPI.lua_pushstring(L, gen_ret);
						
                        
                        
                        return 1;
                    }
                    
                }
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }

            return LuaAPI.luaL_error(L, "invalid arguments to UnityEngine.AndroidJavaObject.GetByteArray!");
        }
        
        /// <summary>
        /// Reads a field through GetByteArrayToString, which already yields a C# string, and pushes
        /// that string unchanged.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetByteArrayToString(RealStatePtr L)
        {
            
            try {
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            
                UnityEngine.AndroidJavaObject gen_to_be_invoked = (UnityEngine.AndroidJavaObject)translator.FastGetCSObj(L, 1);
            
            
            
                
                {
                    if(LuaAPI.lua_gettop(L) == 3 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)) && LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 3))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        bool _static = LuaAPI.lua_toboolean(L, 3);
                        
                        string gen_ret = gen_to_be_invoked.GetByteArrayToString( fieldName, _static );
                    LuaAPI.lua_pushstring(L, gen_ret);
						
                        
                        
                        return 1;
                    }
                    if(LuaAPI.lua_gettop(L) == 2 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        
                        string gen_ret = gen_to_be_invoked.GetByteArrayToString( fieldName );
                    LuaAPI.lua_pushstring(L, gen_ret);
						
                        
                        
                        return 1;
                    }
                    
                }
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }

            return LuaAPI.luaL_error(L, "invalid arguments to UnityEngine.AndroidJavaObject.GetByteArrayToString!");
        }
        
        /// <summary>
        /// Reads a short[] field and pushes it through the translator as a C# array.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetShortArray(RealStatePtr L)
        {
            
            try {
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            
                UnityEngine.AndroidJavaObject gen_to_be_invoked = (UnityEngine.AndroidJavaObject)translator.FastGetCSObj(L, 1);
            
            
            
                
                {
                    if(LuaAPI.lua_gettop(L) == 3 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)) && LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 3))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        bool _static = LuaAPI.lua_toboolean(L, 3);
                        
                        short[] gen_ret = gen_to_be_invoked.GetShortArray( fieldName, _static );
                        translator.Push(L, gen_ret);
                        
                        
                        return 1;
                    }
                    if(LuaAPI.lua_gettop(L) == 2 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        
                        short[] gen_ret = gen_to_be_invoked.GetShortArray( fieldName );
                        translator.Push(L, gen_ret);
                        
                        
                        return 1;
                    }
                    
                }
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }

            return LuaAPI.luaL_error(L, "invalid arguments to UnityEngine.AndroidJavaObject.GetShortArray!");
        }
        
        /// <summary>
        /// Reads a field through the wrapped object's GetLongAray, exposed to Lua under the same
        /// name, and pushes the long[] result through the translator.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetLongAray(RealStatePtr L)
        {
            
            try {
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            
                UnityEngine.AndroidJavaObject gen_to_be_invoked = (UnityEngine.AndroidJavaObject)translator.FastGetCSObj(L, 1);
            
            
            
                
                {
                    if(LuaAPI.lua_gettop(L) == 3 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)) && LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 3))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        bool _static = LuaAPI.lua_toboolean(L, 3);
                        
                        long[] gen_ret = gen_to_be_invoked.GetLongAray( fieldName, _static );
                        translator.Push(L, gen_ret);
                        
                        
                        return 1;
                    }
                    if(LuaAPI.lua_gettop(L) == 2 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        
                        long[] gen_ret = gen_to_be_invoked.GetLongAray( fieldName );
                        translator.Push(L, gen_ret);
                        
                        
                        return 1;
                    }
                    
                }
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }

            return LuaAPI.luaL_error(L, "invalid arguments to UnityEngine.AndroidJavaObject.GetLongAray!");
        }
        
        /// <summary>
        /// Reads a float[] field and pushes it through the translator; the elements are not widened
        /// in this wrapper.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetFloatArray(RealStatePtr L)
        {
            
            try {
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            
                UnityEngine.AndroidJavaObject gen_to_be_invoked = (UnityEngine.AndroidJavaObject)translator.FastGetCSObj(L, 1);
            
            
            
                
                {
                    if(LuaAPI.lua_gettop(L) == 3 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)) && LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 3))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        bool _static = LuaAPI.lua_toboolean(L, 3);
                        
                        float[] gen_ret = gen_to_be_invoked.GetFloatArray( fieldName, _static );
                        translator.Push(L, gen_ret);
                        
                        
                        return 1;
                    }
                    if(LuaAPI.lua_gettop(L) == 2 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        
                        float[] gen_ret = gen_to_be_invoked.GetFloatArray( fieldName );
                        translator.Push(L, gen_ret);
                        
                        
                        return 1;
                    }
                    
                }
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }

            return LuaAPI.luaL_error(L, "invalid arguments to UnityEngine.AndroidJavaObject.GetFloatArray!");
        }
        
        /// <summary>
        /// Reads a double[] field and pushes it through the translator as a C# array.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetDoubleArray(RealStatePtr L)
        {
            
            try {
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            
                UnityEngine.AndroidJavaObject gen_to_be_invoked = (UnityEngine.AndroidJavaObject)translator.FastGetCSObj(L, 1);
            
            
            
                
                {
                    if(LuaAPI.lua_gettop(L) == 3 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)) && LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 3))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        bool _static = LuaAPI.lua_toboolean(L, 3);
                        
                        double[] gen_ret = gen_to_be_invoked.GetDoubleArray( fieldName, _static );
                        translator.Push(L, gen_ret);
                        
                        
                        return 1;
                    }
                    if(LuaAPI.lua_gettop(L) == 2 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        
                        double[] gen_ret = gen_to_be_invoked.GetDoubleArray( fieldName );
                        translator.Push(L, gen_ret);
                        
                        
                        return 1;
                    }
                    
                }
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }

            return LuaAPI.luaL_error(L, "invalid arguments to UnityEngine.AndroidJavaObject.GetDoubleArray!");
        }
        
        /// <summary>
        /// Reads a string[] field and pushes it through the translator as a C# array, not as a Lua
        /// table.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetStringArray(RealStatePtr L)
        {
            
            try {
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            
                UnityEngine.AndroidJavaObject gen_to_be_invoked = (UnityEngine.AndroidJavaObject)translator.FastGetCSObj(L, 1);
            
            
            
                
                {
                    if(LuaAPI.lua_gettop(L) == 3 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)) && LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 3))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        bool _static = LuaAPI.lua_toboolean(L, 3);
                        
                        string[] gen_ret = gen_to_be_invoked.GetStringArray( fieldName, _static );
                        translator.Push(L, gen_ret);
                        
                        
                        return 1;
                    }
                    if(LuaAPI.lua_gettop(L) == 2 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        
                        string[] gen_ret = gen_to_be_invoked.GetStringArray( fieldName );
                        translator.Push(L, gen_ret);
                        
                        
                        return 1;
                    }
                    
                }
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }

            return LuaAPI.luaL_error(L, "invalid arguments to UnityEngine.AndroidJavaObject.GetStringArray!");
        }
        
        /// <summary>
        /// First of the field writers, which choose an overload by stack size. Four slots are
        /// receiver, field name, value and a boolean static flag; three slots leave out the flag.
        /// Nothing is pushed, so both branches return 0. Any other shape ends at the "invalid
        /// arguments" error.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SetAndroidJavaObject(RealStatePtr L)
        {
            
            try {
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            
                UnityEngine.AndroidJavaObject gen_to_be_invoked = (UnityEngine.AndroidJavaObject)translator.FastGetCSObj(L, 1);
            
            
            
                
                {
                    // translator.Assignable checks that slot 3 can become an AndroidJavaObject
                    // before GetObject converts it, so a plain Lua number in the value slot is
                    // rejected here rather than failing inside the cast.
                    if(LuaAPI.lua_gettop(L) == 4 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)) && translator.Assignable<UnityEngine.AndroidJavaObject>(L, 3) && LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 4))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        // GetObject performs the conversion that Assignable approved; the explicit
                        // cast then gives it the static type the setter needs.
                        UnityEngine.AndroidJavaObject javaObject = (UnityEngine.AndroidJavaObject)translator.GetObject(L, 3, typeof(UnityEngine.AndroidJavaObject));
                        bool _static = LuaAPI.lua_toboolean(L, 4);
                        
                        gen_to_be_invoked.SetAndroidJavaObject( fieldName, javaObject, _static );
                        
                        
                        
                        return 0;
                    }
                    // Three slots select the overload without a static flag; the same Assignable
                    // test guards the value.
                    if(LuaAPI.lua_gettop(L) == 3 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)) && translator.Assignable<UnityEngine.AndroidJavaObject>(L, 3))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        UnityEngine.AndroidJavaObject javaObject = (UnityEngine.AndroidJavaObject)translator.GetObject(L, 3, typeof(UnityEngine.AndroidJavaObject));
                        
                        gen_to_be_invoked.SetAndroidJavaObject( fieldName, javaObject );
                        
                        
                        
                        return 0;
                    }
                    
                }
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }

            return LuaAPI.luaL_error(L, "invalid arguments to UnityEngine.AndroidJavaObject.SetAndroidJavaObject!");
        }
        
        /// <summary>
        /// Writes an AndroidJavaClass into a field through the wrapped object's SetAndroidJavClass,
        /// which Lua also calls by that spelling. The dispatch has the same shape as
        /// _m_SetAndroidJavaObject, with Assignable checking against AndroidJavaClass instead.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SetAndroidJavClass(RealStatePtr L)
        {
            
            try {
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            
                UnityEngine.AndroidJavaObject gen_to_be_invoked = (UnityEngine.AndroidJavaObject)translator.FastGetCSObj(L, 1);
            
            
            
                
                {
                    // The value in slot 3 must be assignable to AndroidJavaClass, and slot 4 must
                    // be a boolean.
                    if(LuaAPI.lua_gettop(L) == 4 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)) && translator.Assignable<UnityEngine.AndroidJavaClass>(L, 3) && LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 4))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        UnityEngine.AndroidJavaClass javaClass = (UnityEngine.AndroidJavaClass)translator.GetObject(L, 3, typeof(UnityEngine.AndroidJavaClass));
                        bool _static = LuaAPI.lua_toboolean(L, 4);
                        
                        gen_to_be_invoked.SetAndroidJavClass( fieldName, javaClass, _static );
                        
                        
                        
                        return 0;
                    }
                    if(LuaAPI.lua_gettop(L) == 3 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)) && translator.Assignable<UnityEngine.AndroidJavaClass>(L, 3))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        UnityEngine.AndroidJavaClass javaClass = (UnityEngine.AndroidJavaClass)translator.GetObject(L, 3, typeof(UnityEngine.AndroidJavaClass));
                        
                        gen_to_be_invoked.SetAndroidJavClass( fieldName, javaClass );
                        
                        
                        
                        return 0;
                    }
                    
                }
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }

            return LuaAPI.luaL_error(L, "invalid arguments to UnityEngine.AndroidJavaObject.SetAndroidJavClass!");
        }
        
        /// <summary>
        /// Writes an int field. The value in slot 3 must have Lua type number, and it is read with
        /// xlua_tointeger. Four slots forward the static flag from slot 4; three slots use the
        /// overload without it.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SetInt(RealStatePtr L)
        {
            
            try {
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            
                UnityEngine.AndroidJavaObject gen_to_be_invoked = (UnityEngine.AndroidJavaObject)translator.FastGetCSObj(L, 1);
            
            
            
                
                {
                    // Only LUA_TNUMBER is accepted for the value. There is no lua_isint64
                    // alternative as in SetLong, so a value that passes only lua_isint64 falls
                    // through to the error.
                    if(LuaAPI.lua_gettop(L) == 4 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)) && LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 3) && LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 4))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        // xlua_tointeger yields an int directly, so no cast is needed here, unlike
                        // SetByte and SetShort.
                        int lVal = LuaAPI.xlua_tointeger(L, 3);
                        bool _static = LuaAPI.lua_toboolean(L, 4);
                        
                        gen_to_be_invoked.SetInt( fieldName, lVal, _static );
                        
                        
                        
                        return 0;
                    }
                    if(LuaAPI.lua_gettop(L) == 3 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)) && LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 3))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        int lVal = LuaAPI.xlua_tointeger(L, 3);
                        
                        gen_to_be_invoked.SetInt( fieldName, lVal );
                        
                        
                        
                        return 0;
                    }
                    
                }
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }

            return LuaAPI.luaL_error(L, "invalid arguments to UnityEngine.AndroidJavaObject.SetInt!");
        }
        
        /// <summary>
        /// Writes a bool field. Here the value itself in slot 3 must be a Lua boolean, and in the
        /// four-slot form slot 4 must be one too, so the call needs either one boolean or two after
        /// the name.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SetBoolean(RealStatePtr L)
        {
            
            try {
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            
                UnityEngine.AndroidJavaObject gen_to_be_invoked = (UnityEngine.AndroidJavaObject)translator.FastGetCSObj(L, 1);
            
            
            
                
                {
                    // Both slots 3 and 4 must be booleans. obj:SetBoolean("f", 1, true) fails the
                    // test because 1 is a number.
                    if(LuaAPI.lua_gettop(L) == 4 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)) && LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 3) && LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 4))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        bool val = LuaAPI.lua_toboolean(L, 3);
                        bool _static = LuaAPI.lua_toboolean(L, 4);
                        
                        gen_to_be_invoked.SetBoolean( fieldName, val, _static );
                        
                        
                        
                        return 0;
                    }
                    if(LuaAPI.lua_gettop(L) == 3 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)) && LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 3))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        bool val = LuaAPI.lua_toboolean(L, 3);
                        
                        gen_to_be_invoked.SetBoolean( fieldName, val );
                        
                        
                        
                        return 0;
                    }
                    
                }
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }

            return LuaAPI.luaL_error(L, "invalid arguments to UnityEngine.AndroidJavaObject.SetBoolean!");
        }
        
        /// <summary>
        /// Writes a byte field. The Lua number is read as an int and then cast to byte before being
        /// passed on.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SetByte(RealStatePtr L)
        {
            
            try {
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            
                UnityEngine.AndroidJavaObject gen_to_be_invoked = (UnityEngine.AndroidJavaObject)translator.FastGetCSObj(L, 1);
            
            
            
                
                {
                    if(LuaAPI.lua_gettop(L) == 4 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)) && LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 3) && LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 4))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        // The byte cast keeps only the low 8 bits in C#'s default unchecked
                        // context, so 300 becomes 44 and -1 becomes 255. Range checks, if needed,
                        // must happen in Lua before the call.
                        byte lVal = (byte)LuaAPI.xlua_tointeger(L, 3);
                        bool _static = LuaAPI.lua_toboolean(L, 4);
                        
                        gen_to_be_invoked.SetByte( fieldName, lVal, _static );
                        
                        
                        
                        return 0;
                    }
                    if(LuaAPI.lua_gettop(L) == 3 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)) && LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 3))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        byte lVal = (byte)LuaAPI.xlua_tointeger(L, 3);
                        
                        gen_to_be_invoked.SetByte( fieldName, lVal );
                        
                        
                        
                        return 0;
                    }
                    
                }
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }

            return LuaAPI.luaL_error(L, "invalid arguments to UnityEngine.AndroidJavaObject.SetByte!");
        }
        
        /// <summary>
        /// Writes a short field from a Lua number read as int and cast to short.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SetShort(RealStatePtr L)
        {
            
            try {
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            
                UnityEngine.AndroidJavaObject gen_to_be_invoked = (UnityEngine.AndroidJavaObject)translator.FastGetCSObj(L, 1);
            
            
            
                
                {
                    if(LuaAPI.lua_gettop(L) == 4 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)) && LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 3) && LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 4))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        // The short cast keeps the low 16 bits in the default unchecked context,
                        // so 40000 becomes -25536.
                        short lVal = (short)LuaAPI.xlua_tointeger(L, 3);
                        bool _static = LuaAPI.lua_toboolean(L, 4);
                        
                        gen_to_be_invoked.SetShort( fieldName, lVal, _static );
                        
                        
                        
                        return 0;
                    }
                    if(LuaAPI.lua_gettop(L) == 3 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)) && LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 3))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        short lVal = (short)LuaAPI.xlua_tointeger(L, 3);
                        
                        gen_to_be_invoked.SetShort( fieldName, lVal );
                        
                        
                        
                        return 0;
                    }
                    
                }
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }

            return LuaAPI.luaL_error(L, "invalid arguments to UnityEngine.AndroidJavaObject.SetShort!");
        }
        
        /// <summary>
        /// Writes a long field. It is the only numeric setter whose value check also admits
        /// lua_isint64 values, so both plain Lua numbers and xLua int64 values reach lua_toint64.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SetLong(RealStatePtr L)
        {
            
            try {
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            
                UnityEngine.AndroidJavaObject gen_to_be_invoked = (UnityEngine.AndroidJavaObject)translator.FastGetCSObj(L, 1);
            
            
            
                
                {
                    // The alternative lua_isint64 test lets 64-bit values that are not LUA_TNUMBER
                    // reach the setter.
                    if(LuaAPI.lua_gettop(L) == 4 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)) && (LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 3) || LuaAPI.lua_isint64(L, 3)) && LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 4))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        // lua_toint64 reads the slot as a 64-bit integer, so a value like
                        // 5000000000 is not narrowed as it would be through xlua_tointeger.
                        long lVal = LuaAPI.lua_toint64(L, 3);
                        bool _static = LuaAPI.lua_toboolean(L, 4);
                        
                        gen_to_be_invoked.SetLong( fieldName, lVal, _static );
                        
                        
                        
                        return 0;
                    }
                    if(LuaAPI.lua_gettop(L) == 3 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)) && (LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 3) || LuaAPI.lua_isint64(L, 3)))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        long lVal = LuaAPI.lua_toint64(L, 3);
                        
                        gen_to_be_invoked.SetLong( fieldName, lVal );
                        
                        
                        
                        return 0;
                    }
                    
                }
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }

            return LuaAPI.luaL_error(L, "invalid arguments to UnityEngine.AndroidJavaObject.SetLong!");
        }
        
        /// <summary>
        /// Writes a float field from a Lua number read as double and then narrowed.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SetFloat(RealStatePtr L)
        {
            
            try {
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            
                UnityEngine.AndroidJavaObject gen_to_be_invoked = (UnityEngine.AndroidJavaObject)translator.FastGetCSObj(L, 1);
            
            
            
                
                {
                    if(LuaAPI.lua_gettop(L) == 4 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)) && LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 3) && LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 4))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        // Narrowing to float rounds to about 7 significant digits, so 123456789 is
                        // stored as 123456792.
                        float lVal = (float)LuaAPI.lua_tonumber(L, 3);
                        bool _static = LuaAPI.lua_toboolean(L, 4);
                        
                        gen_to_be_invoked.SetFloat( fieldName, lVal, _static );
                        
                        
                        
                        return 0;
                    }
                    if(LuaAPI.lua_gettop(L) == 3 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)) && LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 3))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        float lVal = (float)LuaAPI.lua_tonumber(L, 3);
                        
                        gen_to_be_invoked.SetFloat( fieldName, lVal );
                        
                        
                        
                        return 0;
                    }
                    
                }
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }

            return LuaAPI.luaL_error(L, "invalid arguments to UnityEngine.AndroidJavaObject.SetFloat!");
        }
        
        /// <summary>
        /// Writes a double field; lua_tonumber already yields a double, so the value passes through
        /// without conversion.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SetDouble(RealStatePtr L)
        {
            
            try {
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            
                UnityEngine.AndroidJavaObject gen_to_be_invoked = (UnityEngine.AndroidJavaObject)translator.FastGetCSObj(L, 1);
            
            
            
                
                {
                    if(LuaAPI.lua_gettop(L) == 4 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)) && LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 3) && LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 4))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        double lVal = LuaAPI.lua_tonumber(L, 3);
                        bool _static = LuaAPI.lua_toboolean(L, 4);
                        
                        gen_to_be_invoked.SetDouble( fieldName, lVal, _static );
                        
                        
                        
                        return 0;
                    }
                    if(LuaAPI.lua_gettop(L) == 3 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)) && LuaTypes.LUA_TNUMBER == LuaAPI.lua_type(L, 3))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        double lVal = LuaAPI.lua_tonumber(L, 3);
                        
                        gen_to_be_invoked.SetDouble( fieldName, lVal );
                        
                        
                        
                        return 0;
                    }
                    
                }
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }

            return LuaAPI.luaL_error(L, "invalid arguments to UnityEngine.AndroidJavaObject.SetDouble!");
        }
        
        /// <summary>
        /// Writes a string field. Slot 3 accepts nil as well as a string, so a nil value reaches
        /// the Java bridge in the same way a nil field name does.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_SetString(RealStatePtr L)
        {
            
            try {
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
            
            
                UnityEngine.AndroidJavaObject gen_to_be_invoked = (UnityEngine.AndroidJavaObject)translator.FastGetCSObj(L, 1);
            
            
            
                
                {
                    // Both the name in slot 2 and the value in slot 3 may be nil or string; slot 4
                    // must be a boolean in this branch.
                    if(LuaAPI.lua_gettop(L) == 4 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)) && (LuaAPI.lua_isnil(L, 3) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 3)) && LuaTypes.LUA_TBOOLEAN == LuaAPI.lua_type(L, 4))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        string val = LuaAPI.lua_tostring(L, 3);
                        bool _static = LuaAPI.lua_toboolean(L, 4);
                        
                        gen_to_be_invoked.SetString( fieldName, val, _static );
                        
                        
                        
                        return 0;
                    }
                    if(LuaAPI.lua_gettop(L) == 3 && (LuaAPI.lua_isnil(L, 2) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 2)) && (LuaAPI.lua_isnil(L, 3) || LuaTypes.LUA_TSTRING == LuaAPI.lua_type(L, 3)))
                    {
                        string fieldName = LuaAPI.lua_tostring(L, 2);
                        string val = LuaAPI.lua_tostring(L, 3);
                        
                        gen_to_be_invoked.SetString( fieldName, val );
                        
                        
                        
                        return 0;
                    }
                    
                }
				
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }

            return LuaAPI.luaL_error(L, "invalid arguments to UnityEngine.AndroidJavaObject.SetString!");
        }
        
		
		/// <summary>
		/// Takes only the receiver, calls its GetByteArrayInputStream, and pushes the returned
		/// AndroidJavaObject through the translator as the single result.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetByteArrayInputStream(RealStatePtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
                UnityEngine.AndroidJavaObject gen_to_be_invoked = (UnityEngine.AndroidJavaObject)translator.FastGetCSObj(L, 1);
                
                    // No arguments beyond slot 1 are read, so any extra Lua values are ignored
                    // rather than reported.
                    UnityEngine.AndroidJavaObject gen_ret = gen_to_be_invoked.GetByteArrayInputStream(  );
                    translator.Push(L, gen_ret);
                    
                    
                    
                    return 1;
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
		
		
    }
}
