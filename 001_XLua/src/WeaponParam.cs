using System.Collections.Generic;

/// <summary>Flight parameters of a weapon (speed of its shells or missiles).</summary>
public class WeaponParam
{
    public Dictionary<WeaponEffectAttr, float> Attr = new Dictionary<WeaponEffectAttr, float>();

    public float GetAttrValueOrDefault(WeaponEffectAttr type)
    {
        float value;
        return Attr.TryGetValue(type, out value) ? value : 0;
    }
}
