/*
 * Drives one aircraft each frame by coordinating its input source and flight subsystems. DoStart
 * and DoUpdate are not Unity messages, so outside code must call DoStart once to create the effect
 * and energy objects and initialize the subsystems and input, and only then call DoUpdate every
 * frame. DoUpdate ramps the motion limits toward their FlyParams caps, passes the tuning to the
 * input system and reads the 2D input. Unless autopilot is active, it then runs power, aerobatics,
 * rotation, camera follow and balance, and it ends with the DFM state machine and autopilot.
 * Messenger events received while the component is enabled switch powerState and start aerobatics.
 */
using UnityEngine;

public class FlyController : MonoBehaviour
{
    public bool autoFindBalance = true;
    public bool powerOn = true;
    public bool aerobaticFlag = true;
    public Transform planeTrans;
    public Transform modelTrans;
    public Transform cameraTrans;
    public Transform cameraAeroTrans;
    public Transform modelAeroTrans;
    public Transform cameraParentTrans;

    public AeroController aero;

    [Space(20)]
    public InputSystemEF inputSystem;

    [Space(20)]
    public FlySystem flySystem;
    public BalanceSystem balanceSystem;
    public AutoPilotSystem pilotSystem;
    public PowerSystem powerSystem;
    public CameraFollowSystem followSystem;

    public ISpeedingEffect speedingEffect { get; private set; }

    [Space(20)]
    public bool isAerobatic;
    /// <summary>
    /// 在第六步时将动作至0, 则需要多执行一次Update
    /// </summary>
    public bool aerobaticLastStep;
    public AerobaticType aerobaticType;

    public AeroManager aeroManager;

    [Space(20)]
    public FlyParams flyParams;

    [Space(20)]
    public HorizRollArgs horizRollArgs;
    public FlipFlopArgs flipFlopArgs;
    public ClimboutArgs climboutArgs;

    public float aeroHorizRoolLerpScale = 2;

    DFMStateMachine dfmStateMachine;
    IEnergyProvider energyProvider;
    Vector2 currentAcceleration;

    public PowerState powerState;
    public float cameraMaxPositionX;
    public float modelUpMaxAngleX;
    public float modelDownMaxAngleX;
    public float cameraUpAngleX;
    public float cameraDownAngleX;
    public float modelMaxAngleZ;
    public float directionSmoothTime;

    /// <summary>
    /// The 36 to 56 range matches the span that the ResetArgsByAgility formulas map, where 36 gives
    /// the longest durations.
    /// </summary>
    [Header("Sheft + F 应用属性")]
    [Range(36, 56)]
    [Header("敏捷值(模拟数值)")]
    public float agility = 36;

    [Range(120, 500)]
    [Header("飞机正常速度(模拟数值)")]
    public float planeSpeed = 160;

    private void Awake()
    {
        planeTrans = transform;
    }

    private void OnEnable()
    {
        AddListener();
    }

    private void OnDisable()
    {
        RemoveListener();
    }

    private void OnDestroy()
    {
        // Undoes the FlightAcceleration input binding made in DoStart.
        FlightAcceleration.ClearInputSystem();
    }

    public void DoStart()
    {
        // speedingEffect and energyProvider stay null until this runs, so DoUpdate must not be
        // called before DoStart.
        speedingEffect = new SpeedingEffectEF(this);
        energyProvider = new EnergyProviderEF();

        //Init Sub Systems
        flySystem.Init(this);
        balanceSystem.Init(this);
        pilotSystem.Init(this);
        followSystem.Init(this);
        powerSystem.Init(this);
        
        aeroManager.Init(this, aero);

        //Init Input
        inputSystem.Init(gameObject);

        //Set Input Level
        SetNeutralVector();
        FlightAcceleration.BindInputSystem(inputSystem);

        //Init DFM
        dfmStateMachine = gameObject.GetComponent<DFMStateMachine>();

        energyProvider.Init(gameObject);
    }

