// Stands in for XLua's ObjectTranslator and ObjectTranslatorPool: C# objects held by Lua as userdata (an index into
// the translator's object list, one userdata per live object, released by __gc), values converted both ways, the
// metatable of each type (from its generated wrapper, registered when Lua first reaches the type, or by reflection),
// and C# functions pushed behind the Lua trampoline that turns a reported error into a Lua error.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using KeraLua;
using XLua.LuaDLL;
using LuaAPI = XLua.LuaDLL.Lua;
using KLua = KeraLua.Lua;

namespace XLua
{
    public partial class ObjectTranslator
    {
        class TypeMeta
        {
            public int meta, methods, getters, setters;
        }

        internal readonly LuaEnv luaEnv;
        readonly List<object> objects = new List<object>();
        readonly Stack<int> freeSlots = new Stack<int>();
        readonly Dictionary<object, int> objectSlots = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
        readonly List<lua_CSFunction> functions = new List<lua_CSFunction>();
        readonly Dictionary<lua_CSFunction, int> functionIds = new Dictionary<lua_CSFunction, int>();
        readonly Dictionary<Type, Action<IntPtr>> delayWraps = new Dictionary<Type, Action<IntPtr>>();
        readonly Dictionary<Type, TypeMeta> typeMetas = new Dictionary<Type, TypeMeta>();
        readonly Dictionary<Type, int> classRefs = new Dictionary<Type, int>();
        int wrapRef, objMetaRef, clsMetaRef, newNsRef, cacheRef;

        static readonly LuaFunction dispatch = Dispatch;

        /// <summary>
        /// This stub ignores L and does no work on the Lua state in the constructor; all of that
        /// waits for Init. XLua's constructor sets up its state from L at once.
        /// </summary>
        public ObjectTranslator(LuaEnv luaenv, IntPtr L)
        {
            luaEnv = luaenv;
        }

        /// <summary>Takes the runtime's Lua helpers from the table on top of the stack and sets up the CS table.</summary>
        internal void Init(IntPtr L)
        {
            KLua lua = LuaAPI.State(L);
            wrapRef = HelperRef(lua, "wrap");
            objMetaRef = HelperRef(lua, "objmeta");
            clsMetaRef = HelperRef(lua, "clsmeta");
            newNsRef = HelperRef(lua, "newns");
            cacheRef = HelperRef(lua, "cache");
            lua.GetField(-1, "setcs");
            PushCSFunction(L, CSIndex);
            lua.PCall(1, 0, 0);
        }

        static int HelperRef(KLua lua, string name)
        {
            lua.GetField(-1, name);
            return lua.Ref(LuaRegistry.Index);
        }

        /// <summary>The generated wrapper's __Register runs when Lua first reaches the type.</summary>
        public void DelayWrapLoader(Type type, Action<IntPtr> loader)
        {
            delayWraps[type] = loader;
        }

        #region C# functions

        /// <summary>Pushes f as a Lua function: a C closure over it, behind the trampoline that raises its errors.</summary>
        internal void PushCSFunction(IntPtr L, lua_CSFunction f)
        {
            int id;
            if (!functionIds.TryGetValue(f, out id))
            {
                id = functions.Count;
                functions.Add(f);
                functionIds[f] = id;
            }
            KLua lua = LuaAPI.State(L);
            LuaAPI.lua_getref(L, wrapRef);
            lua.PushInteger(id);
            lua.PushCClosure(dispatch, 1);
            lua.PCall(1, 1, 0);
        }

