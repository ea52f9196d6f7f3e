/*
 * Tests the game's XLua bridge. Lua scripts tune the plane and a cannon shell, send a request
 * through Client, run profile LuaDebug code and call C# wrappers, while C# calls Lua functions
 * through DelegateBridge. Later tests check errors in both directions, wrong argument counts, and
 * that 64-bit integers and floats keep their values. Comparing lua_gettop before and after shows
 * that a failed call leaves the Lua stack as it was.
 */
using System;
using System.Linq;
using GameServer;
using UnityEngine;
using XLua;
using Xunit;
using LuaAPI = XLua.LuaDLL.Lua;

public class LuaTests : GameTest
{
    static object[] Lua(string chunk)
    {
        // Runs a chunk on the shared environment and returns its results in order.
        return XLuaEnvManager.LuaEnvInst.DoString(chunk);
    }

    [Fact]
    public void LuaFlightScriptTunesThePlayersPlane()
    {
        Application.LoadLevel("Level4");
        Frames(1);
        FlyController plane = UnityEngine.Object.FindObjectOfType<FlyController>();
        Assert.Equal(240f, plane.flyParams.planeMaxSpeed);
        // The Lua flight script raises the max speed from 240 to 250 and sets sensitivity to 1.2
        // and agility to 40.
        new FlySystemParamsSetter(new EFFlyCfgDataProvider()).ApplyDynamicArgs(plane);
        Assert.Equal(new[] { 250f, 1.2f, 40f }, new[] { plane.flyParams.planeMaxSpeed, plane.flyParams.sensitivity, plane.agility });
    }

