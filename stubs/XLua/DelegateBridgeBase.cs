// Stands in for XLua's LuaBase, DelegateBridgeBase and the runtime half of DelegateBridge: a C# handle on a Lua
// value kept in the registry, and, for a Lua function, the delegate of a [CSharpCallLua] type that calls it through
// the matching generated __Gen_Delegate_Imp method.
using System;

namespace XLua
{
    public abstract class LuaBase
    {
        protected internal int luaReference;
        protected LuaEnv luaEnv;

        protected LuaBase(int reference, LuaEnv luaenv)
        {
            luaReference = reference;
            luaEnv = luaenv;
        }
    }

    public abstract class DelegateBridgeBase : LuaBase
    {
        protected int errorFuncRef;

        protected DelegateBridgeBase(int reference, LuaEnv luaenv) : base(reference, luaenv)
        {
            errorFuncRef = luaenv.errorFuncRef;
        }

        /// <summary>The delegate of the given type over this Lua function, or null if no bridge method fits it.</summary>
        public abstract Delegate GetDelegateByType(Type type);
    }

    public partial class DelegateBridge : DelegateBridgeBase
    {
        public DelegateBridge(int reference, LuaEnv luaenv) : base(reference, luaenv)
        {
        }

        public override Delegate GetDelegateByType(Type type)
        {
            if (type == typeof(FlySystemParamsSetter.Delegate_ResetFlyParams))
            {
                return new FlySystemParamsSetter.Delegate_ResetFlyParams(__Gen_Delegate_Imp38);
            }
            return null;
        }
    }
}
