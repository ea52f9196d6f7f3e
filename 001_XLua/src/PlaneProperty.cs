using System;
using UnityEngine;

[Serializable]
public class PlaneProperty : UnitProperty
{
    /// <summary>
    /// 机型(会引起机型档案UI显示问题)；废弃
    /// </summary>
    public string planeName;

    /// <summary>
    /// 可服用的最大能量
    /// </summary>
    public float maxEnergy;

    /// <summary>
    /// 当前剩余能量
    /// </summary>
    public float nowEnergy;

    /// <summary>
    /// 每秒能量槽能量增加数
    /// </summary>
    public float energyAddPerSec;

    /// <summary>
    /// 动作消耗减低(百分比乘0.01)
    /// </summary>
    public float motionConsumeReduce;

    /// <summary>
    /// 伤害减免(百分比乘0.01)
    /// </summary>
    public float damageReduce;

    /// <summary>
    /// 尾焰最大使用量
    /// </summary>
    public int flameTracerAmount;

    /// <summary>
    /// 尾焰冷却时间
    /// </summary>
    public float flameTracerColdTime;

    /// <summary>
    /// 延时导弹存储时间
    /// </summary>
    public float dfmStorageTime;

    /// <summary>
    /// ！废弃！延时导弹存储距离
    /// </summary>
    public float dfmStorageDistance;

    /// <summary>
    /// 延时导弹自动追踪延时
    /// </summary>
    public float dfmFollowTime;

    /// <summary>
    /// 延时导弹自动追踪扇形偏角
    /// </summary>
    public float dfmFollowAngle;

    /// <summary>
    /// 延时导弹加角度数值
    /// </summary>
    public float dfmMissileAngleAdd;

    /// <summary>
    /// 失速槽消耗速度
    /// </summary>
    public float lostSpeedSpeed;

    /// <summary>
    /// 禁用尾焰
    /// </summary>
    public bool flameTracerEnable = true;
}
