/*
 * Holds the duration, angles and camera offsets for the climb-out aerobatic, with each value
 * paired with a curve that by default eases from 0 at time 0 to 1 at time 1. Every field is a
 * float or an AnimationCurve, so BaseParams can serialize all of them.
 */
using System;
using UnityEngine;
using MiniJSON;

[Serializable]
public class ClimboutArgs : BaseParams {

    public float totalTime = 4.52f;

    /// <summary>
    /// 飞机挺立角度
    /// </summary>
    public float rootAngleX = 70f;
    public AnimationCurve rootAngleX_Curve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));

    /// <summary>
    /// 镜头仰头角度
    /// </summary>
    public float cameraAngleX = 10f;
    public AnimationCurve cameraAngleX_Curve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));

    public float aeroCameraOffsetZ = -10f;
    public AnimationCurve aeroCameraOffsetZ_Curve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));

    public float aeroCameraOffsetY = -2f;
    public AnimationCurve aeroCameraOffsetY_Curve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));

    public float aeroCameraPosFollowSpeed = 2;
    public float aeroCameraRotFollowSpeed = 2;

    /// <summary>
    /// 没有使用
    /// </summary>
    [Header("无效")]
    public AnimationCurve cameraAeroRatation_Curve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));

    /// <summary>
    /// 根据敏捷值设置动画参数
    /// </summary>
    /// <param name="agility"></param>
    public void ResetArgsByAgility(float agility)
    {
        // Maps agility linearly onto the duration and replaces the 4.52 default: 36 gives 1.0, 46
        // gives 0.885 and 56 gives 0.77.
        totalTime = 1f - (agility - 36) / 20f * 0.23f;
    }
}
