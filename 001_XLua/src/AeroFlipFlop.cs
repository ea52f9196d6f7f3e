/*
 * Plays a flip-flop aerobatic in two phases: Prepare runs once, then Update advances it each
 * frame. In the first phase the camera rig is detached from the plane so it follows only the
 * plane's movement. Meanwhile curves from the controller's FlipFlopArgs pitch the plane to -180
 * and roll it to 180 degrees, turn the rig 180 degrees in yaw, and reshape the camera-aero offset
 * and pitch. In the three-second second phase the rig is reattached, the shared AeroController
 * eases the camera back, the flight systems are reset and ResetEnd closes the move. A temporary
 * object copies the rig's world pose until then.
 */
using UnityEngine;

[System.Serializable]
public class AeroFlipFlop : BaseAero {
    /// <summary>
    /// Plane position at the previous frame; updateCameraPosition moves the detached rig by the
    /// difference.
    /// </summary>
    Vector3 rootLastPosition = Vector3.zero;
    /// <summary>
    /// True while cameraParentTrans has no parent, from Prepare until the first frame of the return
    /// phase.
    /// </summary>
    private bool cameraDivorced = false;
    FlipFlopArgs args;
    float passedTime = 0f;
    float animTotalTime;
    Quaternion initRootRotation = Quaternion.identity;

    Vector3 initCameraAeroLocalPos = Vector3.zero;

    Vector3 rootRotatedAngles = Vector3.zero;
    Vector3 cameraRotatedAngle = Vector3.zero;
    Vector3 cameraAeroLocalPosBeforeBack = Vector3.zero;

    /// <summary>
    /// Switches DoFlipFlop from the flip phase to the three-second return phase;
    /// isBackingZStartTime holds the Time.time at which it was set.
    /// </summary>
    bool isBackingZ = false;
    float isBackingZStartTime = 0f;

    /// <summary>
    /// Camera-aero pitch applied so far; each frame rotates only by the difference to the new curve
    /// value.
    /// </summary>
    float lastCameraAeroAngleX; 

    GameObject fakeCameraOffset;

    Vector3 tempPos;

    /// <summary>
    /// Must run before Update. The copy of the rig is made under the plane before the rig is
    /// detached, so it starts with the rig's local pose.
    /// </summary>
    public void Prepare() {
        fakeCameraOffset = new GameObject("FakeCameraOffset");
        fakeCameraOffset.transform.parent = planeTrans;
        fakeCameraOffset.transform.localPosition = cameraParentTrans.localPosition;
        fakeCameraOffset.transform.localRotation = cameraParentTrans.localRotation;
        fakeCameraOffset.transform.localScale = cameraParentTrans.localScale;

        rootLastPosition = planeTrans.position;
        aeroController.OnResetCameraoffsetTFRot(cameraParentTrans.localEulerAngles, 0.6f, true);
        cameraDivorced = true;
        // Setting parent keeps the rig's world pose; from here it no longer turns with the plane,
        // and updateCameraPosition carries only the translation across.
        cameraParentTrans.parent = null;
        initRootRotation = planeTrans.rotation;

        initCameraAeroLocalPos = cameraAeroTrans.localPosition;

        stateRest = false;
        ClearAllUsedViriable();

        aeroController.OnResetAeroRotate(0.4f);

        // Args are read again on every Prepare, so edits to flipFlopArgs take effect at the next
        // flip.
        args = controller.flipFlopArgs;
        passedTime = 0f;
        animTotalTime = args.totalTime;

        aeroController.OnResetFlyControl(animTotalTime);
    }

    public void Update() {
        DoFlipFlop();
    }

    /// <summary>
    /// Clears the accumulated angles and the phase flag so a new flip starts from zero.
    /// </summary>
    void ClearAllUsedViriable() {
        isBackingZ = false;
        
        rootRotatedAngles = Vector3.zero;
        cameraRotatedAngle = Vector3.zero;

        lastCameraAeroAngleX = 0f;
    }

