// Stands in for XLua's reflection access: the public fields, properties and methods of a type Lua reaches that its
// generated wrapper does not register (or that has no wrapper), and the constructors of such a class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using XLua.LuaDLL;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua
{
    public partial class ObjectTranslator
    {
        readonly Dictionary<string, lua_CSFunction> methodFunctions = new Dictionary<string, lua_CSFunction>();

        int ObjGet(IntPtr L)
        {
            object obj = FastGetCSObj(L, 1);
            IList list = obj as IList;
            if (list != null && LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER)
            {
                Push(L, list[LuaAPI.xlua_tointeger(L, 2)]);
                return 1;
            }
            return obj == null ? 0 : GetMember(L, obj.GetType(), obj, LuaAPI.lua_tostring(L, 2));
        }

        int ObjSet(IntPtr L)
        {
            object obj = FastGetCSObj(L, 1);
            IList list = obj as IList;
            if (list != null && LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TNUMBER)
            {
                Type element = list.GetType().IsArray ? list.GetType().GetElementType() : typeof(object);
                list[LuaAPI.xlua_tointeger(L, 2)] = GetObject(L, 3, element);
                return 0;
            }
            return SetMember(L, obj.GetType(), obj, LuaAPI.lua_tostring(L, 2));
        }

        int ObjToString(IntPtr L)
        {
            object obj = FastGetCSObj(L, 1);
            // In this stub __tostring gives only obj.ToString(), or "null" when there is no
            // object. XLua's own __tostring adds ": " and the object's hash code after the text.
            LuaAPI.lua_pushstring(L, obj == null ? "null" : obj.ToString());
            return 1;
        }

        int ObjEquals(IntPtr L)
        {
            LuaAPI.lua_pushboolean(L, Equals(FastGetCSObj(L, 1), FastGetCSObj(L, 2)));
            return 1;
        }

        lua_CSFunction StaticGetter(Type type)
        {
            return L => GetMember(L, type, null, LuaAPI.lua_tostring(L, 2));
        }

        lua_CSFunction StaticSetter(Type type)
        {
            return L => SetMember(L, type, null, LuaAPI.lua_tostring(L, 2));
        }

        /// <summary>Called as the class table's __call: slot 1 is the class, the arguments follow.</summary>
        lua_CSFunction Constructor(Type type)
        {
            ConstructorInfo[] ctors = type.GetConstructors();
            return L =>
            {
                if (type.IsValueType && LuaAPI.lua_gettop(L) == 1)
                {
                    Push(L, Activator.CreateInstance(type));
                    return 1;
                }
                return Invoke(L, ctors, null, 2, type.Name + " constructor");
            };
        }

        static BindingFlags Flags(object target)
        {
            return BindingFlags.Public | BindingFlags.FlattenHierarchy | (target == null ? BindingFlags.Static : BindingFlags.Instance);
        }

        static PropertyInfo FindProperty(Type type, object target, string name)
        {
            return type.GetProperties(Flags(target)).FirstOrDefault(p => p.Name == name && p.GetIndexParameters().Length == 0);
        }

        int GetMember(IntPtr L, Type type, object target, string name)
        {
            FieldInfo field = name == null ? null : type.GetField(name, Flags(target));
            PropertyInfo property = field != null || name == null ? null : FindProperty(type, target, name);
            if (field != null)
            {
                Push(L, field.GetValue(target));
            }
            else if (property != null && property.CanRead)
            {
                Push(L, property.GetValue(target, null));
            }
            else
            {
                lua_CSFunction f = name == null ? null : MethodFunction(type, name, target == null);
                if (f == null)
                {
                    return 0;
                }
                PushCSFunction(L, f);
            }
            return 1;
        }

        int SetMember(IntPtr L, Type type, object target, string name)
        {
            FieldInfo field = name == null ? null : type.GetField(name, Flags(target));
            PropertyInfo property = field != null || name == null ? null : FindProperty(type, target, name);
            if (field != null && !field.IsInitOnly && !field.IsLiteral)
            {
                field.SetValue(target, GetObject(L, 3, field.FieldType));
            }
            else if (property != null && property.CanWrite)
            {
                property.SetValue(target, GetObject(L, 3, property.PropertyType), null);
            }
            else
            {
                return LuaAPI.luaL_error(L, "no writable field or property " + name + " in " + type.FullName);
            }
            return 0;
        }

        /// <summary>The Lua function calling the public methods of that name (or null if there are none); an
        /// instance method takes its object in slot 1.</summary>
        lua_CSFunction MethodFunction(Type type, string name, bool isStatic)
        {
            string key = type.AssemblyQualifiedName + (isStatic ? "::" : ":") + name;
            lua_CSFunction f;
            if (!methodFunctions.TryGetValue(key, out f))
            {
                MethodInfo[] methods = type.GetMethods(Flags(isStatic ? null : type)).Where(m => m.Name == name && !m.IsGenericMethodDefinition).ToArray();
                string what = type.FullName + "." + name;
                f = methods.Length == 0 ? null : (lua_CSFunction)(L => Invoke(L, methods, isStatic ? null : FastGetCSObj(L, 1), isStatic ? 1 : 2, what));
                methodFunctions[key] = f;
            }
            return f;
        }

        /// <summary>Calls the first of the overloads whose parameters the arguments from slot first on fit.</summary>
        int Invoke(IntPtr L, MethodBase[] overloads, object target, int first, string what)
        {
            int count = LuaAPI.lua_gettop(L) - first + 1;
            foreach (MethodBase m in overloads)
            {
                ParameterInfo[] ps = m.GetParameters();
                bool rest = ps.Length > 0 && ps[ps.Length - 1].IsDefined(typeof(ParamArrayAttribute), false);
                int fixedCount = rest ? ps.Length - 1 : ps.Length;
                // Only the argument count and the params array decide whether an overload fits. A
                // parameter with a default value still needs an argument here, so a call that
                // leaves it out finds no overload. XLua's reflection calls fill in such defaults.
                if (count < fixedCount || (!rest && count > fixedCount))
                {
                    continue;
                }
                bool fits = true;
                for (int i = 0; i < count && fits; i++)
                {
                    // Assignable rejects every by-ref type, so an overload with a ref or out
                    // parameter never matches here. XLua's reflection calls accept these and
                    // return the out values as extra results.
                    fits = Assignable(L, first + i, i < fixedCount ? ps[i].ParameterType : ps[fixedCount].ParameterType.GetElementType());
                }
                if (!fits)
                {
                    continue;
                }
                object[] args = new object[ps.Length];
                for (int i = 0; i < fixedCount; i++)
                {
                    args[i] = GetObject(L, first + i, ps[i].ParameterType);
                }
                if (rest)
                {
                    Type element = ps[fixedCount].ParameterType.GetElementType();
                    Array extra = Array.CreateInstance(element, count - fixedCount);
                    for (int i = 0; i < extra.Length; i++)
                    {
                        extra.SetValue(GetObject(L, first + fixedCount + i, element), i);
                    }
                    args[fixedCount] = extra;
                }
                ConstructorInfo ctor = m as ConstructorInfo;
                object result = ctor != null ? ctor.Invoke(args) : m.Invoke(target, args);
                if (ctor == null && ((MethodInfo)m).ReturnType == typeof(void))
                {
                    return 0;
                }
                Push(L, result);
                return 1;
            }
            return LuaAPI.luaL_error(L, "invalid arguments to " + what);
        }
    }
}
