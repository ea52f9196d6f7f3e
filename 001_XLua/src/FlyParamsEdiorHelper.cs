/*
 * Editor-side config provider that serves the fly configuration and Lua script from TextAssets
 * assigned in the inspector. It applies them to flyController through a FlySystemParamsSetter,
 * either from the component's context menu or through ApplyDynamicArgs.
 */
using UnityEngine;

public class FlyParamsEdiorHelper : MonoBehaviour, IFlyCfgDataProvider {
    public FlyController flyController;

    public TextAsset flyParams; 

    public TextAsset horizRollArgs;

    public TextAsset flipFlopArgs;

    public TextAsset climboutArgs;

    public TextAsset lua_FlyArgsSetter;

    private FlySystemParamsSetter paramsSetter; 

    /// <summary>
    /// Created on first use, with this component as its provider.
    /// </summary>
    private FlySystemParamsSetter ParamsSetter {
        get {
            if (paramsSetter == null) {
                paramsSetter = new FlySystemParamsSetter(this);
            }
            return paramsSetter;
        }
    }

    #region IFlyCfgDataProvider implementation

    /// <summary>
    /// Each getter reads its TextAsset's text, so that asset must be assigned.
    /// </summary>
    public string GetFlyParams() {
        return flyParams.text;
    }

    public string GetHorizRollArgs() {
        return horizRollArgs.text;
    }

    public string GetFlipFlopArgs() {
        return flipFlopArgs.text;
    }

    public string GetClimboutArgs() {
        return climboutArgs.text;
    }

    public string GetLua_FlyArgsSetter() {
        return lua_FlyArgsSetter.text;
    }

    #endregion

    [ContextMenu("读取配置文件参数")]
    public void ApplyArgsFromConfigFile() {
        ParamsSetter.ApplyArgsFromConfigFile(flyController);
    }

    void Update() {
    }

    public void ApplyDynamicArgs() {
        ParamsSetter.ApplyDynamicArgs(flyController);
    }
}
