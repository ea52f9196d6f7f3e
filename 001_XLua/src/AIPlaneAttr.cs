using System.Collections.Generic;

/// <summary>
/// Combat numbers of an AI plane of one type and level (Config/AIPlaneAttr): the plane it flies and the name it
/// shows (bosses), its cannon and missile (weapon IDs of the weapon table) and its plane parameters.
/// </summary>
public class AIPlaneAttr
{
    public NpcPlaneAttrType Type;
    public int Level;
    public string Plane;
    public string Alias = string.Empty;
    public string CannonID;
    public string MissileID;
    public Dictionary<ParameterType, float> Attr = new Dictionary<ParameterType, float>();

    public float GetAttrValueOrDefault(ParameterType type)
    {
        float value;
        return Attr.TryGetValue(type, out value) ? value : 0;
    }
}
