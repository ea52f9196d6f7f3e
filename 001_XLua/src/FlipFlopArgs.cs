/*
 * Holds the duration, rotation curves and camera offsets for the flip-flop aerobatic. All fields
 * are floats or AnimationCurves, so BaseParams serializes each one.
 */
using UnityEngine;
using MiniJSON;
using System;

[System.Serializable]
public class FlipFlopArgs : BaseParams {

    /// <summary>
    /// ResetArgsByAgility overwrites this value whenever it is called.
    /// </summary>
    public float totalTime = 2.2f;

    //root transform
    public AnimationCurve rootAngleX_Curve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));   //model

    //camera parent
    public AnimationCurve rootAngleZ_Curve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
    //camera transform
    public AnimationCurve cameraAngleY_Curve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
    public float aeroCameraOffsetX = 8;
    public AnimationCurve aeroCameraOffsetX_Curve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));

    public float aeroCameraOffsetY = 4.5f;
    public AnimationCurve aeroCameraOffsetY_Curve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));

    public float aeroCameraOffsetZ = -31f;
    public AnimationCurve aeroCameraOffsetZ_Curve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));

    public float cameraAeroAngleX = 8;
    public AnimationCurve cameraAeroAngleX_Curve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));

    public void ResetArgsByAgility(float agility)
    {
        // Maps agility linearly onto the duration: 36 gives 3.1, 46 gives 2.65, and 56 gives 2.2,
        // which equals the field's default.
        totalTime = 3.1f - (agility - 36f) / 20f * 0.9f;
    }
}
