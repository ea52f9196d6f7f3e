/*
 * Keeps the weapon list read from the WeaponAttr JSON and answers lookups on it, by type and id or
 * by code. It also says which codes count as the free weapons. Every lookup scans Weapons in order
 * and takes the first match, so a duplicate entry shadows the later ones.
 */
using System.Collections.Generic;

/// <summary>The weapon table (Config/WeaponAttr) and the free weapons a plane falls back on when its ammo is gone.</summary>
public class WeaponAttrMgr : DataMgrSingleton<WeaponAttrMgr>
{
    public string FreeCannon;
    public string FreeMissile;
    public string FreeMissileGr;
    public List<WeaponAttr> Weapons = new List<WeaponAttr>();

    protected override void LoadConfig()
    {
        ConfigDataHelper.ReadJsonInto(this, "WeaponAttr");
    }

    public WeaponAttr GetWeaponAttr(WeaponType type, int id)
    {
        return Weapons.Find(w => w.WType == type && w.ID == id);
    }

    public WeaponAttr GetWeaponAttr(string code)
    {
        return Weapons.Find(w => w.Code == code);
    }

    public WeaponParam GetWeaponParam(string code)
    {
        WeaponAttr weapon = GetWeaponAttr(code);
        // A code that is not in the list gives null here, and 0 from GetMissileMaxTraceAngle,
        // instead of throwing.
        return weapon == null ? null : weapon.Param;
    }

    public float GetMissileMaxTraceAngle(string code)
    {
        WeaponAttr weapon = GetWeaponAttr(code);
        return weapon == null ? 0 : weapon.MaxTraceAngle;
    }

    public List<string> CannonNames
    {
        // Builds a new list on every read, in table order.
        get { return Weapons.FindAll(w => w.WType == WeaponType.Cannon).ConvertAll(w => w.Code); }
    }

    public List<string> MissileNames
    {
        get { return Weapons.FindAll(w => w.WType == WeaponType.Missile).ConvertAll(w => w.Code); }
    }

    public bool IsFreeWeapon(string code)
    {
        return code == FreeCannon || code == FreeMissile || code == FreeMissileGr;
    }
}
