using System;
using UnityEngine;

/// <summary>
/// 火炮类
/// </summary>
[Serializable]
public class CannonProperty : SerializePropertyBase
{
    public string name = string.Empty;

    /// <summary>
    /// 单发伤害
    /// </summary>
    public float damage;

    /// <summary>
    /// 飞行位移
    /// </summary>
    public float distance;

    /// <summary>
    /// 碰撞器大小
    /// </summary>
    public float colliderSize;

    /// <summary>
    /// 子弹飞行速度
    /// </summary>
    public float speed;

    /// <summary>
    /// 是否过热
    /// </summary>
    public bool isHot;

    /// <summary>
    /// 是否重载完毕，原名consumeBullet
    /// </summary>
    public bool isReloaded = true;

    /// <summary>
    /// 火炮穿透伤害
    /// </summary>
    public float cannonPierceDamage;

    /// <summary>
    /// 弹药总量
    /// </summary>
    public int count;

    /// <summary>
    /// 火炮持续开火时间(秒),设0为不过热
    /// </summary>
    public float cannonContinueTime = 3.0f;
    /// <summary>
    /// 火炮开火间隔(秒),设0为没有冷却时间
    /// </summary>
    public float cannonFireRateTime = 0.2f;

    /// <summary>
    /// 已持续开火的时间
    /// </summary>
    public float nowHotTime;

    /// <summary>
    /// 已冷却的时间
    /// </summary>
    public float nowColdTime;

    /// <summary>
    /// The value is kept inside an XFloat wrapper and reached only through the property.
    /// </summary>
    private XFloat __hotTime = new XFloat(0);
    public float hotTime
    {
        get
        {
            return __hotTime.Value;
        }
        set
        {
            __hotTime.Value = value;
        }
    }

    private XFloat __coldTime = new XFloat(0);
    public float coldTime
    {
        get
        {
            return __coldTime.Value;
        }
        set
        {
            __coldTime.Value = value;
        }
    }

    /// <summary>
    /// Defaults to 0.05.
    /// </summary>
    private XFloat __sparkInterval = new XFloat(0.05f);
    public float sparkInterval
    {
        get
        {
            return __sparkInterval.Value;
        }
        set
        {
            __sparkInterval.Value = value;
        }
    }

    public CannonProperty()
    {
    }

    public CannonProperty(string str) : base(str) { }
}
