using XLua;
using Debug = MyDebug.Debug;

/// <summary>
/// Runs Lua text in the game's environment (the profile's LuaDebug field) and gives the functions the game asks
/// Lua for (FuncMgr).
/// </summary>
public class LuaScriptMgr : DataMgrSingleton<LuaScriptMgr>
{
    public LuaFuncMgr FuncMgr { get; private set; }

    protected override void LoadConfig()
    {
        FuncMgr = new LuaFuncMgr(ConfigDataHelper.ReadFileContent("luaScript_FuncMgr"));
    }

    public void DoString(string script)
    {
        try
        {
            XLuaEnvManager.LuaEnvInst.DoString(script, "LuaDebug");
        }
        catch (LuaException e)
        {
            Debug.LogError("LuaDebug: " + e.Message);
        }
    }
}
