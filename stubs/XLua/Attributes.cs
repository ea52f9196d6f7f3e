// Stands in for XLua's attributes: [CSharpCallLua] marks a delegate type Lua functions are turned into, [Hotfix] a
// class whose methods Lua may replace (no IL is injected here), [MonoPInvokeCallback] a static function native Lua
// calls.
using System;

namespace XLua
{
    [AttributeUsage(AttributeTargets.Delegate | AttributeTargets.Interface)]
    public class CSharpCallLuaAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    public class HotfixAttribute : Attribute
    {
        public HotfixAttribute(HotfixFlag flag = HotfixFlag.Stateless)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type)
        {
        }
    }
}
