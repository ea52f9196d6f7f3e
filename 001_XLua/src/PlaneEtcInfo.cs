/// <summary>
/// A plane as PvP robots may fly it.
/// </summary>
public class PlaneEtcInfo
{
    public string Name;
}
