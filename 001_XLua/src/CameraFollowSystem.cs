/*
 * Offsets the chase camera sideways according to turn input, and forward or back according to the
 * power state. Each call writes the result to the camera's local position and rotation.
 * CameraFollow refreshes the stored y and z angles from the transform, updates the stored x and z
 * position offsets, and then writes both back. Because position comes from cameraLocalPosition
 * rather than from the transform, ResetToCurrent and RestVelocity must be called after anything
 * else moves the camera, as the autopilot does on exit. The speed-up curve is sampled relative to
 * speedUpStartTime, which this class reads but never sets.
 */
using UnityEngine;

/*
 * 镜头跟随系统
 */
[System.Serializable]
public class CameraFollowSystem
{
    #region 变量
    Transform planeTrans;
    Transform cameraTrans;
    Transform modelTrans;

    FlyController controller;

    FlyParams flyParams;

    public Vector3 cameraLocalPosition = Vector3.zero;

    /// <summary>
    /// SmoothDamp velocities, with x for the sideways offset and z for the fore-aft offset.
    /// </summary>
    public Vector3 cameraZoomVelocity = Vector3.zero;

    /// <summary>
    /// Only y and z are refreshed from the transform each call; x keeps its stored value.
    /// </summary>
    public Vector3 cameraLocalAngle;

    public float speedUpStartTime;

    public float cameraRotateXVelocity = 0f;
    #endregion

    #region API

    public void Init(FlyController controller)
    {
        this.controller = controller;
        this.planeTrans = controller.planeTrans;
        this.modelTrans = controller.modelTrans;
        this.cameraTrans = controller.cameraTrans;

        this.flyParams = controller.flyParams;
    }

    public void CameraFollow(Vector2 input, PowerState state)
    {
        cameraLocalAngle.y = cameraTrans.localEulerAngles.y;
        cameraLocalAngle.z = cameraTrans.localEulerAngles.z;

        SetCameraPositionX(input);
        SetCameraPositionZ(state);

        cameraTrans.localPosition = cameraLocalPosition;
        cameraTrans.localRotation = Quaternion.Euler(cameraLocalAngle);
    }
    #endregion

    #region Position

    // 镜头左右偏移
    private void SetCameraPositionX(Vector2 input)
    {
        float healTime = flyParams.cameraPositionTime.x;
        // The curve is sampled at the magnitude of input.y and then given input.y's sign. For
        // example, a curve value of 0.5 at |y| = 0.6 with a maximum of 10 gives 5, or -5 when y is
        // -0.6.
        float targetX = flyParams.cameraPositionValueCurveX.Evaluate(Mathf.Abs(input.y)) * controller.cameraMaxPositionX;
        float maxSpeed = float.PositiveInfinity;
        if (Mathf.Abs(cameraLocalPosition.x) < flyParams.cameraPositionXBlockDistance)
        {
            maxSpeed = flyParams.cameraPositionXBlockSpeed;
        }
        maxSpeed = float.PositiveInfinity;
        targetX *= Mathf.Sign(input.y);
        cameraLocalPosition.x = Mathf.SmoothDamp(cameraLocalPosition.x, targetX, ref cameraZoomVelocity.x, healTime, maxSpeed);
    }

    // 镜头前后偏移
    private void SetCameraPositionZ(PowerState state)
    {
        float cameraTargetPositionZ = 0;
        float healTime = 1;
        if (state == PowerState.SpeedUp)
        {
            // Time since the speed-up began, normalised by cameraSpeedUpTime, samples the curve,
            // and the result is scaled by the speed-up offset.
            cameraTargetPositionZ = flyParams.CameraSpeedUpCurve.Evaluate((Time.time - speedUpStartTime) / flyParams.cameraSpeedUpTime)
                * flyParams.cameraSpeedUpPositionZ;

            // The configured offset acts as a floor for the target.
            if (cameraTargetPositionZ < flyParams.cameraSpeedUpPositionZ)
            {
                cameraTargetPositionZ = flyParams.cameraSpeedUpPositionZ;
            }

            // Closes half the remaining gap on each call. The z damping velocity is zeroed so a
            // later SmoothDamp starts from rest.
            cameraLocalPosition.z = Mathf.Lerp(cameraLocalPosition.z, cameraTargetPositionZ, 0.5f);
            cameraZoomVelocity.z = 0f;
            return;
        }
        if (state == PowerState.SpeedDown)
        {
            cameraTargetPositionZ = flyParams.cameraSpeedDownPositionZ;
            healTime = flyParams.cameraSpeedDownTime;
        }
        else if (state == PowerState.AdjustFromSpeedDown || state == PowerState.AdjustFromSpeedUp || state == PowerState.Normal)
        {
            cameraTargetPositionZ = 0f;
            // Normal shares the speed-up adjust time; only AdjustFromSpeedDown uses its own. Any
            // other state keeps target 0 with time 1.
            healTime = state == PowerState.AdjustFromSpeedDown ? flyParams.cameraAdjustSpeedDownTime : flyParams.cameraAdjustSpeedUpTime;
        }

        cameraLocalPosition.z = Mathf.SmoothDamp(cameraLocalPosition.z, cameraTargetPositionZ, ref cameraZoomVelocity.z, healTime);
    }
    #endregion

    #region Rotation

    // 镜头上下偏转
    private void SetCameraRotationX(Vector2 input)
    {
        float healTime = flyParams.cameraAngleXTime;
        // The sign of input.x picks the limit and also signs the angle. For example, -0.5 gives
        // minus half of cameraUpAngleX.
        float angle = input.x < 0 ? input.x * controller.cameraUpAngleX : input.x * controller.cameraDownAngleX;

        cameraLocalAngle.x = Mathf.SmoothDampAngle(cameraLocalAngle.x, angle, ref cameraRotateXVelocity, healTime);
    }
    #endregion

    #region 归位

    public void RestVelocity()
    {
        cameraRotateXVelocity = 0f;
        cameraZoomVelocity = Vector3.zero;
    }

    public void ResetToCurrent()
    {
        // Takes the transform's current values as the new baseline, so the next CameraFollow
        // continues from there instead of jumping.
        cameraLocalAngle = cameraTrans.localEulerAngles;
        cameraLocalPosition = cameraTrans.localPosition;
    }

    public void Reset()
    {
        // Returns both stored values to zero; the next CameraFollow writes the zero position to
        // the transform.
        cameraLocalAngle = Vector3.zero;
        cameraLocalPosition = Vector3.zero;
    }
    #endregion
}
