/// <summary>
/// The player's air-to-ground missiles.
/// </summary>
public class MissileGrRecordMgr : WeaponStockRecordMgr<MissileGrRecordMgr>
{
    protected override WeaponType Type
    {
        get { return WeaponType.MissileGr; }
    }
}
