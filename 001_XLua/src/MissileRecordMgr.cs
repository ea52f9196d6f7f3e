/// <summary>
/// The player's air-to-air missiles.
/// </summary>
public class MissileRecordMgr : WeaponStockRecordMgr<MissileRecordMgr>
{
    protected override WeaponType Type
    {
        get { return WeaponType.Missile; }
    }
}