    void DoFlipFlop() {
        // The detached rig is moved before the phase logic runs, so this frame's rotations act on
        // an up-to-date position.
        if (cameraDivorced) {
            updateCameraPosition();
        }
        float newPassedTime = passedTime + Time.deltaTime;

        if (!isBackingZ) {
            if (passedTime < animTotalTime) {
                // The frame that reaches totalTime is clamped to it and still evaluated at
                // progress 1. That frame also enters the return phase and plays the back-roll
                // sound.
                if (newPassedTime >= animTotalTime) {
                    newPassedTime = animTotalTime;
                    isBackingZ = true;
                    isBackingZStartTime = Time.time;
                    FightOperateController.Inst.PlaySpecialMoveAudioClip("SpecialMove_BackRoll2");
                }

                passedTime = newPassedTime;

                float progress = passedTime / animTotalTime;
                progress = Mathf.Clamp01(progress);

                float progressX = args.rootAngleX_Curve.Evaluate(progress);
                progressX = Mathf.Clamp01(progressX);
                // Curve values are clamped to 0..1, so pitch stays within 0..-180 and roll within
                // 0..180. For example, a curve value of 0.5 gives -90 pitch and 90 roll, composed
                // onto the rotation captured in Prepare.
                rootRotatedAngles.x = EasingCurvesUtil.linear(0, -180, progressX);
                float progressZ = args.rootAngleZ_Curve.Evaluate(progress);
                progressZ = Mathf.Clamp01(progressZ);
                rootRotatedAngles.z = EasingCurvesUtil.linear(0, 180, progressZ);
                planeTrans.rotation = initRootRotation * Quaternion.Euler(rootRotatedAngles);

                Vector3 lastCameraRotatedAngle = cameraRotatedAngle;
                
                float progressY = args.cameraAngleY_Curve.Evaluate(progress);
                progressY = Mathf.Clamp01(progressY);
                cameraRotatedAngle.y = EasingCurvesUtil.linear(0, -180, progressY);
                
                // Yaw is applied as a delta because the detached rig's rotation is not rebuilt
                // from a base. For example, going from -60 to -90 rotates it by -30 this frame,
                // summing to -180 at the end.
                Vector3 deltaAngle = cameraRotatedAngle - lastCameraRotatedAngle;
                cameraParentTrans.rotation *= Quaternion.Euler(deltaAngle);

                float aeroCameraOffsetX = args.aeroCameraOffsetX_Curve.Evaluate(progress);
                aeroCameraOffsetX *= args.aeroCameraOffsetX;

                float aeroCameraOffsetY = args.aeroCameraOffsetY_Curve.Evaluate(progress);
                aeroCameraOffsetY *= args.aeroCameraOffsetY;

                float aeroCameraOffsetZ = args.aeroCameraOffsetZ_Curve.Evaluate(progress);
                aeroCameraOffsetZ *= args.aeroCameraOffsetZ;
                
                tempPos = cameraAeroTrans.localPosition;
                // Lerps from the initial position plus offset toward the offset alone, so the
                // starting position fades out as progress goes from 0 to 1. For example, init x 2,
                // offset 1 and progress 0.5 give 1.5.
                tempPos.x = Mathf.Lerp(initCameraAeroLocalPos.x + aeroCameraOffsetX, aeroCameraOffsetX, progress);
                tempPos.y = Mathf.Lerp(initCameraAeroLocalPos.y + aeroCameraOffsetY, aeroCameraOffsetY, progress);
                tempPos.z = Mathf.Lerp(initCameraAeroLocalPos.z + aeroCameraOffsetZ, aeroCameraOffsetZ, progress);
                cameraAeroTrans.localPosition = tempPos;

                // Only on the last flip frame: records the position the return phase starts from.
                if (isBackingZ) {
                    cameraAeroLocalPosBeforeBack = cameraAeroTrans.localPosition;
                }

                float aeroCameraAngleX = args.cameraAeroAngleX;
                
                float aeroCameraAngleX_Per = args.cameraAeroAngleX_Curve.Evaluate(progress);
                float currentCameraAeroAngleX = EasingCurvesUtil.linear(
                    0, aeroCameraAngleX, aeroCameraAngleX_Per);
                float deltaCameraAeroAngleX = currentCameraAeroAngleX - lastCameraAeroAngleX;

                // As with the yaw, pitch is added as the change since last frame, so the total
                // equals the curve value times cameraAeroAngleX.
                cameraAeroTrans.localRotation *= Quaternion.Euler(deltaCameraAeroAngleX, 0, 0);

                lastCameraAeroAngleX = currentCameraAeroAngleX;
            }
        } else {//do back and adjust to horizontal line.
            // Return phase, fixed at three seconds. Its first frame reattaches the rig, keeping
            // its world pose, and starts the AeroController resets: aero and rig rotation over 0.6
            // s, camera aero over 3 s with cubic easing.
            float backTime = 3f;
            if (cameraDivorced) {
                cameraParentTrans.parent = planeTrans;
                cameraDivorced = false;

                aeroController.OnResetAeroRotate(backTime * 0.2f);

                aeroController.OnResetCameraoffsetTFRot(
                    cameraParentTrans.localEulerAngles, backTime * 0.2f, false);
                aeroController.OnResetCameraAero(backTime, EasingCurvesUtil.EaseType.easeInOutCubic);
            }

            float progress = (Time.time - isBackingZStartTime) / backTime;
            progress = Mathf.Clamp01(progress); 

            // canDoNextAerobatic always returns true, so on the first return frame the end message
            // goes out with zero time left. The flight systems are reset once, guarded by
            // stateRest.
            if (!stateRest && canDoNextAerobatic()) {
                SendMsgEndingForTrail(controller.aerobaticType, 0f);
                stateRest = true;
                ResetAfterFlipFlop();
            }

            // After three seconds the move ends. With isBackingZ cleared and passedTime equal to
            // totalTime, later Update calls change nothing until the next Prepare.
            if (progress >= 1f) {
                ResetEnd(true);
                isBackingZ = false;
            }
        }

        if (fakeCameraOffset) {
            fakeCameraOffset.transform.position = cameraParentTrans.position;
            fakeCameraOffset.transform.rotation = cameraParentTrans.rotation;
        }
    }

