using System;

[Serializable]
public class GroundProperty : UnitProperty
{
    /// <summary>
    /// 武器类型(火炮或导弹或二合一)
    /// </summary>
    public WeaponType weaponType;

    /// <summary>
    /// 攻击前置时间(从进入进入攻击状态到真正进入攻击的时间段)
    /// </summary>
    public float beforeAttackTime;

    /// <summary>
    /// 攻击间隔时间(攻击时导弹或火炮的最小发射间隔)
    /// </summary>
    public float attackInterval;

    /// <summary>
    /// 火炮最大攻击半径
    /// </summary>
    public float cannonRange = 2500;
    /// <summary>
    /// 火炮最大攻击半径(平方)
    /// </summary>
    public float CannonSqrRange
    {
        // Squared, so distances can be compared without a square root. Example: the default 2500
        // gives 6,250,000.
        get { return cannonRange * cannonRange; }
    }

    /// <summary>
    /// 导弹最大攻击半径
    /// </summary>
    public float missileRagge=2800;
    /// <summary>
    /// 导弹最大攻击半径(平方)
    /// </summary>
    public float MissileSqrRagge
    {
        // Compare against squared distances. Example: the default 2800 gives 7,840,000.
        get { return missileRagge * missileRagge; }
    }
}
