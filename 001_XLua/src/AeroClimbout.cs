using UnityEngine;

/// <summary>
/// Climb-out: the plane pitches its nose up by rootAngleX (shaped by rootAngleX_Curve) and flies
/// on through the climb while the camera falls back (aeroCameraOffsetZ/Y) and looks up
/// (cameraAngleX); the camera follows those targets at the args' follow speeds. The move's
/// progress runs through AerobaticsUtils.SmoothDamp, so it starts and ends gently and lands on 1
/// at totalTime. Control returns then, and the camera eases back over one second.
/// </summary>
[System.Serializable]
public class AeroClimbout : BaseAero {
    /// <summary>
    /// Seconds the camera takes to come back after the climb.
    /// </summary>
    const float backTime = 1f;

    ClimboutArgs args;
    float passedTime;
    float animTotalTime;
    float progress;
    float progressSpeed;
    Quaternion initRootRotation = Quaternion.identity;

    bool isBacking;
    float backStartTime;

    public void Prepare() {
        args = controller.climboutArgs;
        passedTime = 0f;
        animTotalTime = args.totalTime;
        progress = 0f;
        progressSpeed = 0f;
        isBacking = false;
        stateRest = false;

        // The climb starts from level flight on the current heading.
        Vector3 heading = planeTrans.forward;
        heading.y = 0f;
        initRootRotation = heading.sqrMagnitude > 0f ? Quaternion.LookRotation(heading, Vector3.up) : planeTrans.rotation;

        aeroController.OnResetAeroRotate(0.4f);
        aeroController.OnResetFlyControl(animTotalTime);
    }

    public void Update() {
        if (!isBacking) {
            progress = AerobaticsUtils.SmoothDamp(1f, progress, ref progressSpeed, passedTime, animTotalTime);
            passedTime += Time.deltaTime;

            float rootAngleX = args.rootAngleX * args.rootAngleX_Curve.Evaluate(progress);
            planeTrans.rotation = initRootRotation * Quaternion.Euler(-rootAngleX, 0f, 0f);

            Vector3 cameraTargetPos = new Vector3(0f,
                args.aeroCameraOffsetY * args.aeroCameraOffsetY_Curve.Evaluate(progress),
                args.aeroCameraOffsetZ * args.aeroCameraOffsetZ_Curve.Evaluate(progress));
            Quaternion cameraTargetRot = Quaternion.Euler(-args.cameraAngleX * args.cameraAngleX_Curve.Evaluate(progress), 0f, 0f);
            cameraAeroTrans.localPosition = Vector3.Lerp(cameraAeroTrans.localPosition, cameraTargetPos,
                Mathf.Clamp01(Time.deltaTime * args.aeroCameraPosFollowSpeed));
            cameraAeroTrans.localRotation = Quaternion.Slerp(cameraAeroTrans.localRotation, cameraTargetRot,
                Mathf.Clamp01(Time.deltaTime * args.aeroCameraRotFollowSpeed));

            if (passedTime >= animTotalTime) {
                isBacking = true;
                backStartTime = Time.time;
                SendMsgEndingForTrail(controller.aerobaticType, backTime);
                aeroController.OnResetCameraAero(backTime, EasingCurvesUtil.EaseType.easeInOutCubic);
                ResetAfterClimbout();
            }
        } else if (Time.time - backStartTime >= backTime) {
            ResetEnd(true);
        }
    }

    /// <summary>
    /// Hands control back: the flight systems pick up from the pose the climb left.
    /// </summary>
    void ResetAfterClimbout() {
        stateRest = true;
        controller.followSystem.RestVelocity();
        controller.flySystem.RestVelocity();
        controller.followSystem.ResetToCurrent();
        controller.flySystem.ResetToCurrent();
        controller.setSpecialReset();
    }

    public override void ResetEnd(bool normalEnd) {
        isBacking = false;
        aeroController.OnStopResetCameraAero();
        if (normalEnd) {
            cameraAeroTrans.localPosition = Vector3.zero;
            cameraAeroTrans.localRotation = Quaternion.identity;
        }
        controller.aerobaticLastStep = false;
    }
}
