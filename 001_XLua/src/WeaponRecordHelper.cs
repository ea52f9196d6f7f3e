/// <summary>
/// Works on the player's weapon records together.
/// </summary>
public static class WeaponRecordHelper
{
    /// <summary>
    /// The cannon and missile in use when the battle started.
    /// </summary>
    public static WeaponSnapshot Snapshot { get; private set; }

    public static void TakeSnapshot()
    {
        Snapshot = new WeaponSnapshot { cannon = CannonRecordMgr.Inst.GetActiveWeapon(), missile = MissileRecordMgr.Inst.GetActiveWeapon() };
    }

    /// <summary>
    /// Buys the weapon's wares (by index in its wares list) for the record of its type.
    /// </summary>
    public static void PurchaseWeapon(string weaponName, int waresID)
    {
        WeaponRecordMgr.Inst.PurchaseWeapon(weaponName, waresID);
    }
}
