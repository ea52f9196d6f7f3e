using XLua;

/// <summary>
/// The game's functions written in Lua (config luaScript_FuncMgr). The script is run in the current Lua environment
/// before its first call there; a LuaDebug script may redefine the functions afterwards.
/// </summary>
public class LuaFuncMgr
{
    private readonly string script;
    private LuaEnv loadedInto;

    public LuaFuncMgr(string script)
    {
        this.script = script;
    }

    private object Call(string function)
    {
        LuaEnv env = XLuaEnvManager.LuaEnvInst;
        if (loadedInto != env)
        {
            env.DoString(script, "luaScript_FuncMgr");
            loadedInto = env;
        }
        return env.DoString("return " + function + "()", function)[0];
    }

    /// <summary>"name-version-...": Photon players match only within one version.</summary>
    public string GetPhotonIdentity()
    {
        return (string)Call("GetPhotonIdentity");
    }
}