    [Fact]
    public void LuaSendsARequestThroughTheGamesClient()
    {
        using (LocalGameServer server = new LocalGameServer(0, Engine.ResourcesPath))
        {
            // Points Client at the local server. The variable is cleared in finally so later tests
            // do not inherit the URL.
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Url);
            try
            {
                // Returns three values: the request was accepted, an empty request name is
                // refused, and a new Client is a separate object from Client.inst.
                object[] r = Lua("local c = CS.Client.inst local other = CS.Client() other:Release() "
                    + "return c:RequestWithoutMask('ChangeAliasAuto', 'Ace'), c:Request(''), other ~= c");
                Assert.Equal(new object[] { true, false, true }, r);
                // The alias changes only after the ChangeAliasAuto reply arrives, hence the wait.
                Assert.True(Engine.RunUntil(() => UserProfile.inst.UserAlias == "Ace", 100));
            }
            finally
            {
                Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
            }
        }
    }

    [Fact]
    public void LuaTunesACannonShellThroughItsWrapper()
    {
        GameObject shell = new GameObject("Shell");
        BulletMove bullet = shell.AddComponent<BulletMove>();
        bullet.myTransform = shell.transform;
        bullet.myCollider = shell.AddComponent<BoxCollider>();
        LuaEnv env = XLuaEnvManager.LuaEnvInst;
        env.DoString(@"
function Fire(b)
    local p = CS.CannonProperty()
    p.damage, p.speed, p.distance, p.colliderSize = 12, 1000, 1500, 4
    b:InitBullet(b.myTransform, p, true)
    b.damage = b.damage * 2
    b:MoveForward()
    return b.flyTime
end");
        // flyTime is distance over speed: 1500 / 1000 = 1.5.
        Assert.Equal(1.5f, env.Global.Get<DelegateBridge>("Fire").__Gen_Delegate_Imp89(bullet));
        // The script doubles the damage of 12 after InitBullet, giving 24.
        Assert.Equal(24f, bullet.damage);
        // damageName comes from the GameObject's name and isLocal from the true argument, while
        // colliderSize 4 sizes the box on all axes.
        Assert.Equal("Shell", bullet.damageName);
        Assert.True(bullet.isLocal);
        Assert.Equal(Vector3.one * 4f, bullet.myCollider.size);
    }

    [Fact]
    public void ProfileLuaDebugRunsThroughLuaScriptMgr()
    {
        // An UpdateUserProfile RPC carries LuaDebug code, which runs on arrival and logs 6 * 7 as
        // 42.
        MonoSingleton<Server>.inst.Dispatch("Test", "[{\"rpc\": \"UpdateUserProfile\", \"data\": "
            + "\"{\\\"LuaDebug\\\": \\\"CS.UnityEngine.Debug.Log('lua says ' .. 6 * 7)\\\"}\"}]");
        Assert.Contains("lua says 42", Logs);
        UserProfile.inst.LuaDebug = "this is no Lua";
        Assert.Contains(Logs, l => l.StartsWith("Error: LuaDebug: [string \"LuaDebug\"]:1:"));
    }

    [Fact]
    public void LuaDrivesAndroidJavaObjectThroughItsWrapper()
    {
        object[] r = Lua(@"
local o = CS.UnityEngine.AndroidJavaObject('java.util.HashMap', 16)
o:SetString('name', 'ace')
o:SetInt('count', 5, true)
return o, o:GetString('name'), o:GetInt('count', true), o:CallInt('size', false)");
        AndroidJavaObject o = (AndroidJavaObject)r[0];
        Assert.Equal("java.util.HashMap", o.className);
        // The wrapper keeps the class name and constructor arguments it was created with.
        Assert.Equal(new object[] { 16 }, o.constructorArgs);
        Assert.Equal("ace", o.Get<string>("name"));
        Assert.Equal(new object[] { "ace", 5, 0 }, r.Skip(1));
    }

    [Fact]
    public void CSharpCallsLuaThroughTheDelegateBridge()
    {
        LuaEnv env = XLuaEnvManager.LuaEnvInst;
        env.DoString(@"
function Count(o) return o:GetInt('count') + 1 end
function Swap(o, p, a, b) return b .. p, a end
function Aim(o) return CS.UnityEngine.Vector3(1, 2.5, o:GetInt('count')) end
function Fail() error('no fuel') end");
        AndroidJavaObject plane = new AndroidJavaObject("x");
        plane.SetInt("count", 41);
        // Count returns 41 + 1.
        Assert.Equal(42, env.Global.Get<DelegateBridge>("Count").__Gen_Delegate_Imp38(plane));
        string a = "a", b = "b";
        // Lua's two results are written back into the ref arguments: b .. p goes into a, and the
        // old a goes into b.
        env.Global.Get<DelegateBridge>("Swap").__Gen_Delegate_Imp53(plane, "!", ref a, ref b);
        Assert.Equal(new[] { "b!", "a" }, new[] { a, b });
        Assert.Equal(new Vector3(1f, 2.5f, 41f), env.Global.Get<DelegateBridge>("Aim").__Gen_Delegate_Imp99(plane));
        int top = LuaAPI.lua_gettop(env.rawL);
        LuaException e = Assert.Throws<LuaException>(() => env.Global.Get<DelegateBridge>("Fail").__Gen_Delegate_Imp56());
        Assert.Contains("no fuel", e.Message);
        // A Lua error surfaces as a LuaException and leaves the stack top where it was.
        Assert.Equal(top, LuaAPI.lua_gettop(env.rawL));
    }

    [Theory]
    [InlineData("CS.Client(1)", "Client constructor")]
    [InlineData("CS.BulletMove(true)", "BulletMove constructor")]
    [InlineData("CS.UnityEngine.AndroidJavaObject()", "UnityEngine.AndroidJavaObject constructor")]
    [InlineData("CS.UnityEngine.AndroidJavaObject('x'):GetInt()", "UnityEngine.AndroidJavaObject.GetInt")]
    [InlineData("CS.UnityEngine.AndroidJavaObject('x'):SetFloat('f', 1, true, 2)", "UnityEngine.AndroidJavaObject.SetFloat")]
    public void WrongArgumentCountIsALuaErrorNamingTheWrapper(string call, string name)
    {
        LuaException e = Assert.Throws<LuaException>(() => Lua(call));
        // Each wrong count raises an error that starts with the wrapper's name.
        Assert.StartsWith("invalid arguments to " + name + "!", e.Message);
    }

    [Fact]
    public void CSharpExceptionComesBackAsALuaErrorAndLeavesTheStack()
    {
        LuaEnv env = XLuaEnvManager.LuaEnvInst;
        int top = LuaAPI.lua_gettop(env.rawL);
        const string setup = "local o = CS.UnityEngine.AndroidJavaObject('x') o:SetString('s', 'text') ";
        // pcall catches the cast failure: ok is false, err carries the C# exception text, and the
        // values around it stay 1 and 2.
        object[] r = env.DoString(setup + "local a, ok, err, b = 1, pcall(o.GetInt, o, 's') return a, ok, err, 2");
        Assert.Equal(1, r[0]);
        Assert.Equal(false, r[1]);
        Assert.StartsWith("c# exception:System.InvalidCastException", (string)r[2]);
        Assert.Equal(2, r[3]);
        // Without pcall the same failure reaches C# as a LuaException, and the stack is still
        // restored.
        LuaException e = Assert.Throws<LuaException>(() => env.DoString(setup + "local n = o:GetInt('s') return n"));
        Assert.StartsWith("c# exception:System.InvalidCastException", e.Message);
        Assert.Equal(top, LuaAPI.lua_gettop(env.rawL));
    }

    [Fact]
    public void Int64AndFloatKeepTheirValuesAcrossTheBridge()
    {
        // 9007199254740993 is 2^53 + 1, which a double cannot hold, so getting it back exactly
        // proves it crossed as a 64-bit integer.
        object[] r = Lua(@"
local o = CS.UnityEngine.AndroidJavaObject('x')
o:SetLong('id', 9007199254740993)
o:SetFloat('ratio', 0.1)
function Id() return 9007199254740993 end
function Ratio(o, t) return t == CS.ParameterType.armor and o:GetFloat('ratio') or 0 end
return o, o:GetLong('id'), o:GetFloat('ratio')");
        AndroidJavaObject o = (AndroidJavaObject)r[0];
        Assert.Equal(9007199254740993L, o.Get<long>("id"));
        Assert.Equal(0.1f, o.Get<float>("ratio"));
        Assert.Equal(9007199254740993L, r[1]);
        // The float comes back as a double, so it is narrowed before comparing with 0.1f.
        Assert.Equal(0.1f, (float)(double)r[2]);
        LuaTable global = XLuaEnvManager.LuaEnvInst.Global;
        Assert.Equal(9007199254740993L, global.Get<DelegateBridge>("Id").__Gen_Delegate_Imp56());
        // Ratio returns the stored 0.1 only for ParameterType.armor, which shows the enum compares
        // equal across the bridge.
        Assert.Equal(0.1f, global.Get<DelegateBridge>("Ratio").__Gen_Delegate_Imp62(o, ParameterType.armor));
    }
}
