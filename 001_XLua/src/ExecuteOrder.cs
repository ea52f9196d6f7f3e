using UnityEngine;

/// <summary>
/// The player plane's hub: it holds the plane's parts and runs them in order. AwakeExecuteOrder
/// runs once the model rig (Fighter/FighterRotate/AeroRotate/LayerX) is built under the plane,
/// StartOfExecuteOrder when the unit is initialised (it loads the flight tuning and starts the
/// flight), and from then on Update flies the plane each frame.
/// </summary>
public class ExecuteOrder : MonoBehaviour
{
    public FlyController flyController;
    public PlayerPlaneAction playerPlaneAction;
    public JoyStickControl stickControl;
    public SpeedLineManager speedLineManager;
    public ZoomCameraCombine zoomCameraCombine;

    /// <summary>
    /// The model rig: FightRotate (Fighter/FighterRotate), LayerX under it, and under LayerX the
    /// plane's model (RealModel) and its ModelMaster.
    /// </summary>
    public Transform FightRotate;
    public Transform LayerX;
    public Transform ModelMaster;
    public Transform RealModel;

    private bool started;

    /// <summary>
    /// Finds the plane's parts. The rig's "Fighter" node is the flight's model (it banks and
    /// pitches) and "AeroRotate" is the part the aerobatic moves spin.
    /// </summary>
    public void AwakeExecuteOrder()
    {
        flyController = GetComponent<FlyController>();
        playerPlaneAction = GetComponent<PlayerPlaneAction>();
        speedLineManager = GetComponentInChildren<SpeedLineManager>();
        zoomCameraCombine = GetComponentInChildren<ZoomCameraCombine>();
        stickControl = FindObjectOfType<JoyStickControl>();

        Transform fighter = transform.Find("Fighter");
        FightRotate = fighter.Find("FighterRotate");
        Transform aeroRotate = FightRotate.Find("AeroRotate");
        LayerX = aeroRotate.Find("LayerX");
        ModelMaster = LayerX.Find("Master");
        RealModel = LayerX.Find("EccentricWheel/Model");

        flyController.modelTrans = fighter;
        flyController.modelAeroTrans = aeroRotate;
    }

    /// <summary>
    /// Run by the plane's unit init, which has just added the PlayerPlaneAction (GameObjectCreator runs
    /// AwakeExecuteOrder before the unit exists).
    /// </summary>
    public void StartOfExecuteOrder()
    {
        playerPlaneAction = GetComponent<PlayerPlaneAction>();
        new FlySystemParamsSetter(new EFFlyCfgDataProvider()).ApplyArgsFromConfigFile(flyController);
        flyController.DoStart();
        if (zoomCameraCombine != null)
        {
            zoomCameraCombine.StartOfZoomCameraCombine(this);
        }
        started = true;
    }

    void Update()
    {
        if (started)
        {
            flyController.DoUpdate();
        }
    }
}
