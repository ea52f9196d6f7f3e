/*
 * Takes over the plane when it strays more than 9000 units from the origin on x or z, or reaches a
 * height of 4500, and draws it back toward a point 1500 up over the origin. AutoPilot is called
 * with the input each frame. It does nothing during an aerobatic move, turns on when a limit is
 * exceeded, and turns off once at least 2.5 seconds have passed and neither limit is exceeded.
 * While it is on, it damps plane position, camera local position, and model and camera local
 * rotations toward their targets, keeping the SmoothDamp state in the four velocity fields. On
 * exit it clears that state and makes the follow and fly systems resync from the current
 * transforms, so normal flight continues from where the autopilot left off.
 */
using UnityEngine;

/*
 * 自动驾驶系统
 * 1.超过水平距离限定；
 *     超过9000(水平边界)，或者在飞机自动飞行时，玩家飞机超过一定距离
 * 2.超过高度限定；
 *     超过一定高度(天花板)
 * 3.进入/退出条件
 *     进入条件满足1或2后，自动进入自动驾驶状态
 *     持续一段时间后不再满足1和2时退出
 */
[System.Serializable]
public class AutoPilotSystem
{
    #region 变量
    Transform planeTrans;
    Transform cameraTrans;
    Transform modelTrans;

    FlyController controller;

    FlyParams flyParams;

    /// <summary>
    /// Target of the autopilot. Only x and z feed the heading in StartAutoPiloting, while all three
    /// components feed PilotPlanePosition.
    /// </summary>
    private static readonly Vector3 centerPoint = new Vector3(0f, 1500, 0f);

    /// <summary>
    /// Minimum seconds the autopilot stays on before the exit check in AutoPilot may end it.
    /// </summary>
    private static readonly float autoPilotingPersistTime = 2.5f;

    /// <summary>
    /// Bound on the absolute value of x and of z, checked separately, so the allowed area is a
    /// square 18000 wide, not a circle.
    /// </summary>
    private static readonly float horizLimit = 9000f;

    private static readonly float maxHeigh = 4500f;

    /// <summary>
    /// SmoothDamp time for plane x and z. The y axis uses a quarter of it (2.5 s), so height
    /// settles well before horizontal position.
    /// </summary>
    private static readonly float playerPilotPositionTime = 10f;

    public bool isAutoPiloting = false;

    private float startTime;

    /// <summary>
    /// Heading computed once on entry and not recomputed while the plane moves.
    /// </summary>
    private Quaternion destQua;

    /// <summary>
    /// SmoothDamp velocity state carried between frames while piloting and zeroed by ResetVelocity
    /// on exit.
    /// </summary>
    private Vector3 planePositionVelocity;
    private Vector3 cameraPositionVelocity;
    private Vector3 modelAngleVelocity;
    private Vector3 cameraAngleVelocity;
    #endregion

    #region 公共接口

    public void Init(FlyController controller)
    {
        this.controller = controller;
        this.planeTrans = controller.planeTrans;
        this.modelTrans = controller.modelTrans;
        this.cameraTrans = controller.cameraTrans;
        this.flyParams = controller.flyParams;
    }

    public void AutoPilot(Vector3 input)
    {
        // Aerobatic moves drive the transforms themselves, so the autopilot neither starts nor
        // steps while one runs or is on its last step.
        if (controller.isAerobatic || controller.aerobaticLastStep)
        {
            return;
        }


        // IsInAutoPolitingCondition also posts the on-screen reason as a side effect, so this
        // check shows the message on entry.
        if (!isAutoPiloting && IsInAutoPolitingCondition())
        {
            StartAutoPiloting();
        }

        if (isAutoPiloting)
        {
            // Both parts must hold to exit. For example, entering at t=10 means exit is possible
            // only from just after t=12.5, even if the plane came back inside the limits at t=11.
            if (startTime + autoPilotingPersistTime < Time.time && !IsInAutoPolitingCondition())
            {
                EndAutoPiloting();
                return;
            }

            PilotPosition();
            PilotRotation();
        }
    }

    #endregion

    #region 四肢建模

    private void StartAutoPiloting()
    {
        isAutoPiloting = true;
        startTime = Time.time;

        //Get destination quaternion
        Vector3 directionToDest = centerPoint - new Vector3(planeTrans.position.x, centerPoint.y, planeTrans.position.z);
        // The plane's position is flattened to the target height first, so the heading is level
        // and points horizontally toward the origin's x and z.
        destQua = Quaternion.LookRotation(directionToDest, Vector3.up);
        Messenger<bool>.Broadcast("ShowAutopilot", true);
    }

    private void ResetVelocity()
    {
        planePositionVelocity = Vector3.zero;
        cameraPositionVelocity = Vector3.zero;
        modelAngleVelocity = Vector3.zero;
        cameraAngleVelocity = Vector3.zero;
    }

