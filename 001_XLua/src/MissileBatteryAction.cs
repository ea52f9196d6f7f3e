/// <summary>A ground missile battery: fires a missile at the nearest opposing unit within lock range every reload time.</summary>
public class MissileBatteryAction : CannonBatteryAction
{
    protected override float Range
    {
        get { return missilePropertyToAir.lockDistance; }
    }

    protected override float AttackInterval
    {
        get { return missilePropertyToAir.reloadTime; }
    }

    protected override void Attack()
    {
        MissileFire();
    }
}