    /// <summary>
    /// Carries the plane's translation since the last frame onto the detached rig, but not its
    /// rotation.
    /// </summary>
    void updateCameraPosition() {
        Vector3 deltaPosition = planeTrans.position - rootLastPosition;
        cameraParentTrans.position += deltaPosition;
        rootLastPosition = planeTrans.position;
    }

    /// <summary>
    /// AeroManager also calls this with false when a new aerobatic interrupts this one; only a
    /// normal end zeroes the camera-aero position.
    /// </summary>
    public override void ResetEnd(bool normalEnd) {
        ClearAllUsedViriable();

        aeroController.OnStopResetCameraAero();

        if (normalEnd) {
            cameraAeroTrans.localPosition = Vector3.zero;
        }

        controller.aerobaticLastStep = false;

        if (fakeCameraOffset) {
            Object.Destroy(fakeCameraOffset);
            fakeCameraOffset = null;
        }
    }

    protected bool canDoNextAerobatic() {
        return true;
    }

    /// <summary>
    /// Returns the controller's flight, follow and input systems to their current state and zeroes
    /// its angle and camera limits, with direction smoothing set to 0.2.
    /// </summary>
    void ResetAfterFlipFlop() {
        controller.flySystem.Reset();
        controller.followSystem.RestVelocity();
        controller.flySystem.RestVelocity();
        controller.followSystem.ResetToCurrent();
        controller.flySystem.ResetToCurrent();

        controller.cameraMaxPositionX = 0;
        controller.modelUpMaxAngleX = 0;
        controller.modelDownMaxAngleX = 0;
        controller.cameraUpAngleX = 0;
        controller.cameraDownAngleX = 0;
        controller.modelMaxAngleZ = 0;
        controller.directionSmoothTime = 0.2f;

        controller.inputSystem.Reset();

        controller.setSpecialReset();
    }
}
