/*
 * Turns the whole plane from stick input and separately tilts the model inside it. PlaneRotate
 * builds rates about an up axis and about the plane's right axis from the power system's rotate
 * speeds. It chooses world up or the plane's own up for the turn axis depending on attitude,
 * smooths the combined angular velocity, and applies it to the plane. When the camera rig has no
 * parent, it applies the same rotation to the rig. ModelRotate drives the model's local roll, yaw
 * and pitch toward curve-based targets. Its damping state lives in fields, so after another system
 * moves the transforms, RestVelocity and ResetToCurrent bring that state back in line.
 */
using UnityEngine;

/*
 * 操作、控制系统
 */
[System.Serializable]
public class FlySystem
{
    #region 变量
    Transform planeTrans;
    Transform cameraTrans;
    Transform modelTrans;
    Transform cameraTransParent;

    FlyController controller;

    FlyParams flyParams;

    /// <summary>
    /// x is the rate about the plane's right axis and y the rate about up, in degrees per second,
    /// signed by the input.
    /// </summary>
    public Vector2 currentRotateSpeed;

    /// <summary>
    /// Smoothed angular velocity in world space. Its direction is the rotation axis and its length
    /// the degrees per second passed to Rotate.
    /// </summary>
    public Vector3 currentDirection;

    private Vector3 modelRotateVelocity = Vector3.zero;

    public Vector3 modelLocalAngle = Vector3.zero;

    Vector3 targetDirection;

    Vector3 directionVelocity;

    float targetLocalZ;
    #endregion

    #region 初始化
    public void Init(FlyController controller)
    {
        this.controller = controller;
        this.planeTrans = controller.planeTrans;
        this.modelTrans = controller.modelTrans;
        this.cameraTrans = controller.cameraTrans;
        cameraTransParent = controller.cameraParentTrans;

        flyParams = controller.flyParams;
    }
    #endregion

    #region 飞机整体偏转
    public void PlaneRotate(Vector2 input)
    {
        //转弯率根据攻角变化
        currentRotateSpeed.y = flyParams.animationClip.Evaluate(Mathf.Abs(input.y)) * controller.powerSystem.planeRotateSpeed.y;

        // 从Easing函数获取横滚率
        currentRotateSpeed.x = EasingCurvesUtil.easeInQuad(0, controller.powerSystem.planeRotateSpeed.x, Mathf.Abs(input.x));

        // The curves were sampled with the absolute input, so the sign is reapplied here. For
        // example, input.y of -0.5 gives the same magnitude as 0.5 but turns the other way.
        currentRotateSpeed.y *= Mathf.Sign(input.y);
        currentRotateSpeed.x *= Mathf.Sign(input.x);

        // Three candidate axes, each already scaled by its rate: the plane's up, world up, and the
        // plane's right.
        Vector3 localUpInWorld = planeTrans.TransformDirection(Vector3.up * currentRotateSpeed.y);
        Vector3 inertialUpInWorld = Vector3.up * currentRotateSpeed.y;
        Vector3 localRightInWorld = planeTrans.TransformDirection(Vector3.right * currentRotateSpeed.x);

        UpdateCurrentDirection(inertialUpInWorld, localUpInWorld, localRightInWorld);

        // 叠加飞机旋转
        planeTrans.Rotate(currentDirection * Time.smoothDeltaTime, Space.World);

        // A rig with no parent does not inherit the plane's rotation, so it receives the same
        // rotation here to stay aligned.
        if (cameraTransParent.parent == null)
        {
            cameraTransParent.Rotate(currentDirection * Time.smoothDeltaTime, Space.World);
        }
    }

    // 从预设的(当前)旋转方向，向次目的(向上、向右、向下、向左)方向 匀速旋转
    private void UpdateCurrentDirection(Vector3 inertialUpInWorld, Vector3 localUpInWorld, Vector3 localRightInWorld)
    {
        float angleChangeX = Mathf.Abs(Mathf.DeltaAngle(planeTrans.eulerAngles.x, 0));
        float angleChangeZ = Mathf.Abs(Mathf.DeltaAngle(planeTrans.eulerAngles.z, 0));
        // Near level flight (pitch under 35 degrees and roll under 5 degrees), turns use world up
        // so they stay flat. Otherwise they use the plane's own up. The damping that follows keeps
        // a switch between axes from jerking.
        if (angleChangeX < 35 && angleChangeZ < 5)
        {
            targetDirection = inertialUpInWorld + localRightInWorld;
        }
        else
        {
            targetDirection = localUpInWorld + localRightInWorld;
        }

        // 结果自动插值
        currentDirection = Vector3.SmoothDamp(currentDirection, targetDirection, ref directionVelocity, controller.directionSmoothTime);
    }
    #endregion

