/*
 * Supplies each fly configuration and the Lua setter script as text, which ConfigDataHelper reads
 * from a file named after that setting.
 */
using UnityEngine;

public class EFFlyCfgDataProvider : IFlyCfgDataProvider {
    #region IFlyCfgDataProvider implementation

    public string GetFlyParams() {
        return ReadData("FlyParams");
    }

    public string GetHorizRollArgs() {
        return ReadData("HorizRollArgs");
    }

    public string GetFlipFlopArgs() {
        return ReadData("FlipFlopArgs");
    }

    public string GetClimboutArgs() {
        return ReadData("ClimboutArgs");
    }

    public string GetLua_FlyArgsSetter() {
        return ReadData("luaScript_FlyArgsSetter");
    }

    #endregion

    /// <summary>
    /// Every getter goes through this one call with a fixed name.
    /// </summary>
    private string ReadData(string fileName) {
        return ConfigDataHelper.ReadFileContent(fileName);
    }
}
