/// <summary>
/// The player's cannons.
/// </summary>
public class CannonRecordMgr : WeaponStockRecordMgr<CannonRecordMgr>
{
    protected override WeaponType Type
    {
        get { return WeaponType.Cannon; }
    }
}