    #region 模型偏转
    public void ModelRotate(Vector2 input)
    {
        Vector3 localAngle = modelTrans.localEulerAngles;

        #region Z
        //模型 Z 根据当前攻角计算目标角度
        float destModelAngleZ = flyParams.modelRotateValueCurveZ.Evaluate(Mathf.Abs(input.y)) * controller.modelMaxAngleZ;
        // Negated, so positive input.y gives negative model roll.
        destModelAngleZ *= -Mathf.Sign(input.y);
        // targetLocalZ is itself damped, so the goal moves gradually before the speed-limited step
        // below chases it.
        targetLocalZ = Mathf.SmoothDamp(targetLocalZ, destModelAngleZ, ref modelRotateVelocity.z, flyParams.modelRotateZDelay);

        //根据delta角度进行速度计算
        float deltaAngle = Mathf.DeltaAngle(localAngle.z, targetLocalZ);
        // The gap is expressed as a fraction of the threshold. Up to 1 it only indexes the speed
        // curve; above 1 it also multiplies the result. For example, a 30 degree gap with a
        // threshold of 20 gives 1.5 times the curve value at 1.
        float deltaAngleRate = Mathf.Abs(deltaAngle) / flyParams.modelAngleDeltaThresholdZ;
        float deltaAngle01 = Mathf.Clamp01(deltaAngleRate);
        float speedFactor = flyParams.modelRotateSpeedCurveZ.Evaluate(deltaAngle01);
        if (deltaAngleRate > 1f)
        {
            speedFactor *= deltaAngleRate;
        }

        float currentSpeedZ = speedFactor * flyParams.modelRotateSpeedZ * Time.deltaTime;
        // Caps the step at the remaining gap, so roll never overshoots the target.
        if (Mathf.Abs(currentSpeedZ) > Mathf.Abs(deltaAngle))
        {
            currentSpeedZ = Mathf.Abs(deltaAngle);
        }
        if (deltaAngle > 0)
        {
            modelLocalAngle.z = localAngle.z + currentSpeedZ;
        }
        else
        {
            modelLocalAngle.z = localAngle.z - currentSpeedZ;
        }
        #endregion

        #region Y
        // 模型 Y，根据当前攻角计算目标角度
        float destModelAngleY = flyParams.modelRotateValueCurveY.Evaluate(Mathf.Abs(input.y)) * flyParams.modelMaxAngleY;
        destModelAngleY *= Mathf.Sign(input.y);

        modelLocalAngle.y = Mathf.SmoothDampAngle(localAngle.y, destModelAngleY, ref modelRotateVelocity.y, flyParams.modelRotationTime.y);
        #endregion

        #region X
        // 模型 X，上下根据鼠标的方向需要的值最大值都是不一样的
        float modelMaxAngleX = input.x < 0 ? controller.modelUpMaxAngleX : controller.modelDownMaxAngleX;
        float destModelAngleX = flyParams.modelRotateValueCurveX.Evaluate(Mathf.Abs(input.x)) * modelMaxAngleX;
        destModelAngleX *= Mathf.Sign(input.x);

        modelLocalAngle.x = Mathf.SmoothDampAngle(localAngle.x, destModelAngleX, ref modelRotateVelocity.x, flyParams.modelRotationTime.x);
        #endregion
        modelTrans.localRotation = Quaternion.Euler(modelLocalAngle);
    }
    #endregion

    #region 归位

    public void Reset()
    {
        currentRotateSpeed = Vector2.zero;

        modelLocalAngle = Vector3.zero;
    }

    /// <summary>
    /// Clears damping velocities; used together with ResetToCurrent after another system has moved
    /// the model.
    /// </summary>
    public void RestVelocity()
    {
        modelRotateVelocity = Vector3.zero;
        directionVelocity = Vector3.zero;
    }

    public void ResetToCurrent()
    {
        // Takes the model's current angles as the baseline. Zeroing currentDirection makes the
        // plane's rotation build up again from rest through the damping.
        modelLocalAngle = modelTrans.localEulerAngles;
        currentDirection = Vector3.zero;
    }
    #endregion
}
