/*
 * Plays a horizontal roll: the plane slides along its local x while the model turns two full rolls
 * and the camera aero shifts and yaws. Curves in the controller's HorizRollArgs shape all of this
 * over totalTime. Prepare captures the starting values and the direction, then Update advances one
 * frame at a time. Past 0.6 of the roll the controller's special reset runs, and past 0.9 the end
 * message is broadcast. Once the camera aero is back at zero sideways, ResetEnd stops the slide.
 */
using UnityEngine;

[System.Serializable]
public class AeroHorizRoll : BaseAero {
    float horizonFullSpeed = 60f;
    
    float horizInitSpeed;

    /// <summary>
    /// Current sideways speed applied each frame; its sign gives the direction, and ResetEnd sets
    /// it to 0.
    /// </summary>
    public float leftSpeed;

    float animTotalTime;
    float startTime;
    float passedTime;

    float lastCalcCameraAeroOffsetX = 0;
    float lastCalcCameraAeroOffsetZ = 0;
    float lastCalcCameraAeroAngleY = 0f;

    HorizRollArgs args;

    Vector3 aeroRotateInitAngles = Vector3.zero;
    Vector3 cameraAeroInitPos = Vector3.zero;
    Vector3 cameraAeroInitAngles = Vector3.zero;

    /// <summary>
    /// Set once the camera aero comes near zero after mid-roll; from then its position is eased by
    /// SmoothDamp instead of the curves.
    /// </summary>
    bool isEndingCameraAeroLocalPos = false;
    Vector3 endingCameraAeroLocalPosVelocity = Vector3.zero;
    Vector3 maxEndingCameraAeroLocalPosSpeed = Vector3.zero;

    /// <summary>
    /// SmoothDamp velocity used to ease cameraAeroInitPos toward zero.
    /// </summary>
    Vector3 CameraInitPositionVelocity;

    /// <summary>
    /// Camera-aero position at the end of the previous frame, used to estimate its velocity when
    /// easing begins.
    /// </summary>
    Vector3 lastCameraAeroLocalPos = Vector3.zero;

    /// <summary>
    /// Last angles written before progress reached 0.9; after that these angles are not changed.
    /// </summary>
    Vector3 cameraAeroTransLocalEulerAnglesBefore09;
    Vector3 modelAeroTransLocalEulerAnglesBefore09;

    /// <summary>
    /// Captures the starting angles and position that the curves offset from.
    /// </summary>
    private void ResetArgs() {
        args = controller.horizRollArgs;
        startTime = Time.time;
        animTotalTime = args.totalTime;
        passedTime = 0f;

        aeroRotateInitAngles = modelAeroTrans.localEulerAngles;
        cameraAeroInitPos = cameraAeroTrans.localPosition;
        cameraAeroInitAngles = cameraAeroTrans.localEulerAngles;

        lastCalcCameraAeroOffsetX = 0;
        lastCalcCameraAeroOffsetZ = 0;
        lastCalcCameraAeroAngleY = 0;
        
        // Euler angles read from a transform lie in 0..360. Values above 180 move to the negative
        // side so later lerps take the short way; for example, 350 becomes -10.
        aeroRotateInitAngles.z = aeroRotateInitAngles.z > 180f ? aeroRotateInitAngles.z - 360f : aeroRotateInitAngles.z;
        cameraAeroInitAngles.y = cameraAeroInitAngles.y > 180f ? cameraAeroInitAngles.y - 360f : cameraAeroInitAngles.y;

        isEndingCameraAeroLocalPos = false;
        endingCameraAeroLocalPosVelocity = Vector3.zero;
        maxEndingCameraAeroLocalPosSpeed = Vector3.zero;

        CameraInitPositionVelocity = Vector3.zero;

        lastCameraAeroLocalPos = cameraAeroTrans.localPosition;
    }
    
    public void Prepare() {
        stateRest = false;
        isSendEndMsg = false;
        ResetArgs();
        ClearAllUsedViriable();

        // RollLeft moves toward negative local x; every other type moves positive.
        horizInitSpeed = controller.aerobaticType == AerobaticType.RollLeft ? -args.horizonFullSpeed : args.horizonFullSpeed;
        leftSpeed = horizInitSpeed;

        aeroController.OnResetCameraoffsetTFRot(cameraParentTrans.localEulerAngles, 1.5f, true);
    }
    
