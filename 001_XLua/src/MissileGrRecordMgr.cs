/// <summary>
/// The player's air-to-ground missiles.
/// </summary>
public class MissileGrRecordMgr : WeaponStockRecordMgr<MissileGrRecordMgr>
{
    protected override WeaponType Type
    {
        get { return WeaponType.MissileGr; }
    }

    /// <summary>
    /// Asks the server for the wares of the ground missile; its answer updates the record.
    /// </summary>
    public void PurchaseWeapon(string weaponName, int waresID)
    {
        Client.inst.Request("PurchaseMissileGr", weaponName, waresID);
    }
}
