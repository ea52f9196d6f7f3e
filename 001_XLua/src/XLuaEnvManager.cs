using UnityEngine;
using XLua;

/// <summary>
/// Owns the game's one Lua environment: made on first use, kept across scenes, disposed with this object.
/// </summary>
public class XLuaEnvManager : MonoSingleton<XLuaEnvManager>
{
    private LuaEnv luaEnv;

    public static LuaEnv LuaEnvInst
    {
        get
        {
            XLuaEnvManager manager = inst;
            if (manager.luaEnv == null)
            {
                DontDestroyOnLoad(manager.gameObject);
                manager.luaEnv = new LuaEnv();
            }
            return manager.luaEnv;
        }
    }

    public override void Release()
    {
        if (luaEnv != null)
        {
            luaEnv.Dispose();
            luaEnv = null;
        }
    }
}
