/*
 * Holds the tuning values for flight, input, speed changes and camera response. Every field is a
 * Vector3, Vector2, int, float or AnimationCurve, so BaseParams serializes all of them to JSON by
 * name.
 */
using UnityEngine;
using MiniJSON;
using System;

[Serializable]
public class FlyParams : BaseParams
{
    /// <summary>
    /// 模型根据相应加速值旋转角度的时间
    /// </summary>
    public Vector3 modelRotationTime = new Vector3(0.1f, 1f, 0.985f);
    /// <summary>
    /// 对modelRotationTime插值延迟(模拟重量感)
    /// </summary>
    public float modelRotateZDelay = 0.0f;

    public float modelRotationZForwardTime = 0.91f;

    /// <summary>
    /// 镜头根据相应加速值的偏移量
    /// </summary>
    public Vector3 cameraPositionTime = new Vector3(0.16f, 0.1f, 0.2f);

    /// <summary>
    /// 镜头根据相应加速值的偏移量
    /// </summary>
    public float cameraUpPositionZ = 0f;


    /// <summary>
    /// 镜头根据相应加速值的偏移量
    /// </summary>
    public float cameraDownPositionZ = 0f;

    public float speedUp;

    /// <summary>
    /// These are the caps that FlyController ramps the model's down and up pitch limits toward.
    /// modelUpMaxAngleX also divides the down rate, so it must not be zero.
    /// </summary>
    public float modelDownMaxAngleX = 5.76f;

    public float modelUpMaxAngleX = 5.7f;

    /// <summary>
    /// This is the cap for the Z limit. The ramp rate is proportional to this cap, so the limit
    /// reaches it in 1/modelMaxAngleZUpTime seconds.
    /// </summary>
    public float modelMaxAngleZ = 70f;

    public float modelMaxAngleZUpTime = 1f;

    public float modelAngleDeltaThresholdZ = 65;

    public float modelRotateSpeedZ = 200;

    public float modelMaxAngleY = 3;
    //飞机自身

    public float cameraUpAngleX = 1.91f;

    /// <summary>
    /// This and cameraUpAngleX are the camera pitch caps. cameraUpAngleX also divides the down
    /// rate, so it must not be zero.
    /// </summary>
    public float cameraDownAngleX = 2.19f;

    public float cameraAngleXTime = 0.1f;

    /// <summary>
    /// Sets the per-second growth of the ramped angle limits toward their caps.
    /// </summary>
    public float cameraAngleUpTime = 2.5f;

    public float modelAngleUpTime = 2.5f;

    public float cameraMaxPositionX = 2.06f;

    public float cameraPositionXUpTime = 2.5f;

    public float cameraPositionXBlockSpeed = 5f;

    public float cameraPositionXBlockDistance = 0.8f;

    /// <summary>
    /// This is the lower bound that FlyController's directionSmoothTime eases down to; the upper
    /// bound is fixed at 0.2.
    /// </summary>
    public float directionSmoothTime = 0.1f;  

    /// <summary>
    /// Sets the averaging weight for tilt smoothing: each frame the reading moves 1/count of the
    /// way toward the new sample. A value of 6 moves it one sixth of the way, and 1 disables
    /// smoothing. The value must be at least 1.
    /// </summary>
    public int inputSmoothCacheCnt = 6;

    /// <summary>
    /// Multiplies the tilt before it is divided by maxAcceleration.
    /// </summary>
    public float sensitivity = 1f;

    /// <summary>
    /// Sets the tilt per axis that maps to a full input of 1. Larger tilt is clamped, and neither
    /// component may be zero.
    /// </summary>
    public Vector2 maxAcceleration = new Vector2(0.3946309f, 0.4369127f);

    public float thresholdAngleZ = 2;

    public Vector2 thresholdNeutral = new Vector2(0.3f, 0.15f);

    public float thresholdAcceleration = 5;


    public float planeMaxSpeed = 220;

    public float planeSpeed = 180;

    public float planeMinSpeed = 150;

    public float planeGravitySpeed = 36;

    public Vector2 planeRotateSpeed = new Vector2(43, 43);


    [Space(20)]
    public AnimationCurve CameraSpeedUpCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
    public float speedUpTime = 0.96f;
    public float speedDownTime = 0.3f;
    //除去speed buff 后，单个变化时间
    public float adjustFromSpeedUpTime = 0.2f;
    //除去speed decreate buff 后，单个变化时间
    public float adjustFromSpeedDownTime = 0.3f;

    //慢下来后转弯速度的调整时间
    public float adjustRotateSpeedTime = 0.6f;

    public float addRotateSpeed = 10;

    //rotate speed up
    public float rotateSpeedUpTime = 0.6f;

    public float cameraSpeedDownPositionZ = 1.8f;

    public float cameraSpeedUpPositionZ = -7.8f;

    public float cameraSpeedDownTime = 0.17f;

    public float cameraSpeedUpTime = 0.4f;

    public float cameraAdjustSpeedUpTime = 0.25f;

    public float cameraAdjustSpeedDownTime = 0.3f;


    [Space(20)]
    public AnimationCurve animationClip = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));

    public AnimationCurve modelRotateValueCurveX = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));

    public AnimationCurve modelRotateValueCurveZ = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));

    public AnimationCurve modelRotateSpeedCurveZ = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));

    public AnimationCurve modelRotateValueCurveY = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));

    public AnimationCurve cameraPositionValueCurveX = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
}
