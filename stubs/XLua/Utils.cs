// Stands in for XLua's Utils register calls the generated wrappers make: BeginObjectRegister leaves the object's
// meta, method, getter and setter tables on the stack (-4..-1), RegisterFunc fills one, EndObjectRegister makes them
// the type's metatable; BeginClassRegister/EndClassRegister do the same for the class table Lua reaches as CS.<Type>.
using System;
using XLua.LuaDLL;
using LuaAPI = XLua.LuaDLL.Lua;

namespace XLua
{
    public static class Utils
    {
        public const int OBJ_META_IDX = -4;
        public const int METHOD_IDX = -3;
        public const int GETTER_IDX = -2;
        public const int SETTER_IDX = -1;

        public const int CLS_IDX = -4;
        public const int CLS_META_IDX = -3;
        public const int CLS_GETTER_IDX = -2;
        public const int CLS_SETTER_IDX = -1;

        public static void BeginObjectRegister(Type type, IntPtr L, ObjectTranslator translator, int meta_count, int method_count,
            int getter_count, int setter_count, int type_id = -1)
        {
            KeraLua.Lua lua = LuaAPI.State(L);
            lua.CreateTable(0, meta_count);
            lua.CreateTable(0, method_count);
            lua.CreateTable(0, getter_count);
            lua.CreateTable(0, setter_count);
        }

        public static void RegisterFunc(IntPtr L, int idx, string name, lua_CSFunction func)
        {
            KeraLua.Lua lua = LuaAPI.State(L);
            idx = lua.AbsIndex(idx);
            lua.PushString(name);
            ObjectTranslatorPool.Instance.Find(L).PushCSFunction(L, func);
            lua.RawSet(idx);
        }

        public static void EndObjectRegister(Type type, IntPtr L, ObjectTranslator translator, lua_CSFunction csIndexer,
            lua_CSFunction csNewIndexer, Type base_type, lua_CSFunction arrayIndexer, lua_CSFunction arrayNewIndexer)
        {
            translator.RegisterObjectMeta(L, type);
        }

        /// <summary>The creator becomes the class's __call: CS.Type(args) calls it with the class in slot 1.</summary>
        public static void BeginClassRegister(Type type, IntPtr L, lua_CSFunction creator, int class_field_count,
            int static_getter_count, int static_setter_count)
        {
            KeraLua.Lua lua = LuaAPI.State(L);
            lua.CreateTable(0, class_field_count);
            lua.NewTable();
            lua.CreateTable(0, static_getter_count);
            lua.CreateTable(0, static_setter_count);
            if (creator != null)
            {
                RegisterFunc(L, CLS_META_IDX, "__call", creator);
            }
        }

        public static void EndClassRegister(Type type, IntPtr L, ObjectTranslator translator)
        {
            translator.RegisterClass(L, type);
        }
    }
}
