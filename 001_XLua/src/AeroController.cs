using System.Collections;
using UnityEngine;

/// <summary>
/// Eases the plane's rig back to rest around the aerobatic moves: the camera offset (the camera
/// parent), the aerobatic model rotation, the flight pose (model and camera) and the camera's
/// aerobatic offset. Each reset runs over the given seconds; a new reset of the same part
/// replaces a running one.
/// </summary>
public class AeroController : MonoBehaviour
{
    private FlyController controller;

    private Coroutine cameraOffsetReset;
    private Coroutine aeroRotateReset;
    private Coroutine flyControlReset;
    private Coroutine cameraAeroReset;

    void Awake()
    {
        controller = GetComponent<FlyController>();
    }

    /// <summary>
    /// Turns the camera parent's local rotation from fromAngles back to none; smooth eases it in
    /// and out, otherwise it turns evenly. The turn is applied as a change on top of the current
    /// rotation, so a move that also turns the rig keeps its own turn.
    /// </summary>
    public void OnResetCameraoffsetTFRot(Vector3 fromAngles, float time, bool smooth)
    {
        Transform offsetTrans = controller.cameraParentTrans;
        Vector3 from = new Vector3(Mathf.DeltaAngle(0f, fromAngles.x), Mathf.DeltaAngle(0f, fromAngles.y), Mathf.DeltaAngle(0f, fromAngles.z));
        Quaternion last = Quaternion.Euler(from);
        EasingCurvesUtil.EaseType ease = smooth ? EasingCurvesUtil.EaseType.easeInOutCubic : EasingCurvesUtil.EaseType.linear;
        Restart(ref cameraOffsetReset, Reset(time, ease, p =>
        {
            Quaternion now = Quaternion.Euler(Vector3.Lerp(from, Vector3.zero, p));
            offsetTrans.localRotation = offsetTrans.localRotation * Quaternion.Inverse(last) * now;
            last = now;
        }));
    }

    /// <summary>
    /// Turns the aerobatic model (the part a roll spins) back to its rest rotation.
    /// </summary>
    public void OnResetAeroRotate(float time)
    {
        Transform modelAeroTrans = controller.modelAeroTrans;
        Quaternion from = modelAeroTrans.localRotation;
        Restart(ref aeroRotateReset, Reset(time, EasingCurvesUtil.EaseType.linear, p =>
        {
            modelAeroTrans.localRotation = Quaternion.Slerp(from, Quaternion.identity, p);
        }));
    }

    /// <summary>
    /// Brings the flight pose to rest while steering is off: the model's bank and pitch and the
    /// chase camera's swing.
    /// </summary>
    public void OnResetFlyControl(float time)
    {
        Transform modelTrans = controller.modelTrans;
        Transform cameraTrans = controller.cameraTrans;
        Quaternion modelFrom = modelTrans.localRotation;
        Quaternion cameraFrom = cameraTrans.localRotation;
        Vector3 cameraFromPos = cameraTrans.localPosition;
        Restart(ref flyControlReset, Reset(time, EasingCurvesUtil.EaseType.linear, p =>
        {
            modelTrans.localRotation = Quaternion.Slerp(modelFrom, Quaternion.identity, p);
            cameraTrans.localRotation = Quaternion.Slerp(cameraFrom, Quaternion.identity, p);
            cameraTrans.localPosition = Vector3.Lerp(cameraFromPos, Vector3.zero, p);
        }));
    }

    /// <summary>
    /// Brings the camera's aerobatic offset (position and rotation) back to none.
    /// </summary>
    public void OnResetCameraAero(float time, EasingCurvesUtil.EaseType easeType)
    {
        Transform cameraAeroTrans = controller.cameraAeroTrans;
        Vector3 fromPos = cameraAeroTrans.localPosition;
        Quaternion fromRot = cameraAeroTrans.localRotation;
        Restart(ref cameraAeroReset, Reset(time, easeType, p =>
        {
            cameraAeroTrans.localPosition = Vector3.Lerp(fromPos, Vector3.zero, p);
            cameraAeroTrans.localRotation = Quaternion.Slerp(fromRot, Quaternion.identity, p);
        }));
    }

    public void OnStopResetCameraAero()
    {
        if (cameraAeroReset != null)
        {
            StopCoroutine(cameraAeroReset);
            cameraAeroReset = null;
        }
    }

    private void Restart(ref Coroutine running, IEnumerator reset)
    {
        if (running != null)
        {
            StopCoroutine(running);
        }
        running = StartCoroutine(reset);
    }

    /// <summary>
    /// Calls apply once a frame with the eased progress, until it has given 1.
    /// </summary>
    private static IEnumerator Reset(float time, EasingCurvesUtil.EaseType easeType, System.Action<float> apply)
    {
        float passed = 0f;
        while (passed < time)
        {
            yield return null;
            passed += Time.deltaTime;
            apply(EasingCurvesUtil.Ease(easeType, 0f, 1f, Mathf.Clamp01(passed / time)));
        }
    }
}