        // Native Lua calls this for every C# function. It returns (true, results...) or (false, message) to the
        // trampoline; nothing here raises a Lua error, so no longjmp crosses managed frames.
        static int Dispatch(IntPtr L)
        {
            KLua lua = KLua.FromIntPtr(L);
            int n;
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                n = translator.functions[(int)lua.ToInteger((int)LuaRegistry.Index - 1)](L);
            }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                lua.PushString("c# exception:" + inner);
                n = LuaAPI.ERROR_RESULT;
            }
            if (n < 0)
            {
                lua.PushBoolean(false);
                lua.Insert(-2);
                return 2;
            }
            lua.PushBoolean(true);
            lua.Insert(-(n + 1));
            return n + 1;
        }

        #endregion

        #region Objects

        int AddObject(object obj)
        {
            int slot;
            if (freeSlots.Count > 0)
            {
                slot = freeSlots.Pop();
                objects[slot] = obj;
            }
            else
            {
                slot = objects.Count;
                objects.Add(obj);
            }
            if (!obj.GetType().IsValueType)
            {
                objectSlots[obj] = slot;
            }
            return slot;
        }

        int CollectObject(IntPtr L)
        {
            int slot = Marshal.ReadInt32(LuaAPI.State(L).ToUserData(1));
            object obj = objects[slot];
            int current;
            if (obj != null && objectSlots.TryGetValue(obj, out current) && current == slot)
            {
                objectSlots.Remove(obj);
            }
            objects[slot] = null;
            freeSlots.Push(slot);
            return 0;
        }

        /// <summary>The C# object held by the userdata at idx, or null for any other value.</summary>
        public object FastGetCSObj(IntPtr L, int idx)
        {
            KLua lua = LuaAPI.State(L);
            if (lua.Type(idx) != LuaType.UserData || lua.GetMetaField(idx, "__csobj") == LuaType.Nil)
            {
                return null;
            }
            lua.Pop(1);
            return objects[Marshal.ReadInt32(lua.ToUserData(idx))];
        }

        void PushObject(IntPtr L, object obj)
        {
            KLua lua = LuaAPI.State(L);
            int slot;
            if (objectSlots.TryGetValue(obj, out slot))
            {
                LuaAPI.lua_getref(L, cacheRef);
                if (lua.RawGetInteger(-1, slot) != LuaType.Nil)
                {
                    lua.Remove(-2);
                    return;
                }
                lua.Pop(2);
            }
            slot = AddObject(obj);
            Marshal.WriteInt32(lua.NewUserData(sizeof(int)), slot);
            LuaAPI.lua_getref(L, GetTypeMeta(L, obj.GetType()).meta);
            lua.SetMetaTable(-2);
            LuaAPI.lua_getref(L, cacheRef);
            lua.PushCopy(-2);
            lua.RawSetInteger(-2, slot);
            lua.Pop(1);
        }

        #endregion

        #region Pushing

        public void Push(IntPtr L, object o)
        {
            KLua lua = LuaAPI.State(L);
            if (o == null)
            {
                lua.PushNil();
                return;
            }
            Type t = o.GetType();
            if (t.IsPrimitive)
            {
                if (o is bool) lua.PushBoolean((bool)o);
                else if (o is float || o is double) lua.PushNumber(Convert.ToDouble(o));
                else if (o is IntPtr) lua.PushLightUserData((IntPtr)o);
                else if (o is ulong) lua.PushInteger((long)(ulong)o);
                else lua.PushInteger(Convert.ToInt64(o));
            }
            else if (o is string) lua.PushString((string)o);
            else if (o is LuaBase) LuaAPI.lua_getref(L, ((LuaBase)o).luaReference);
            else PushObject(L, o);
        }

        public void PushAny(IntPtr L, object o)
        {
            Push(L, o);
        }

        public void PushUnityEngineVector2(IntPtr L, UnityEngine.Vector2 val) { Push(L, val); }

        /// <summary>
        /// This stub boxes the Vector3 and pushes it as an ordinary object userdata, so every push
        /// makes a new userdata. XLua's generated packer copies the value into a struct userdata
        /// instead.
        /// </summary>
        public void PushUnityEngineVector3(IntPtr L, UnityEngine.Vector3 val) { Push(L, val); }

        public void PushGameModes(IntPtr L, GameModes val) { Push(L, val); }

        public void PushPlaneCategory(IntPtr L, PlaneCategory val) { Push(L, val); }

        public void PushCostType(IntPtr L, CostType val) { Push(L, val); }

        public void PushPvpResult(IntPtr L, PvpResult val) { Push(L, val); }

        #endregion

        #region Getting

        /// <summary>The value at idx as type t (numbers converted, functions made delegates, tables LuaTables).</summary>
        public object GetObject(IntPtr L, int idx, Type t)
        {
            KLua lua = LuaAPI.State(L);
            switch (LuaAPI.lua_type(L, idx))
            {
                case LuaTypes.LUA_TBOOLEAN:
                    return lua.ToBoolean(idx);
                case LuaTypes.LUA_TNUMBER:
                    return GetNumber(L, idx, Nullable.GetUnderlyingType(t) ?? t);
                case LuaTypes.LUA_TSTRING:
                    return t == typeof(byte[]) ? (object)LuaAPI.lua_tobytes(L, idx) : LuaAPI.lua_tostring(L, idx);
                case LuaTypes.LUA_TLIGHTUSERDATA:
                    return lua.ToUserData(idx);
                case LuaTypes.LUA_TUSERDATA:
                    return FastGetCSObj(L, idx);
                case LuaTypes.LUA_TFUNCTION:
                    return GetDelegate(L, idx, t);
                case LuaTypes.LUA_TTABLE:
                    // A table always becomes a LuaTable here, whatever t asks for. XLua converts a
                    // table into an array, List, Dictionary, [CSharpCallLua] interface or struct
                    // when the target type calls for one. In this stub, a caller that casts the
                    // result to such a type gets an InvalidCastException.
                    lua.PushCopy(idx);
                    return new LuaTable(LuaAPI.luaL_ref(L), luaEnv);
                default:
                    return t.IsValueType && Nullable.GetUnderlyingType(t) == null ? Activator.CreateInstance(t) : null;
            }
        }

        object GetNumber(IntPtr L, int idx, Type t)
        {
            bool isInteger = LuaAPI.lua_isint64(L, idx);
            if (t == typeof(object) || t == typeof(ValueType))
            {
                if (!isInteger) return LuaAPI.lua_tonumber(L, idx);
                long v = LuaAPI.lua_toint64(L, idx);
                return v >= int.MinValue && v <= int.MaxValue ? (object)(int)v : v;
            }
            if (t.IsEnum) return Enum.ToObject(t, LuaAPI.lua_toint64(L, idx));
            if (t == typeof(string)) return LuaAPI.lua_tostring(L, idx);
            if (t == typeof(double)) return LuaAPI.lua_tonumber(L, idx);
            if (t == typeof(float)) return (float)LuaAPI.lua_tonumber(L, idx);
            if (t == typeof(decimal)) return (decimal)LuaAPI.lua_tonumber(L, idx);
            if (t == typeof(ulong)) return (ulong)LuaAPI.lua_toint64(L, idx);
            if (t.IsPrimitive) return Convert.ChangeType(LuaAPI.lua_toint64(L, idx), t);
            return isInteger ? (object)LuaAPI.lua_toint64(L, idx) : LuaAPI.lua_tonumber(L, idx);
        }

        /// <summary>A Lua function as a DelegateBridge, or as a delegate of a [CSharpCallLua] type through it.</summary>
        object GetDelegate(IntPtr L, int idx, Type t)
        {
            bool bridge = t.IsAssignableFrom(typeof(DelegateBridge));
            if (!bridge && !typeof(Delegate).IsAssignableFrom(t))
            {
                return null;
            }
            LuaAPI.lua_pushvalue(L, idx);
            DelegateBridge b = new DelegateBridge(LuaAPI.luaL_ref(L), luaEnv);
            if (bridge)
            {
                return b;
            }
            Delegate d = b.GetDelegateByType(t);
            if (d == null)
            {
                throw new InvalidCastException("no delegate bridge for " + t + " (add [CSharpCallLua])");
            }
            return d;
        }

        public void Get(IntPtr L, int idx, out UnityEngine.Vector3 val)
        {
            // A Lua table comes back as a LuaTable, so this cast throws InvalidCastException. XLua
            // unpacks a table with x, y and z fields into a Vector3. A nil or missing value gives
            // Vector3.zero here, through GetObject's default case.
            val = (UnityEngine.Vector3)GetObject(L, idx, typeof(UnityEngine.Vector3));
        }

        /// <summary>The values from index to the top, as T.</summary>
        public T[] GetParams<T>(IntPtr L, int index)
        {
            int top = LuaAPI.lua_gettop(L);
            T[] result = new T[Math.Max(0, top - index + 1)];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = (T)GetObject(L, index + i, typeof(T));
            }
            return result;
        }

        public bool Assignable<T>(IntPtr L, int idx)
        {
            return Assignable(L, idx, typeof(T));
        }

        public bool Assignable(IntPtr L, int idx, Type t)
        {
            if (t.IsByRef)
            {
                return false;
            }
            Type u = Nullable.GetUnderlyingType(t) ?? t;
            switch (LuaAPI.lua_type(L, idx))
            {
                case LuaTypes.LUA_TNONE:
                    return false;
                case LuaTypes.LUA_TNIL:
                    return !t.IsValueType || u != t;
                case LuaTypes.LUA_TBOOLEAN:
                    return u == typeof(bool) || t == typeof(object);
                case LuaTypes.LUA_TNUMBER:
                    return (u.IsPrimitive && u != typeof(bool) && u != typeof(IntPtr)) || u.IsEnum || u == typeof(decimal) || t == typeof(object);
                case LuaTypes.LUA_TSTRING:
                    return t == typeof(string) || t == typeof(byte[]) || t == typeof(object);
                case LuaTypes.LUA_TLIGHTUSERDATA:
                    return t == typeof(IntPtr) || t == typeof(object);
                case LuaTypes.LUA_TUSERDATA:
                    return t.IsInstanceOfType(FastGetCSObj(L, idx));
                case LuaTypes.LUA_TFUNCTION:
                    return typeof(Delegate).IsAssignableFrom(t) || t.IsAssignableFrom(typeof(DelegateBridge));
                default:
                    return t.IsAssignableFrom(typeof(LuaTable));
            }
        }

        #endregion

        #region Type registration

        TypeMeta GetTypeMeta(IntPtr L, Type type)
        {
            TypeMeta m;
            if (typeMetas.TryGetValue(type, out m))
            {
                return m;
            }
            Action<IntPtr> loader;
            if (delayWraps.TryGetValue(type, out loader))
            {
                delayWraps.Remove(type);
                loader(L);
                return typeMetas[type];
            }
            // No wrapper: the nearest wrapped base type's tables, the rest by reflection.
            TypeMeta baseMeta = null;
            for (Type b = type.BaseType; b != null && baseMeta == null; b = b.BaseType)
            {
                if (typeMetas.ContainsKey(b) || delayWraps.ContainsKey(b))
                {
                    baseMeta = GetTypeMeta(L, b);
                }
            }
            KLua lua = LuaAPI.State(L);
            lua.NewTable();
            if (baseMeta == null)
            {
                lua.NewTable();
                lua.NewTable();
                lua.NewTable();
            }
            else
            {
                LuaAPI.lua_getref(L, baseMeta.methods);
                LuaAPI.lua_getref(L, baseMeta.getters);
                LuaAPI.lua_getref(L, baseMeta.setters);
            }
            RegisterObjectMeta(L, type);
            return typeMetas[type];
        }

        /// <summary>Makes the metatable of type from the meta, method, getter and setter tables on the stack; pops them.</summary>
        internal void RegisterObjectMeta(IntPtr L, Type type)
        {
            KLua lua = LuaAPI.State(L);
            int top = lua.GetTop();
            LuaAPI.lua_getref(L, objMetaRef);
            for (int i = top - 3; i <= top; i++)
            {
                lua.PushCopy(i);
            }
            PushCSFunction(L, ObjGet);
            PushCSFunction(L, ObjSet);
            PushCSFunction(L, CollectObject);
            PushCSFunction(L, ObjToString);
            PushCSFunction(L, ObjEquals);
            lua.PCall(9, 0, 0);
            TypeMeta m = new TypeMeta();
            m.setters = LuaAPI.luaL_ref(L);
            m.getters = LuaAPI.luaL_ref(L);
            m.methods = LuaAPI.luaL_ref(L);
            m.meta = LuaAPI.luaL_ref(L);
            typeMetas[type] = m;
        }

        /// <summary>Finishes the class table of type from the class, meta, getter and setter tables on the stack
        /// (popped) and puts it in CS under the type's full name.</summary>
        internal void RegisterClass(IntPtr L, Type type)
        {
            KLua lua = LuaAPI.State(L);
            int top = lua.GetTop();
            LuaAPI.lua_getref(L, clsMetaRef);
            for (int i = top - 3; i <= top; i++)
            {
                lua.PushCopy(i);
            }
            PushCSFunction(L, StaticGetter(type));
            PushCSFunction(L, StaticSetter(type));
            lua.PCall(6, 0, 0);
            lua.SetTop(top - 3);
            string[] path = type.FullName.Split('.');
            lua.PushGlobalTable();
            lua.PushString("CS");
            lua.RawGet(-2);
            lua.Remove(-2);
            for (int i = 0; i < path.Length - 1; i++)
            {
                lua.PushString(path[i]);
                if (lua.RawGet(-2) != LuaType.Table)
                {
                    lua.Pop(1);
                    LuaAPI.lua_getref(L, newNsRef);
                    lua.PushString(string.Join(".", path, 0, i + 1));
                    lua.PCall(1, 1, 0);
                    lua.PushString(path[i]);
                    lua.PushCopy(-2);
                    lua.RawSet(-4);
                }
                lua.Remove(-2);
            }
            lua.PushString(path[path.Length - 1]);
            lua.PushCopy(-3);
            lua.RawSet(-3);
            lua.Pop(1);
            classRefs[type] = LuaAPI.luaL_ref(L);
        }

        void PushClass(IntPtr L, Type type)
        {
            if (!classRefs.ContainsKey(type))
            {
                Action<IntPtr> loader;
                if (delayWraps.TryGetValue(type, out loader))
                {
                    delayWraps.Remove(type);
                    loader(L);
                }
                else
                {
                    Utils.BeginClassRegister(type, L, Constructor(type), 0, 0, 0);
                    Utils.EndClassRegister(type, L, this);
                }
            }
            LuaAPI.lua_getref(L, classRefs[type]);
        }

        // CS.<name> and CS.<namespace>.<name>: a type gives its class table, a namespace a table for the next name.
        int CSIndex(IntPtr L)
        {
            KLua lua = LuaAPI.State(L);
            lua.PushString(".fqn");
            lua.RawGet(1);
            string ns = LuaAPI.lua_tostring(L, -1);
            string name = LuaAPI.lua_tostring(L, 2);
            lua.SetTop(2);
            string fqn = ns == null ? name : ns + "." + name;
            Type type = name == null ? null : FindType(fqn);
            if (type != null)
            {
                PushClass(L, type);
            }
            else if (name != null && IsNamespace(fqn))
            {
                LuaAPI.lua_getref(L, newNsRef);
                lua.PushString(fqn);
                lua.PCall(1, 1, 0);
                lua.PushCopy(2);
                lua.PushCopy(-2);
                lua.RawSet(1);
            }
            else
            {
                lua.PushNil();
            }
            return 1;
        }

        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        static HashSet<string> namespaces;

        static Type FindType(string fqn)
        {
            Type type;
            if (!types.TryGetValue(fqn, out type))
            {
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    type = a.GetType(fqn, false);
                    if (type != null) break;
                }
                types[fqn] = type;
            }
            return type;
        }

        static bool IsNamespace(string fqn)
        {
            if (namespaces == null)
            {
                namespaces = new HashSet<string>();
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] all;
                    try { all = a.GetTypes(); }
                    catch (ReflectionTypeLoadException e) { all = e.Types; }
                    foreach (Type t in all)
                    {
                        for (string ns = t == null ? null : t.Namespace; !string.IsNullOrEmpty(ns); ns = ns.Contains(".") ? ns.Substring(0, ns.LastIndexOf('.')) : null)
                        {
                            namespaces.Add(ns);
                        }
                    }
                }
            }
            return namespaces.Contains(fqn);
        }

        #endregion
    }

    /// <summary>The translator of each Lua state (a coroutine's thread finds its main state's).</summary>
    public class ObjectTranslatorPool
    {
        public static readonly ObjectTranslatorPool Instance = new ObjectTranslatorPool();

        readonly Dictionary<IntPtr, ObjectTranslator> translators = new Dictionary<IntPtr, ObjectTranslator>();
        IntPtr lastL;
        ObjectTranslator last;

        public void Add(IntPtr L, ObjectTranslator translator)
        {
            translators[L] = translator;
        }

        public ObjectTranslator Find(IntPtr L)
        {
            if (L != lastL || last == null)
            {
                ObjectTranslator t;
                if (!translators.TryGetValue(L, out t))
                {
                    t = translators[KLua.FromIntPtr(L).MainThread.Handle];
                }
                lastL = L;
                last = t;
            }
            return last;
        }

        public void Remove(IntPtr L)
        {
            translators.Remove(L);
            lastL = IntPtr.Zero;
            last = null;
        }
    }
}