    private void PilotPosition()
    {
        PilotPlanePosition();
        PilotCameraPosition();
    }

    private void PilotPlanePosition()
    {
        Vector3 targetPosition = planeTrans.position;

        // Each axis is damped separately so y can use a shorter time than x and z.
        targetPosition.x = Mathf.SmoothDamp(targetPosition.x, centerPoint.x, ref planePositionVelocity.x, playerPilotPositionTime);
        targetPosition.y = Mathf.SmoothDamp(targetPosition.y, centerPoint.y, ref planePositionVelocity.y, playerPilotPositionTime * 0.25f);
        targetPosition.z = Mathf.SmoothDamp(targetPosition.z, centerPoint.z, ref planePositionVelocity.z, playerPilotPositionTime);

        planeTrans.position = targetPosition;
    }

    private void PilotCameraPosition()
    {
        // Pulls the camera back to its parent's origin over about one second, removing any follow
        // offset.
        cameraTrans.localPosition = Vector3.SmoothDamp(cameraTrans.localPosition, Vector3.zero, ref cameraPositionVelocity, 1f);
    }

    private void PilotRotation()
    {
        PilotPlaneRotation();
        PilotModelRotation();
        PilotCameraRotation();
    }

    // 由于这个旋转会朝舱顶旋转，可能导致镜头瞬间翻转
    private void PilotPlaneRotation()
    {
        // Turns at most 50 degrees per second, so a 180 degree reversal takes about 3.6 s.
        planeTrans.rotation = Quaternion.RotateTowards(planeTrans.rotation, destQua, Time.deltaTime * 50);
    }

    private void PilotModelRotation()
    {
        // SmoothDampAngle handles wrap-around on these Euler angles. For example, a roll of 350
        // damps up through 360 to 0 rather than back through 180.
        Vector3 localAngle = modelTrans.localEulerAngles;

        // 模型roll
        localAngle.z = Mathf.SmoothDampAngle(localAngle.z, 0f, ref modelAngleVelocity.z, 1f);

        // 模型yaw
        localAngle.y = Mathf.SmoothDampAngle(localAngle.y, 0f, ref modelAngleVelocity.y, 1f);

        // 模型pitch
        localAngle.x = Mathf.SmoothDampAngle(localAngle.x, 0f, ref modelAngleVelocity.x, 1f);

        modelTrans.localRotation = Quaternion.Euler(localAngle);
    }

    private void PilotCameraRotation()
    {
        Vector3 localAngle = cameraTrans.localEulerAngles;

        // 镜头Z轴
        localAngle.z = Mathf.SmoothDampAngle(localAngle.z, 0f, ref cameraAngleVelocity.z, 1f);

        // 镜头Y轴
        localAngle.y = Mathf.SmoothDampAngle(localAngle.y, 0f, ref cameraAngleVelocity.y, 1f);

        // 镜头X轴
        localAngle.x = Mathf.SmoothDampAngle(localAngle.x, 0f, ref cameraAngleVelocity.x, 1f);

        cameraTrans.localRotation = Quaternion.Euler(localAngle);
    }
    #endregion

    #region 退出，及进入条件判定
    private void EndAutoPiloting()
    {
        // Clears damping state so leftover velocity does not carry into the next autopilot
        // episode.
        ResetVelocity();

        // The other systems' damping state is cleared too, because the autopilot moved the
        // transforms under them.
        controller.followSystem.RestVelocity();
        controller.flySystem.RestVelocity();
        //重置当前动画所在帧，防止动画突变
        controller.followSystem.ResetToCurrent();
        controller.flySystem.ResetToCurrent();
        isAutoPiloting = false;
        Messenger<bool>.Broadcast("ShowAutopilot", false);
        // Removes the distance or height message posted by IsInAutoPolitingCondition.
        MonoSingleton<TextManager>.inst.DismissAutoPilotInfo();
    }

    private bool IsInAutoPolitingCondition()
    {
        // The horizontal check runs first, so when both limits are exceeded only the distance
        // message is shown.
        if (IsOutHorizLimit(planeTrans.position))
        {
            MonoSingleton<TextManager>.inst.ShowAutoPilotInfo(MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Too Far"));
            return true;
        }

        // Uses >=, so a height of exactly 4500 already counts as too high.
        if (planeTrans.position.y >= AutoPilotSystem.maxHeigh)
        {
            MonoSingleton<TextManager>.inst.ShowAutoPilotInfo(MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Too High"));
            return true;
        }
        return false;
    }

    private bool IsOutHorizLimit(Vector3 pos)
    {
        if (Mathf.Abs(pos.x) > horizLimit || Mathf.Abs(pos.z) > horizLimit)
        {
            return true;
        }
        return false;
    }
    #endregion
}
