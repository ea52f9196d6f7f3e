/// <summary>
/// Source of the flight tuning texts: the JSON of FlyParams and the aerobatic args, and the Lua
/// setter script.
/// </summary>
public interface IFlyCfgDataProvider
{
    string GetFlyParams();

    string GetHorizRollArgs();

    string GetFlipFlopArgs();

    string GetClimboutArgs();

    string GetLua_FlyArgsSetter();
}