    public void DoUpdate()
    {
        Keyboard();

        // directionSmoothTime shrinks by 0.1 per second and is then clamped between
        // flyParams.directionSmoothTime and 0.2. With the 0.1 default, it eases from 0.2 down to
        // 0.1 over one second.
        directionSmoothTime -= Time.deltaTime * 0.1f;

        // Each limit grows from its current value toward its FlyParams cap and never drops below
        // 0. For example, cameraMaxPositionX grows at 2.5 per second and reaches the 2.06 cap in
        // about 0.82 s.
        cameraMaxPositionX += Time.deltaTime * flyParams.cameraPositionXUpTime;
        modelUpMaxAngleX += Time.deltaTime * flyParams.modelAngleUpTime;
        // The down rate is scaled by down/up so that both pitch limits reach their caps together.
        // With caps of 5.76 and 5.7 and a rate of 2.5, both take about 2.28 s.
        // flyParams.modelUpMaxAngleX must not be zero.
        modelDownMaxAngleX += Time.deltaTime * flyParams.modelAngleUpTime * (flyParams.modelDownMaxAngleX / flyParams.modelUpMaxAngleX);
        cameraUpAngleX += Time.deltaTime * flyParams.cameraAngleUpTime;
        // The camera rates use the same scaling: caps of 1.91 and 2.19 at a base rate of 2.5 are
        // both reached in about 0.76 s.
        cameraDownAngleX += Time.deltaTime * flyParams.cameraAngleUpTime * (flyParams.cameraDownAngleX / flyParams.cameraUpAngleX);
        // The rate is proportional to the cap, so from zero the Z limit needs
        // 1/modelMaxAngleZUpTime seconds, which is one second with the defaults.
        modelMaxAngleZ += Time.deltaTime * flyParams.modelMaxAngleZ * flyParams.modelMaxAngleZUpTime;

        cameraMaxPositionX = Mathf.Clamp(cameraMaxPositionX, 0, flyParams.cameraMaxPositionX);
        modelUpMaxAngleX = Mathf.Clamp(modelUpMaxAngleX, 0, flyParams.modelUpMaxAngleX);
        modelDownMaxAngleX = Mathf.Clamp(modelDownMaxAngleX, 0, flyParams.modelDownMaxAngleX);
        cameraUpAngleX = Mathf.Clamp(cameraUpAngleX, 0, flyParams.cameraUpAngleX);
        cameraDownAngleX = Mathf.Clamp(cameraDownAngleX, 0, flyParams.cameraDownAngleX);
        modelMaxAngleZ = Mathf.Clamp(modelMaxAngleZ, 0, flyParams.modelMaxAngleZ);

        directionSmoothTime = Mathf.Clamp(directionSmoothTime, flyParams.directionSmoothTime, 0.2f);

        // Settings are pushed every frame, so changes to flyParams, such as values loaded by
        // FromJson, take effect on the next update.
        inputSystem.SetParams(flyParams.sensitivity, flyParams.maxAcceleration, flyParams.inputSmoothCacheCnt);
        inputSystem.DoUpdate();

        currentAcceleration = inputSystem.GetInput();

        // While autopilot runs, none of the manual steps execute, but the DFM update and AutoPilot
        // below still run.
        if (!pilotSystem.isAutoPiloting)
        {
            if (powerOn)
            {

                // Each SpeedUp frame draws energy. When the energy runs out, the state drops
                // straight to Normal rather than to AdjustFromSpeedUp.
                if (powerState == PowerState.SpeedUp)
                {
                    bool isEnoughEnergy = energyProvider.ReduceEnergy();
                    if (!isEnoughEnergy)
                    {
                        powerState = PowerState.Normal;
                    }
                }

                powerSystem.Move(currentAcceleration, powerState);
            }

            if (isAerobatic)
            {
                // aerobaticFlag makes Prepare run only on the first frame of an aerobatic. Within
                // this class, only setSpecialReset sets it back to true.
                if(aerobaticFlag)
                {
                    aerobaticFlag = false;
                    aeroManager.Prepare();
                }
                aeroManager.Update();
            } else if (aerobaticLastStep)
            {
                // After isAerobatic is cleared, a set aerobaticLastStep keeps the aero manager
                // updating so it can complete its final step.
                aeroManager.Update();
            }

            //Aero 不执行 Fly 和 Follow
            if ((isAerobatic && (aerobaticType == AerobaticType.FlipFlop)))
            {
                //do nothing
            }
            else if ((isAerobatic && (aerobaticType == AerobaticType.Climbout)))
            {
                //do nothing
            } else {
                // Only FlipFlop and Climbout skip plane rotation, model rotation and camera
                // follow; any other aerobatic type still runs them alongside the aero manager.
                flySystem.PlaneRotate(currentAcceleration);
                flySystem.ModelRotate(currentAcceleration);
                followSystem.CameraFollow(currentAcceleration, powerState);
            }

            if (autoFindBalance && !isAerobatic)
            {
                // Balancing is suspended during every aerobatic type.
                balanceSystem.KeepBalance(currentAcceleration);
            }
        }

        DoDfmStateMachineUpdate();
        pilotSystem.AutoPilot(currentAcceleration);
    }

