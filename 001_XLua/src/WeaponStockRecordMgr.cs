using System;
using System.Collections.Generic;
using MiniJSON;

/// <summary>
/// The player's weapons of one type: the one in use and how many rounds of each are left. All three
/// types come in one profile record (MissileGr), a JSON object with a section per weapon type:
/// {"Cannon": {"active": code, "amount": {code: rounds}}, "Missile": ..., "MissileGr": ...}.
/// </summary>
public abstract class WeaponStockRecordMgr<T> where T : WeaponStockRecordMgr<T>, new()
{
    private static T _inst;

    private string activeWeapon = string.Empty;
    private readonly Dictionary<string, int> amounts = new Dictionary<string, int>();
    private readonly Dictionary<string, int> consumed = new Dictionary<string, int>();

    public static T Inst
    {
        get
        {
            if (_inst == null)
            {
                _inst = new T();
            }
            return _inst;
        }
    }

    protected abstract WeaponType Type { get; }

    public void LoadWeapon(string json)
    {
        amounts.Clear();
        consumed.Clear();
        activeWeapon = string.Empty;
        Dictionary<string, object> record = Json.Deserialize(json) as Dictionary<string, object>;
        object section;
        if (record == null || !record.TryGetValue(Type.ToString(), out section))
        {
            return;
        }
        Dictionary<string, object> weapons = (Dictionary<string, object>)section;
        activeWeapon = (string)weapons["active"];
        foreach (KeyValuePair<string, object> amount in (Dictionary<string, object>)weapons["amount"])
        {
            amounts[amount.Key] = Convert.ToInt32(amount.Value);
        }
    }

    public string GetActiveWeapon()
    {
        return activeWeapon;
    }

    public int GetAmountLeft(string weaponName)
    {
        int amount;
        return amounts.TryGetValue(weaponName, out amount) ? amount : 0;
    }

    /// <summary>
    /// The weapon to fly with: the active one while any of it is left after this battle's use, else the free
    /// weapon of the type.
    /// </summary>
    public string GetActiveWeaponTrim()
    {
        if (!string.IsNullOrEmpty(activeWeapon) && GetAmountLeftWithConsume(activeWeapon) > 0)
        {
            return activeWeapon;
        }
        WeaponAttrMgr weapons = DataMgrSingleton<WeaponAttrMgr>.Inst;
        return Type == WeaponType.Cannon ? weapons.FreeCannon : Type == WeaponType.Missile ? weapons.FreeMissile : weapons.FreeMissileGr;
    }

    /// <summary>Counts rounds used in battle; free weapons are never used up.</summary>
    public void ConsumeWeapon(string weaponName, int count)
    {
        if (DataMgrSingleton<WeaponAttrMgr>.Inst.IsFreeWeapon(weaponName))
        {
            return;
        }
        int used;
        consumed.TryGetValue(weaponName, out used);
        consumed[weaponName] = used + count;
    }

    /// <summary>Rounds left less those used in battle; a free weapon has no end (int.MaxValue).</summary>
    public int GetAmountLeftWithConsume(string weaponName)
    {
        if (DataMgrSingleton<WeaponAttrMgr>.Inst.IsFreeWeapon(weaponName))
        {
            return int.MaxValue;
        }
        int used;
        consumed.TryGetValue(weaponName, out used);
        return GetAmountLeft(weaponName) - used;
    }
}
