/*
 * Applies fly configuration to a FlyController from any IFlyCfgDataProvider: JSON text fills the
 * four argument objects, and a Lua script can adjust them at run time.
 */
using XLua;

public class FlySystemParamsSetter {
    private IFlyCfgDataProvider dataProvider;

    public FlySystemParamsSetter(IFlyCfgDataProvider dataProvider) {
        this.dataProvider = dataProvider;
    }

    public void ApplyArgsFromConfigFile(FlyController flyController) {
        flyController.horizRollArgs.FromJson(dataProvider.GetHorizRollArgs());
        flyController.flipFlopArgs.FromJson(dataProvider.GetFlipFlopArgs());
        flyController.climboutArgs.FromJson(dataProvider.GetClimboutArgs());
        flyController.flyParams.FromJson(dataProvider.GetFlyParams());
    }

    public void ApplyDynamicArgs(FlyController flyController) {
        LuaEnv luaenv = XLuaEnvManager.LuaEnvInst;
        // Runs the script in the shared XLua environment, then looks up its global ResetFlyParams
        // function and calls it with the controller; the returned int is not used.
        luaenv.DoString(dataProvider.GetLua_FlyArgsSetter(), "chunk");

        Delegate_ResetFlyParams resetFlyParams = luaenv.Global.Get<Delegate_ResetFlyParams>("ResetFlyParams");
        resetFlyParams(flyController);
    }

    /// <summary>
    /// Marks the delegate for XLua so a Lua function can be bound to it.
    /// </summary>
    [CSharpCallLua]
    public delegate int Delegate_ResetFlyParams(FlyController flyController);
}