    /// <summary>
    /// DFMStateMachine
    ///  update Camera position effect on different states
    /// </summary>
    private void DoDfmStateMachineUpdate()
    {
        // The state machine component is optional and is skipped during aerobatics. It updates
        // only in the Idle and Following states, which are read from a static field.
        if (dfmStateMachine != null && !isAerobatic)
        {
            if (DFMStateMachine.dfmStateEnum == DfmStateEnum.Idle)
            {
                dfmStateMachine.UpdateOfDFMStateMachine();
            }
            else if (DFMStateMachine.dfmStateEnum == DfmStateEnum.Following)
            {
                dfmStateMachine.UpdateOfDFMStateMachine();
            }
        }
    }

    /// <summary>
    /// Wraps an Euler angle into (-180, 180] and treats values within 0.05 of zero as 0. For
    /// example, 350 becomes -10, -190 becomes 170, -180 becomes 180 and 0.03 becomes 0. Only one
    /// 360 wrap is applied, so the input is expected to lie within -360 to 360.
    /// </summary>
    public static float CorrectRot(float rot)
    {
        float result = 0;
        if (rot >= 0)
        {
            if (rot <= 0.05f)
            {
                result = 0;
            }
            else
            {
                result = rot <= 180f ? rot : rot - 360f;
            }
        }
        else
        {
            if (rot >= -0.05f)
            {
                result = 0;
            }
            else
            {
                result = rot > -180 ? rot : rot + 360f;
            }
        }

        return result;
    }

    /// <summary>
    /// 是否处于新手引导中的复位动作
    /// </summary>
    public void setSpecialReset()
    {
        // Ends the aerobatic but leaves one more aero update pending, and re-arms Prepare for the
        // next aerobatic.
        isAerobatic = false;
        aerobaticLastStep = true;
        aerobaticFlag = true;
    }

    public void SetNeutralVector()
    {
        inputSystem.SetNeutralVector();
    }

    private void StartAero(AerobaticType type)
    {
        // A request that arrives during autopilot or while an aerobatic is already running is
        // dropped, not queued.
        if (pilotSystem.isAutoPiloting || isAerobatic)
        {
            return;
        }
        // 一次aerobatic
        isAerobatic = true;
        aerobaticType = type;
    }


    private void PressSpeedUp()
    {
        // The start time is recorded only on entering SpeedUp, so repeated press events do not
        // restart the follow system's timing.
        if (powerState != PowerState.SpeedUp)
        {
            followSystem.speedUpStartTime = Time.time;
        }

        powerState = PowerState.SpeedUp;
    }


    private void ReleaseSpeedUp()
    {
        powerState = PowerState.AdjustFromSpeedUp;
    }

    private void PressSpeedDown()
    {
        powerState = PowerState.SpeedDown;
    }

    private void ReleaseSpeedDown()
    {
        powerState = PowerState.AdjustFromSpeedDown;
    }

    private void Keyboard()
    {
    }

    private void AddListener()
    {
        // These listeners are added in OnEnable and removed in OnDisable with the same delegates,
        // so a disabled controller ignores these events.
        Messenger<AerobaticType>.AddListener("StartAerobatic", OnStartAerobatic);
        Messenger<bool>.AddListener("UpSpeedAction", OnUpSpeedAction);
        Messenger<bool>.AddListener("DownSpeedAction", OnDownSpeedAction);
    }

    private void RemoveListener()
    {
        Messenger<AerobaticType>.RemoveListener("StartAerobatic", OnStartAerobatic);
        Messenger<bool>.RemoveListener("UpSpeedAction", OnUpSpeedAction);
        Messenger<bool>.RemoveListener("DownSpeedAction", OnDownSpeedAction);
    }

    private void OnStartAerobatic(AerobaticType aeroType)
    {
        StartAero(aeroType);
    }

    private void OnUpSpeedAction(bool isPress)
    {
        if (isPress)
        {
            PressSpeedUp();
        }
        else
        {
            ReleaseSpeedUp();
        }
    }

    private void OnDownSpeedAction(bool isPress)
    {
        if (isPress)
        {
            PressSpeedDown();
        }
        else
        {
            ReleaseSpeedDown();
        }
    }
}
