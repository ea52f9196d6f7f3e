using System.Collections.Generic;

/// <summary>
/// One weapon of the weapon table (Config/WeaponAttr): its type and ID, its code name, its effect values, its
/// flight parameters and, for missiles, the largest angle it can turn to follow a target.
/// </summary>
public class WeaponAttr
{
    public WeaponType WType;
    public int ID;
    public string Code;
    public Dictionary<WeaponEffectAttr, float> Attr = new Dictionary<WeaponEffectAttr, float>();
    public WeaponParam Param = new WeaponParam();
    public float MaxTraceAngle;
    /// <summary>
    /// The ways to rent the weapon (none for a free one).
    /// </summary>
    public List<WeaponWares> WaresList = new List<WeaponWares>();

    public bool IsFree
    {
        get { return DataMgrSingleton<WeaponAttrMgr>.Inst.IsFreeWeapon(Code); }
    }

    public float GetAttrValueOrDefault(WeaponEffectAttr type)
    {
        float value;
        return Attr.TryGetValue(type, out value) ? value : 0;
    }
}
