/*
 * Base for each aerobatic. Init copies the controller's plane, model and camera transforms and the
 * AeroController into protected fields for subclasses to animate. SendMsgEndingForTrail broadcasts
 * EndingAerobatic with the aerobatic type and the time left.
 */
using UnityEngine;

public abstract class BaseAero {
    protected Transform planeTrans;
    protected Transform cameraAeroTrans;
    protected Transform modelAeroTrans;
    protected Transform cameraParentTrans;
    protected Transform cameraTrans;

    protected FlyController controller;
    protected AeroController aeroController;

    /// <summary>
    /// Set by subclasses once their mid-move reset has run, so that reset happens only once per
    /// move.
    /// </summary>
    protected bool stateRest = false;

    protected bool isSendEndMsg = false;

    public void Init(FlyController controller, AeroController aeroController) {
        this.controller = controller;
        planeTrans = controller.planeTrans;
        modelAeroTrans = controller.modelAeroTrans;
        cameraAeroTrans = controller.cameraAeroTrans;
        cameraParentTrans = controller.cameraParentTrans;
        this.aeroController = aeroController;
        cameraTrans = controller.cameraTrans;
    }

    /// <summary>
    /// The default does nothing; subclasses override it to clear their state.
    /// </summary>
    public virtual void ResetEnd(bool normalEnd) {
    }

    //发送事件消息
    protected void SendMsgEndingForTrail(AerobaticType type, float endingLeftTime) {
        Messenger<AerobaticType, float>.Broadcast("EndingAerobatic", type, endingLeftTime);
    }
}
