/*
 * Places two HUD reticles where points ahead of the player's plane model appear on screen, and
 * keeps them and a level indicator rolled to match. Update projects a far point and a near point
 * from the model through the current camera and maps each onto the HUD camera. A reticle whose
 * point is behind the camera is parked far off. LateUpdate sets both reticles' roll to the model's
 * roll relative to the camera and counter-rotates the level indicator by the camera's roll.
 * Messages hook it up: PlayerInit supplies the player and its model transforms, PlayerDestroy
 * hides the reticles, and the far-reticle pass also broadcasts changes in a DFM flag.
 */
using UnityEngine;
public class ReticleSystem : MonoBehaviour
{
    public static bool autoAim = false;
    public static bool isPressed = false;

    #region 变量

    public GameObject player;

    public Camera HUDCamera;
    public Transform aimLevelTrans;
    public Transform aimReticleTrans;
    public Transform aimReticleCenterTrans;

    private ExecuteOrder executeOrder;

    public Transform modelTransform;

    public Transform realModel;

    /// <summary>
    /// Static, so it is shared by every instance; set in Start.
    /// </summary>
    private static Transform myTransform;
    private static float dotProgress;
    #endregion

    #region 初始化
    private void Awake()
    {
        // Listening from Awake means a PlayerInit sent before Start is still received.
        AddListener();
    }
    private void Start()
    {
        myTransform = transform;
        HUDCamera = MonoBehaviourSingleton<CameraManager>.inst.HUDCamera;
        myTransform.localPosition = Vector3.zero;
    }
    #endregion
    /// <summary>
    /// Last DFM state seen, so SwitchReticleDFM is broadcast only when it changes.
    /// </summary>
    private bool lastCanDfm = false;
    #region 更新
    /// <summary>
    /// Position used to park hidden reticles far off screen.
    /// </summary>
    private static readonly Vector3 INVISABLE_POINT = new Vector3(0, 0, -1000);

    /// <summary>
    /// Local offsets on realModel: pos1 for the far reticle and pos2 for the near aim point.
    /// </summary>
    public Vector3 pos1 = new Vector3(0, 0, 900);
    public Vector3 pos2 = new Vector3(0, 0, 135);
    private void Update()
    {
        if (player && MonoBehaviourSingleton<CameraManager>.inst.CurrentCamera)
        {
            myTransform.localPosition = Vector3.zero;
            Camera cam = MonoBehaviourSingleton<CameraManager>.inst.CurrentCamera;
            
            //计算地平仪准星位置
            Vector3 groundWorld = realModel.TransformPoint(pos1);
            Vector3 groundReticlePos = cam.WorldToScreenPoint(groundWorld);
            // A positive z means the point is in front of the camera; otherwise the reticle is
            // parked.
            if (groundReticlePos.z > 0.0)
            {
                groundReticlePos.z = 1;
                // Depth 1 places the point one unit in front of the HUD camera, and the
                // grandparent's world position is then added.
                aimReticleTrans.position = HUDCamera.ScreenToWorldPoint(groundReticlePos) + myTransform.parent.parent.position;
                // DFM is checked only while the far point is in front of the camera.
                CheckDFM();
            }
            else
            {
                aimReticleTrans.position = INVISABLE_POINT;
            }

            //计算瞄准星位置
            Vector3 forwardWorld = realModel.TransformPoint(pos2);
            Vector3 reticlePos = cam.WorldToScreenPoint(forwardWorld);
            if (reticlePos.z > 0f)
            {
                reticlePos.z = 1;
                aimReticleCenterTrans.position = HUDCamera.ScreenToWorldPoint(reticlePos) + myTransform.parent.parent.position;
            }
            else
            {
                aimReticleCenterTrans.position = INVISABLE_POINT;
            }

        }
        else
        {
            myTransform.position = INVISABLE_POINT;
        }
    }
    #endregion

    void LateUpdate()
    {
        if (modelTransform)
        {
            Camera cam = MonoBehaviourSingleton<CameraManager>.inst.CurrentCamera;
            
            if (cam != null)
            {
                // The same roll is applied to both reticles, so they tilt with the model as seen
                // by the camera.
                float relativeRoll = CalcRelativeAngelZ(cam.transform, realModel);
                aimReticleTrans.localEulerAngles = new Vector3(0, 0, relativeRoll);
                aimReticleCenterTrans.localEulerAngles = new Vector3(0, 0, relativeRoll);

                //地球仪水平保持
                aimLevelTrans.eulerAngles = new Vector3(0, 0, -cam.transform.eulerAngles.z);
            }
        }
    }

    private float CalcRelativeAngelZ(Transform src, Transform target)
    {
        Vector3 dir = src.InverseTransformDirection(target.right);

        // Vector3.Angle is unsigned (0 to 180). The sign comes from whether the model's right axis
        // points above or below the camera's right, measured in camera space.
        float angle = Vector3.Angle(src.right, target.right);
        return dir.y >= 0 ? angle : -angle;
    }

    #region 消息相关

    private void OnDestroy()
    {
        RemoveListener();
    }

    private void AddListener()
    {
        Messenger<GameObject>.AddListener("PlayerInit", OnPlayerInit);
        Messenger.AddListener("PlayerDestroy", OnPlayerDestroy);
        Messenger.AddListener("PlayerPressCannonAndFire", OnPlayerFireCannon);
    }

    private void RemoveListener()
    {
        Messenger<GameObject>.RemoveListener("PlayerInit", OnPlayerInit);
        Messenger.RemoveListener("PlayerDestroy", OnPlayerDestroy);
        Messenger.RemoveListener("PlayerPressCannonAndFire", OnPlayerFireCannon);
    }

    private void OnPlayerInit(GameObject playerObject)
    {

        aimReticleTrans.gameObject.SetActive(true);
        enabled = true;
        aimReticleCenterTrans.gameObject.SetActive(true);
        player = playerObject;
        // The model transforms come from the player's ExecuteOrder component. modelTransform gates
        // LateUpdate, and realModel is what both projections start from.
        executeOrder = player.transform.GetComponent<ExecuteOrder>();
        modelTransform = executeOrder.FightRotate;
        realModel = executeOrder.LayerX;
    }

    private void OnPlayerDestroy()
    {
        // Only hides the reticles; the player and model references are kept.
        aimReticleTrans.gameObject.SetActive(false);
        aimReticleCenterTrans.gameObject.SetActive(false);
    }

    private void OnPlayerFireCannon()
    {

    }
    #region DFM
    private void CheckDFM()
    {
        // While the setting is off, the state resets to false without a broadcast. Turning it back
        // on while DFM is available therefore broadcasts true.
        bool canOpenDFM = MonoSingleton<LocalUserProfileManager>.inst.IsOpenDFM;
        if (!canOpenDFM)
        {
            lastCanDfm = false;
            return;
        }
        // With no ExecuteOrder the state is false.
        bool dfmState = executeOrder != null ? executeOrder.playerPlaneAction.CanDfm() : false;
        if (lastCanDfm != dfmState)
        {
            Messenger<bool>.Broadcast("SwitchReticleDFM", dfmState);
        }
        lastCanDfm = dfmState;
    }
    #endregion
}
#endregion