    public void Update() {
        DoPlayerHorizonRoll();
    }

    private void DoPlayerHorizonRoll() {
        // Translate uses the plane's own axes, so the slide is sideways whatever the heading.
        planeTrans.Translate(leftSpeed * Time.deltaTime, 0, 0);

        // Each axis eases to zero with a 3 s smooth time, its speed capped at the size it had when
        // easing began.
        if (isEndingCameraAeroLocalPos) {
            Vector3 newCameraAeroLocalPos = cameraAeroTrans.localPosition;

            newCameraAeroLocalPos.x = Mathf.SmoothDamp(newCameraAeroLocalPos.x, 
                0, ref endingCameraAeroLocalPosVelocity.x, 3f, maxEndingCameraAeroLocalPosSpeed.x);
            newCameraAeroLocalPos.y = Mathf.SmoothDamp(newCameraAeroLocalPos.y, 
                0, ref endingCameraAeroLocalPosVelocity.y, 3f, maxEndingCameraAeroLocalPosSpeed.y);
            newCameraAeroLocalPos.z = Mathf.SmoothDamp(newCameraAeroLocalPos.z, 
                0, ref endingCameraAeroLocalPosVelocity.z, 3f, maxEndingCameraAeroLocalPosSpeed.z);

            cameraAeroTrans.localPosition = newCameraAeroLocalPos;
        }
        
        float newPassedTime = passedTime + Time.deltaTime;
        float currentRollProgress = 1f;

        // While the roll runs, time advances clamped to totalTime; afterwards only the end check
        // below runs.
        if (passedTime < animTotalTime) {
            if (newPassedTime >= animTotalTime) {
                newPassedTime = animTotalTime;
            }

            passedTime = newPassedTime;

            currentRollProgress = passedTime / animTotalTime;
            currentRollProgress = Mathf.Clamp01(currentRollProgress); //this code is to force not < 0;

            // The roll angle is +720 for RollLeft and -720 otherwise, times the curve, and the
            // start angle fades out linearly. For example, start -10, progress 0.5 and curve 0.5
            // give Lerp(350, 360, 0.5) = 355.
            if (currentRollProgress < 0.9f) {
                float planeAngleZ = 720;
                if (controller.aerobaticType == AerobaticType.RollLeft) {
                    planeAngleZ = 720;
                } else {
                    planeAngleZ = -720;
                }
                float progress = args.planeAngleZ_Curve.Evaluate(currentRollProgress);
                float per = planeAngleZ * progress;

                Vector3 newModelAeroEulerAngles = aeroRotateInitAngles;
                newModelAeroEulerAngles.z = Mathf.Lerp(newModelAeroEulerAngles.z + per, per, currentRollProgress);
                modelAeroTrans.localEulerAngles = newModelAeroEulerAngles;
                modelAeroTransLocalEulerAnglesBefore09 = modelAeroTrans.localEulerAngles;
            }

            if (!isEndingCameraAeroLocalPos) {
                Vector3 tempPos = cameraAeroTrans.localPosition;
                float x = Mathf.Abs(args.aeroCameraOffsetX);
                // Sideways target: the configured size signed by direction, plus the camera's own
                // local x.
                x *= controller.aerobaticType == AerobaticType.RollLeft ? 1 : -1;
                x = x + cameraTrans.localPosition.x; //控制器位置不同时，可以让相机也水平移动一定距离
                float cameraAeroOffsetX = args.aeroCameraOffsetX_Curve.Evaluate(currentRollProgress);
                float deltaCameraAeroOffsetX = x * cameraAeroOffsetX;

                // The starting offset decays toward zero on its own 1 s SmoothDamp, and the curve
                // offsets ride on top of it.
                cameraAeroInitPos = Vector3.SmoothDamp(cameraAeroInitPos, Vector3.zero, ref CameraInitPositionVelocity, 1f);
                float currentPosX = cameraAeroInitPos.x + deltaCameraAeroOffsetX;
                tempPos.x = currentPosX;
                lastCalcCameraAeroOffsetX = deltaCameraAeroOffsetX;

                float cameraAeroOffsetZ = args.aeroCameraOffsetZ;
                float cameraAeroOffsetZ_Per = args.aeroCameraOffsetZ_Curve.Evaluate(currentRollProgress);
                float deltaCameraAeroOffsetZ = cameraAeroOffsetZ * cameraAeroOffsetZ_Per;
                float currentPosZ = cameraAeroInitPos.z + deltaCameraAeroOffsetZ;
                 
                tempPos.z = currentPosZ;
                lastCalcCameraAeroOffsetZ = deltaCameraAeroOffsetZ;

                // Lerping from the current y with the overall progress on every frame pulls y
                // toward zero faster as progress grows, and fully at the end.
                tempPos.y = Mathf.Lerp(tempPos.y, 0, currentRollProgress);

                cameraAeroTrans.localPosition = tempPos;

                // Easing starts after half the roll, once x and z are within 0.05 of zero. Its
                // starting velocity is a fifth of last frame's movement per second; for example,
                // 0.01 moved over 0.02 s gives 0.1. Each axis's cap is that speed's size.
                if (currentRollProgress > 0.5f && 
                    Mathf.Abs(tempPos.x) <= 0.05f &&
                    Mathf.Abs(tempPos.z) <= 0.05f) {
                    Vector3 deltaCameraAeroPos = cameraAeroTrans.localPosition - lastCameraAeroLocalPos;
                    endingCameraAeroLocalPosVelocity = (deltaCameraAeroPos / Time.deltaTime) * 0.2f;
                    maxEndingCameraAeroLocalPosSpeed.x = Mathf.Abs(endingCameraAeroLocalPosVelocity.x);
                    maxEndingCameraAeroLocalPosSpeed.y = Mathf.Abs(endingCameraAeroLocalPosVelocity.y);
                    maxEndingCameraAeroLocalPosSpeed.z = Mathf.Abs(endingCameraAeroLocalPosVelocity.z);

                    isEndingCameraAeroLocalPos = true;
                }
            }
            // Camera yaw follows the same pattern as the roll, negated for RollLeft, with the
            // starting yaw faded out by progress.
            if (currentRollProgress < 0.9f) {
                Vector3 cameraAeroRotateEulerAngles = cameraAeroTrans.localEulerAngles;
                float angleY = args.cameraAeroAngleY;
                if (controller.aerobaticType == AerobaticType.RollLeft) {
                    angleY *= -1f;
                }
                float progress = args.cameraAeroAngleY_Curve.Evaluate(currentRollProgress);
                float currentCameraAeroAngleY = angleY * progress;
                float fromAngleY = cameraAeroInitAngles.y + currentCameraAeroAngleY;
                cameraAeroRotateEulerAngles.y = Mathf.Lerp(fromAngleY, currentCameraAeroAngleY, currentRollProgress); 
                lastCalcCameraAeroAngleY = currentCameraAeroAngleY;
                cameraAeroTrans.localEulerAngles = cameraAeroRotateEulerAngles;
                cameraAeroTransLocalEulerAnglesBefore09 = cameraAeroTrans.localEulerAngles;
            }
            
            // Sideways speed is the curve value times the starting speed. After totalTime the last
            // value is kept until ResetEnd sets it to 0.
            leftSpeed = args.horizSpeed_Curve.Evaluate(currentRollProgress) * horizInitSpeed;

            // Runs the controller's special reset once per roll, guarded by stateRest.
            if (!stateRest && currentRollProgress > 0.6f) {
                stateRest = true;
                ResetAfterHozironRoll();
            }
            
            // Broadcast once per roll, with 3 s given as the time left.
            if (!isSendEndMsg && currentRollProgress > 0.9f) {
                isSendEndMsg = true;
                SendMsgEndingForTrail(controller.aerobaticType, 3f);
            }
        } else {
            // After the roll's time, ResetEnd is called only when the camera-aero x has settled
            // within 0.001 of zero.
            if (Mathf.Abs(cameraAeroTrans.localPosition.x) < 0.001f) {
                ResetEnd(true);
            }
        }

        // Recorded after all changes, for the next frame's velocity estimate.
        lastCameraAeroLocalPos = cameraAeroTrans.localPosition;
    }

    void ResetAfterHozironRoll() {
        controller.setSpecialReset();
    }

    void ClearAllUsedViriable() {
    }

    /// <summary>
    /// Zeroing leftSpeed stops the slide; AeroManager also calls this with false when another
    /// aerobatic starts.
    /// </summary>
    public override void ResetEnd(bool normalEnd) {
        ClearAllUsedViriable();
        leftSpeed = 0;
        controller.aerobaticLastStep = false;
    }
}
