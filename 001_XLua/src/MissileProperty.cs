using System;
using UnityEngine;

/// <summary>
/// 导弹类
/// </summary>
[Serializable]
public class MissileProperty : SerializePropertyBase
{
    public string name = string.Empty;

    /// <summary>
    /// 发射时间间隔
    /// </summary>
    private XFloat __reloadTime = new XFloat(0);
    /// <summary>
    /// Stored in an XFloat and read and written only through this property.
    /// </summary>
    public float reloadTime
    {
        get { return __reloadTime.Value; }
        set { __reloadTime.Value = value; }
    }

    /// <summary>
    /// 杀伤力
    /// </summary>
    public float damage;

    /// <summary>
    /// 碰撞器大小
    /// </summary>
    public float colliderSize;

    /// <summary>
    /// 导弹.发射速度
    /// </summary>
    public float speed;

    /// <summary>
    /// 导弹.锁定目标时间
    /// </summary>
    public float lockTime;

    /// <summary>
    /// 锁定距离
    /// </summary>
    public float lockDistance;

    /// <summary>
    /// 最大锁定数量
    /// </summary>
    public int canLockCount;

    /// <summary>
    /// 导弹.目标类型
    /// </summary>
    public TargetType targetType;

    /// <summary>
    /// 导弹.存活时间
    /// </summary>
    public float liveTime;

    /// <summary>
    /// 导弹.转向角度
    /// </summary>
    public float maxRotateAngle;

    /// <summary>
    /// 导弹.限幅状态时转向角度
    /// </summary>
    public float limitRotateAngle1;

    /// <summary>
    /// 导弹造成ssD伤害的概率
    /// </summary>
    public float x2DamageProbability;

    /// <summary>
    /// 内存中自带弹药
    /// </summary>
    public int count;

    /// <summary>
    /// 挂载弹药
    /// </summary>
    public int leftHangCount = 1; //默认挂一个

    /// <summary>
    /// 挂载弹药
    /// </summary>
    public int rightHangCount = 1; //默认挂一个

    /// <summary>
    /// 最大弹药可挂载数量
    /// </summary>
    public int maxHangCount = 2;

    /// <summary>
    /// 导弹燃烧伤害
    /// </summary>
    public float missileBurnDamage;

    public MissileProperty()
    {
    }

    public MissileProperty(string str) : base(str) { }
}
