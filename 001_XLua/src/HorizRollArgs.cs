/*
 * Holds tuning for a horizontal roll move: its duration, camera offsets and camera angle, and
 * sideways speed, each paired with a 0 to 1 curve. ResetArgsByAgility rescales three of these
 * values from an agility score.
 */
using UnityEngine;

[System.Serializable]
public class HorizRollArgs : BaseParams
{
    #region PlaneEulerAngleZ
    public float totalTime = 4.77f;
    /// <summary>
    /// Default curve is a straight ramp from 0 to 1; every curve in this class starts with the same
    /// shape.
    /// </summary>
    public AnimationCurve planeAngleZ_Curve = new AnimationCurve(
        new Keyframe(0f, 0f, 0f, 1f),
        new Keyframe(1f, 1f, 1f, 0f)
    );
    #endregion

    #region Camera
    public float aeroCameraOffsetX = -22f;
    public AnimationCurve aeroCameraOffsetX_Curve = new AnimationCurve(
        new Keyframe(0f, 0f, 0f, 1f),
        new Keyframe(1f, 1f, 1f, 0f)
    );

    public float aeroCameraOffsetZ = -26f;
    public AnimationCurve aeroCameraOffsetZ_Curve = new AnimationCurve(
        new Keyframe(0f, 0f, 0f, 1f),
        new Keyframe(1f, 1f, 1f, 0f)
    );

    public float cameraAeroAngleY = 5f;
    public AnimationCurve cameraAeroAngleY_Curve = new AnimationCurve(
        new Keyframe(0f, 0f, 0f, 1f),
        new Keyframe(1f, 1f, 1f, 0f)
    );
    #endregion

    #region Horiz velocity
    public float horizonFullSpeed = 60f;
    [Header("整个飞机横向移动速度曲线.")]
    public AnimationCurve horizSpeed_Curve = new AnimationCurve(
        new Keyframe(0f, 0f, 0f, 1f),
        new Keyframe(1f, 1f, 1f, 0f)
    );
    #endregion

    public void ResetArgsByAgility(float agility)
    {
        // Linear in agility around 36: each 20 points above 36 shortens the move by 0.6 s. For
        // example, 36 gives 4.2 s and 56 gives 3.6 s.
        totalTime = 4.2f - (agility - 36f) / 20 * 0.6f;
        // Agility 36 gives -18 and 56 gives -13.5, overriding the field's default of -22.
        aeroCameraOffsetX = (agility - 36) / 20 * 4.5f - 18;
        // Agility 36 gives 5.1 and 56 gives 3.8.
        cameraAeroAngleY = 5.1f - (agility - 36) / 20 * 1.3f;
    }
}
