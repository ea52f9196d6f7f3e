using System;
using UnityEngine;

[Serializable]
public class UnitProperty
{
    /// <summary>
    /// HP is stored in an XFloat and reached only through the property. Damage can push it below
    /// zero.
    /// </summary>
    private XFloat __hp = new XFloat();
    /// <summary>
    /// 单位HP
    /// </summary>
    public float HP
    {
        get
        {
            return __hp.Value;
        }
        set
        {
            __hp.Value = value;
        }
    }

    /// <summary>
    /// Used as the divisor for every health ratio, so it must be set to a nonzero value before
    /// damage is taken.
    /// </summary>
    private XFloat __originHp = new XFloat();
    /// <summary>
    /// 单位最大HP
    /// </summary>
    public float OriginalHP
    {
        get
        {
            return __originHp.Value;
        }
        set
        {
            __originHp.Value = value;
        }
    }

    /// <summary>
    /// 最高速度
    /// </summary>
    public float maxSpeed;

    /// <summary>
    /// 普通速度
    /// </summary>
    public float normalSpeed;

    /// <summary>
    /// 最低速度
    /// </summary>
    public float minSpeed;

    /// <summary>
    /// 当前速度
    /// </summary>
    public float nowSpeed;

    /// <summary>
    /// 角速度
    /// </summary>
    public float rotateSpeed;

    /// <summary>
    /// 抗干扰持续时间
    /// </summary>
    public float antiInterference;

    /// <summary>
    /// 可躲避导弹的角度占比 0.8(128度) 1(180度)
    /// </summary>
    public float interferMissileAngle;

    /// <summary>
    /// 可干扰导弹锁定的最大距离，到达该距离范围后才会重新锁定目标，可能是由于释放了所有诱饵弹
    /// </summary>
    public float interferLockDistance;

    /// <summary>
    /// 护甲恢复速度，米克劳斯飞机释放技能后，可以使用航炮装甲修复
    /// </summary>
    public float armorRecoverPerSec;
}
