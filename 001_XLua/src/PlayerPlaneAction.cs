/*
 * Runs the local player's plane once InitUnitAction has run. InitUnitAction finds the model's
 * child transforms and sets up the weapon properties and the TargetLockerManager that later calls
 * depend on. Each frame, Update aims the cannon mounts, picks the nearest visible air and ground
 * targets, steps the cannon's heat and cooling, refills energy and armor, pushes values to the
 * HUD, and plays the cannon sound. Player input arrives as Messenger events registered in Start
 * and removed in OnDestroy. A missile shot goes from MissileFire through InternalFireMissile to
 * the ReloadMissileDelay coroutine, and all of these share the ready-missile counters. Cannon
 * bursts, missile launches, damage, armor recovery and flame tracers are mirrored to other peers
 * with SendMessageToAllPeersReliably.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PlayerPlaneAction : UnitActionBase {

    /// <summary>
    /// Compared against a squared distance in CanDfm, so 1000000 means the locked target must be
    /// closer than 1000 world units.
    /// </summary>
    private const int DFM_DIS_SQR = 1000000; //开启DFM的最大距离
    /// <summary>
    /// Seconds that must pass between RecorverHP_Remote messages while armor is regenerating in
    /// ArmorRecover.
    /// </summary>
    private const float SynArmorRecoveIntervel = 2f;

    Transform modelTransform;
    Transform gunTransform;
    Transform gunFire;
    Transform gunTransform2;
    Transform gunFire2;
    Transform wheelTransform;
    /// <summary>
    /// Anchor transforms found as "ML0", "ML1", "MR0" and so on, indexed by MissileSideEnum values;
    /// a hidden anchor marks that side as reloading in InternalFireMissile.
    /// </summary>
    Transform[] leftMissiles = new Transform[3];
    Transform[] rightMissiles = new Transform[3];
    /// <summary>
    /// Missile models parented under the anchors. Each one is named after its missile, so
    /// AssemblyMissile can skip rebuilding a slot whose model already matches.
    /// </summary>
    GameObject[] leftMissileModes = new GameObject[3];
    GameObject[] rightMissileModes = new GameObject[3];
    /// <summary>
    /// Missiles ready to fire, one counter per missile kind. InternalFireMissile decrements it per
    /// shot, and ReloadMissileDelay adds one back after the reload time, capped at
    /// MissileSideEnum.Max.
    /// </summary>
    int readyMissileCnt = (int)MissileSideEnum.Max;
    int readyMissileGrCnt = (int)MissileSideEnum.Max;
    public PlaneProperty planeProperty;
    TechnologyParaWrapper tpWrapper;
    bool isFiring = false;
    string planeName;
    /// <summary>
    /// Filled in MyAwake, this maps a cannon id to its muzzle-flash prefab path; ids with no entry
    /// fall back to GunFireA in GetGunFirePrefabPath.
    /// </summary>
    private Dictionary<string, string> gunFirePathDic = new Dictionary<string, string>();

    /// <summary>
    /// Starts at -1 so the first UpadateHUDPage call sees a change and broadcasts the heat bar.
    /// </summary>
    float lastCannonHotProgress = -1f;

    float lastSynArmorRecoverTime = 0f;

    TargetLockerManager targetLockerManager;
    /// <summary>
    /// Unmodified limitRotateAngle1 values, captured in RefreshMissileAttrValue. MissileFire
    /// rewrites limitRotateAngle1 from these on every shot, so the DFM angle bonus is added once
    /// and never builds up.
    /// </summary>
    float originAirMissileLimitAngle;
    float originGroundMissileLimitAngle;
    /// <summary>
    /// Rewritten every frame by ChangeGlobalTargetLikeLocker. The air target is also copied to
    /// GameInfo.GlobalTarget.
    /// </summary>
    Transform airMissileGlobalTarget;
    Transform groundMissileGlobalTarget;
    /// <summary>
    /// Set from outside through the setters below. CanDfm and BeginDfm read only the air one.
    /// </summary>
    Transform airMissileLockedTarget;
    Transform groundMissileLockedTarget;

    /// <summary>
    /// Squared lock ranges, so distance checks can skip square roots. For example, a lockDistance
    /// of 800 gives 640000.
    /// </summary>
    float airMissileLockDisSqr;
    float groundMissileLockDisSqr;
    /// <summary>
    /// 给模型用，选定哪个是目标
    /// </summary>
    public Transform LockedTarget { get { return airMissileLockedTarget; } }
    public Transform GroundMissileLockedTarget { get { return groundMissileLockedTarget; } }
    /// <summary>
    /// 全局面板锁定目标
    /// </summary>
    public Transform AirMissileGlobalTarget { get { return airMissileGlobalTarget; } }
    public Transform GroundMissileGlobalTarget { get { return groundMissileGlobalTarget; } }
    public void SetAirMissileLockedTarget(Transform target) { airMissileLockedTarget = target; }
    public void SetGroundMissileLockedTarget(Transform target) { groundMissileLockedTarget = target; }


    FlyController flyController;
    ExecuteOrder executeOrder;
    public string PlaneName { get { return planeName; } }

    bool isLeft = true;
    /// <summary>
    /// True when no CannonFire_Remote is outstanding. The first shot of a burst clears it, so peers
    /// get one message per burst; overheating or releasing the trigger sets it again, and a release
    /// also sends Cancel_CannonFire_Remote.
    /// </summary>
    bool canSendCannonFireRemote = true;

    public FlyController FlyController { get { return flyController; } }

    /// <summary>
    /// Previous trigger state, used by CannonPress to play the overheat sound only on a new press.
    /// </summary>
    bool lastIsPressed = false;
    float lastAlertTime = 0f;
    /// <summary>
    /// True from a flame tracer launch until the FlameTracerCold Invoke fires, and blocks further
    /// launches in between.
    /// </summary>
    bool flameColding = false;

    /// <summary>
    /// Applied to the cannon AudioSource every frame in PlayerCannonFireSound, so changing it takes
    /// effect on the next frame.
    /// </summary>
    public float pitch = 1.6f;
    AudioSource audioSource;
    AudioClip audioClip;

    /// <summary>
    /// Energy value last sent to the HUD. SetEnergyBar broadcasts only when the current energy
    /// differs from it.
    /// </summary>
    float lastEnergy = 0f;

    void Start() {
        //不能在OnEnable和Awake方法中执行，如果在这里者俩个地方监听。
        //那么在创建离线当前角色时，Listen就已经接收到CannonPress和MissileFire1的广播了
        AddListener();
    }

    /// <summary>
    /// If the temporary camera sits under this plane, it is unparented first so it is not destroyed
    /// together with the plane's hierarchy.
    /// </summary>
    void OnDestroy() {
        if (MonoBehaviourSingleton<CameraManager>.Exist()) {
            if (MonoBehaviourSingleton<CameraManager>.inst.tempCamera != null && MonoBehaviourSingleton<CameraManager>.inst.tempCamera.transform.IsChildOf(myTransform)) {
                MonoBehaviourSingleton<CameraManager>.inst.tempCamera.transform.parent = null;
            }
        }
        RemoveListener();
        DestroyCannonAudioSource();
    }

    void Update() {
        // Keeps both cannon mounts pointing along the plane's forward each frame, so the muzzle
        // flash and the CannonFire_Base shots follow the fuselage heading.
        gunTransform.forward = myTransform.forward;
        if (gunTransform2) {
            gunTransform2.forward = myTransform.forward;
        }
        // Target selection runs before the cannon and HUD steps, so they see this frame's targets.
        AutoChangeTarget();
        CannonFire();
        EnergyRecover();
        ArmorRecover();
        SetEnergyBar();
        UpadateHUDPage();
        PlayerCannonFireSound();

        // Falling below a height of -225 counts as a terrain crash and deals 9999 damage, which is
        // also sent to peers.
        if (myTransform.position.y < -225f) {
            ApplyDamage("Terrain", 9999f, DamageSource.Unknown, notifyRemote: true);
        }
    }

    /// <summary>
    /// Order matters here: properties must exist before the Switch and Assembly calls, and the
    /// locker needs missile properties before RefreshTargetLockerManagerPara.
    /// </summary>
    public override void InitUnitAction(Camps camp, UnitType unitType, SpecificType specificType) {
        base.InitUnitAction(camp, unitType, specificType);
        executeOrder = transform.GetComponent<ExecuteOrder>();
        planeName = MonoBehaviourSingleton<GameInfo>.inst.currentPlaneName;

        // Child transforms are looked up by name on the real model. "CannonGun2" is optional and
        // its absence means a single gun, but gunTransform is used in every Update without a null
        // check.
        modelTransform = executeOrder.RealModel;
        gunTransform = modelTransform.Find("CannonGun");
        gunTransform2 = modelTransform.Find("CannonGun2");
        wheelTransform = modelTransform.Find("Airframe/LZ");
        // The landing gear starts hidden; the "ShowWheel" message toggles it later.
        ShowWheel(false);
        for (int i = 0; i < (int)MissileSideEnum.Max; i++) {
            leftMissiles[i] = modelTransform.Find("ML" + i);
            rightMissiles[i] = modelTransform.Find("MR" + i);
        }

        string missileName = MissileRecordMgr.Inst.GetActiveWeaponTrim();
        string missileGrName = MissileGrRecordMgr.Inst.GetActiveWeaponTrim();
        string cannonName = CannonRecordMgr.Inst.GetActiveWeaponTrim();

        // Fills the plane, air missile, ground missile, cannon and technology data through ref
        // parameters, using the active weapon names, owned equipment, tech records and the premium
        // snapshot.
        PropertyCfg.ConfigPlane(
            ref planeProperty, ref missilePropertyToAir, ref missilePropertyToGround, ref cannonProperty, ref tpWrapper,
            planeName, missileName, missileGrName, cannonName,
            EquipmentRecordMgr.Inst.GetOwnedEquipmentList(),
            TechnologyRecordMgr.Inst.GetTechRecordDic(planeName),
            PremiumRecordMgr.Inst.Snapshot);
        // Each Switch call assembles models and tells the UI which weapon is active. The later
        // AssemblyMissile call finds the models already named correctly and rebuilds nothing.
        SwitchGroundMissile();
        SwitchAirMissile();
        SwitchCannon();
        AssemblyMissile();
        AppearanceControl.EquipEngineInBattlefield(planeName, modelTransform);
        AppearanceControl.EquipAirFlow(myTransform);
        AppearanceControl.EquipTrail(modelTransform);

        // Reuses a TargetLockerManager already on the object instead of adding a second one.
        if (gameObject.GetComponent<TargetLockerManager>() == null) {
            targetLockerManager = gameObject.AddComponent<TargetLockerManager>();
        } else {
            targetLockerManager = gameObject.GetComponent<TargetLockerManager>();
        }
        RefreshTargetLockerManagerPara();


        // unitProperty and planeProperty refer to the same object, so HP changed by the base
        // ApplyDamage shows up in GetHpProgress and ArmorRecover.
        unitProperty = planeProperty;
        executeOrder.StartOfExecuteOrder();
        flyController = executeOrder.flyController;
        BroadcastLifeBarMsg();
        Messenger<ShakeType>.Broadcast("ShakeCameraBegin", ShakeType.NormalFly);
    }

    /// <summary>
    /// 此方法里可能用LockedTarget来判断是否可以DFM
    /// 所以防止在其之前锁定目标的操作
    /// </summary>
    public bool CanDfm() {
        // Uses only the air-missile locked target. For example, a target 999 units away gives
        // 998001, which is below 1000000, so DFM is allowed.
        if (LockedTarget != null && (Vector3.SqrMagnitude(LockedTarget.position - myTransform.position) < DFM_DIS_SQR)) {
            return true;
        }
        return false;
    }

    public void RefreshTargetLockerManagerPara() {
        // Recomputes the squared ranges and base angles first, so the locker receives values that
        // match the current missile properties.
        RefreshMissileAttrValue();
        if (targetLockerManager != null) {
            targetLockerManager.SetPara(this, missilePropertyToAir, missilePropertyToGround);
        }
    }

    private void RefreshMissileAttrValue() {
        if (missilePropertyToAir != null) {
            // Each missile kind is refreshed only if its property exists; a null property keeps
            // the previous range and angle.
            airMissileLockDisSqr = Mathf.Pow(missilePropertyToAir.lockDistance, 2);
            originAirMissileLimitAngle = missilePropertyToAir.limitRotateAngle1;
        }
        if (missilePropertyToGround != null) {
            groundMissileLockDisSqr = Mathf.Pow(missilePropertyToGround.lockDistance, 2);
            originGroundMissileLimitAngle = missilePropertyToGround.limitRotateAngle1;
        }
    }

    public float GetEnergyProgress() {
        // The ratio is clamped to 0..1. For example, 30 energy out of 120 gives 0.25.
        return Mathf.Clamp(planeProperty.nowEnergy / planeProperty.maxEnergy, 0, 1);
    }
    public float GetHpProgress() {
        // Clamped to 0..1, so overhealing or negative HP still gives a valid bar value.
        return Mathf.Clamp(planeProperty.HP / planeProperty.OriginalHP, 0, 1);
    }

    void SwitchAirMissile() {
        // Rebuilds the models before announcing the new air missile name and refreshing the
        // locker's range and angle.
        AssemblyMissile();
        Messenger<string>.Broadcast("SwitchMissileInGame", missilePropertyToAir.name);
        RefreshTargetLockerManagerPara();
    }

    void SwitchGroundMissile() {
        AssemblyMissile();
        Messenger<string>.Broadcast("SwitchMissileGrInGame", missilePropertyToGround.name);
        RefreshTargetLockerManagerPara();
    }

    /// <summary>
    /// Rebuilds a model only when its slot is empty or holds a differently named missile. Ground
    /// missile models are built only in the LABS_NAVAL_BATTLE mode, so in other modes the ground
    /// slots stay as they were.
    /// </summary>
    void AssemblyMissile() {
        string missileName;
        string missilePrefabPath;
        missileName = missilePropertyToAir.name;
        missilePrefabPath = DataMgrSingleton<PlayerPlanePrefabDataMgr>.Inst.GetMissilPrefabPathWithPlaneName(planeName, missileName);
        if (leftMissileModes[(int)MissileSideEnum.AirMissile] == null || leftMissileModes[(int)MissileSideEnum.AirMissile].name != missileName) {
            Destroy(leftMissileModes[(int)MissileSideEnum.AirMissile]);
            leftMissileModes[(int)MissileSideEnum.AirMissile] = Instantiate(MonoSingleton<ResourcePool>.inst.LoadResource(missilePrefabPath)) as GameObject;
            leftMissileModes[(int)MissileSideEnum.AirMissile].name = missileName;
            leftMissileModes[(int)MissileSideEnum.AirMissile].transform.parent = leftMissiles[(int)MissileSideEnum.AirMissile];
            // The chained assignment resets both local rotation and local position to zero, so the
            // model sits exactly on its anchor.
            leftMissileModes[(int)MissileSideEnum.AirMissile].transform.localEulerAngles = leftMissileModes[(int)MissileSideEnum.AirMissile].transform.localPosition = Vector3.zero;
            FixMissileLocalScale(leftMissileModes[(int)MissileSideEnum.AirMissile].transform);
        }
        if (rightMissileModes[(int)MissileSideEnum.AirMissile] == null || rightMissileModes[(int)MissileSideEnum.AirMissile].name != missileName) {
            Destroy(rightMissileModes[(int)MissileSideEnum.AirMissile]);
            rightMissileModes[(int)MissileSideEnum.AirMissile] = Instantiate(MonoSingleton<ResourcePool>.inst.LoadResource(missilePrefabPath)) as GameObject;
            rightMissileModes[(int)MissileSideEnum.AirMissile].name = missileName;
            rightMissileModes[(int)MissileSideEnum.AirMissile].transform.parent = rightMissiles[(int)MissileSideEnum.AirMissile];
            rightMissileModes[(int)MissileSideEnum.AirMissile].transform.localEulerAngles = rightMissileModes[(int)MissileSideEnum.AirMissile].transform.localPosition = Vector3.zero;
            FixMissileLocalScale(rightMissileModes[(int)MissileSideEnum.AirMissile].transform);
        }
        // The list holds the game modes that show ground missile models; currently it has only
        // LABS_NAVAL_BATTLE.
        var list = new List<GameModes>() { GameModes.LABS_NAVAL_BATTLE };
        if (list.Contains(MonoSingleton<BeforeGameInfo>.inst.GameMode)) {
            missileName = missilePropertyToGround.name;
            missilePrefabPath = DataMgrSingleton<PlayerPlanePrefabDataMgr>.Inst.GetMissilPrefabPathWithPlaneName(planeName, missileName);
            if (leftMissileModes[(int)MissileSideEnum.GroundMissile] == null || leftMissileModes[(int)MissileSideEnum.GroundMissile].name != missileName) {
                Destroy(leftMissileModes[(int)MissileSideEnum.GroundMissile]);
                leftMissileModes[(int)MissileSideEnum.GroundMissile] = Instantiate(MonoSingleton<ResourcePool>.inst.LoadResource(missilePrefabPath)) as GameObject;
                leftMissileModes[(int)MissileSideEnum.GroundMissile].name = missileName;
                leftMissileModes[(int)MissileSideEnum.GroundMissile].transform.parent = leftMissiles[(int)MissileSideEnum.GroundMissile];
                leftMissileModes[(int)MissileSideEnum.GroundMissile].transform.localEulerAngles = leftMissileModes[(int)MissileSideEnum.GroundMissile].transform.localPosition = Vector3.zero;
                FixMissileLocalScale(leftMissileModes[(int)MissileSideEnum.GroundMissile].transform);
            }
            if (rightMissileModes[(int)MissileSideEnum.GroundMissile] == null || rightMissileModes[(int)MissileSideEnum.GroundMissile].name != missileName) {
                Destroy(rightMissileModes[(int)MissileSideEnum.GroundMissile]);
                rightMissileModes[(int)MissileSideEnum.GroundMissile] = Instantiate(MonoSingleton<ResourcePool>.inst.LoadResource(missilePrefabPath)) as GameObject;
                rightMissileModes[(int)MissileSideEnum.GroundMissile].name = missileName;
                rightMissileModes[(int)MissileSideEnum.GroundMissile].transform.parent = rightMissiles[(int)MissileSideEnum.GroundMissile];
                rightMissileModes[(int)MissileSideEnum.GroundMissile].transform.localEulerAngles = rightMissileModes[(int)MissileSideEnum.GroundMissile].transform.localPosition = Vector3.zero;
                FixMissileLocalScale(rightMissileModes[(int)MissileSideEnum.GroundMissile].transform);
            }
        }
    }

    /// <summary>
    /// 防止给导弹设置过小的缩放，导致导弹表现出现问题
    /// </summary>
    void FixMissileLocalScale(Transform missile) {
        // Flips any negative scale axis to positive, so (-1, 1, 1) becomes (1, 1, 1); the size of
        // each axis is kept.
        var scale = missile.transform.localScale;
        missile.transform.localScale = new Vector3(
            Mathf.Abs(scale.x),
            Mathf.Abs(scale.y),
            Mathf.Abs(scale.z)
        );
    }

    void SwitchCannon() {
        // Replaces the muzzle flash first, so the UI broadcast refers to a cannon that is already
        // fitted.
        AssemblyGunFire();
        Messenger<string>.Broadcast("SwitchCannonInGame", cannonProperty.name);
    }
    void ShowWheel(bool isShow) {
        if (wheelTransform) {
            wheelTransform.gameObject.SetActive(isShow);
        }
    }

    /// <summary>
    /// Destroys any existing flash and creates a new one at the mount's origin. A second flash is
    /// made only when the model has CannonGun2.
    /// </summary>
    void AssemblyGunFire() {
        string path = GetGunFirePrefabPath();
        if (gunFire != null) Destroy(gunFire.gameObject);
        GameObject go = Instantiate(MonoSingleton<ResourcePool>.inst.LoadResource(path)) as GameObject;
        gunFire = go.transform;
        gunFire.transform.parent = gunTransform;
        gunFire.transform.localPosition = Vector3.zero;
        gunFire.transform.localRotation = Quaternion.identity;

        if (gunTransform2 != null) {
            if (gunFire2 != null) Destroy(gunFire2.gameObject);
            GameObject go2 = Instantiate(MonoSingleton<ResourcePool>.inst.LoadResource(path)) as GameObject;
            gunFire2 = go2.transform;
            gunFire2.transform.parent = gunTransform2;
            gunFire2.transform.localPosition = Vector3.zero;
            gunFire2.transform.localRotation = Quaternion.identity;
        }
    }

    private string GetGunFirePrefabPath() {
        // Looks up the untrimmed active weapon id, unlike InitUnitAction, which uses the trimmed
        // names.
        string cannonName = CannonRecordMgr.Inst.GetActiveWeapon();
        string gunFirePath = null;
        gunFirePathDic.TryGetValue(cannonName, out gunFirePath);
        if (gunFirePath == null) {
            gunFirePath = "Prefabs/OhterPrefabs/GunFireA";
        }
        return gunFirePath;
    }

    protected override void MyAwake() {
        base.MyAwake();
        // Several ids share a prefab: BGUN and CGUN use GunFireB, and DGUN and EGUN use GunFireC.
        gunFirePathDic["AGUN"] = "Prefabs/OhterPrefabs/GunFireA";
        gunFirePathDic["BGUN"] = "Prefabs/OhterPrefabs/GunFireB";
        gunFirePathDic["CGUN"] = "Prefabs/OhterPrefabs/GunFireB";
        gunFirePathDic["DGUN"] = "Prefabs/OhterPrefabs/GunFireC";
        gunFirePathDic["EGUN"] = "Prefabs/OhterPrefabs/GunFireC";
    }

    public override void BeDestroy() {
        // The destroy RPC carries LastAttackerName and is sent before the base teardown; then come
        // the explosion effect, the camera reset and the destruction of the object.
        SendMessageToAllPeersReliably("BeDestroy_Remote", new object[] { LastAttackerName });
        base.BeDestroy();
        ExplosionManager.inst.BigExplosionPlayer(myTransform.position);
        Messenger.Broadcast("ResetTempCamera");
        Destroy(gameObject);
    }

    public override bool IsSpeedUp() {
        return flyController.powerState == PowerState.SpeedUp;
    }

    /// <summary>
    /// Left empty. Missiles are fired through the private MissileFire(WeaponType) overload, driven
    /// by the MissileFire1 and MissileFire2 messages.
    /// </summary>
    public override void MissileFire() {
    }

    /// <summary>
    /// Called every frame from Update. While the trigger is held and the gun is not overheated,
    /// nowHotTime grows by the frame time. Once it reaches hotTime (for example 3 seconds), isHot
    /// is set and coldTime starts counting down in CannonCold. The fire rate is limited by
    /// isReloaded, which ReloadCannon restores sparkInterval seconds after each shot.
    /// </summary>
    public override void CannonFire() {
        if (!cannonProperty.isHot && isFiring) {
            //如果没超过最大连续射击时间
            if (cannonProperty.nowHotTime < cannonProperty.hotTime) {
                cannonProperty.nowHotTime += Time.deltaTime;
                Messenger.Broadcast("PlayerPressCannonAndFire");
                if (cannonProperty.isReloaded) {
                    cannonProperty.isReloaded = false;
                    //延迟发弹
                    Invoke("ReloadCannon", cannonProperty.sparkInterval);

                    if (gunTransform2 == null) {
                        //只有机炮A 或 B 会装2个机炮
                        CannonFire_Base(cannonProperty, myTransform, gunTransform, true);
                    } else {
                        // With two mounts, shots alternate sides; isLeft flips after every shot.
                        if (isLeft) {
                            CannonFire_Base(cannonProperty, myTransform, gunTransform, true);
                        } else {
                            CannonFire_Base(cannonProperty, myTransform, gunTransform2, true);
                        }
                        isLeft = !isLeft;
                    }
                    if (canSendCannonFireRemote) {
                        // Time left in the burst, measured from the start of this frame. For
                        // example, with hotTime 3 and nowHotTime 0.52 after a 0.02 frame, the
                        // result is 3 - 0.52 + 0.02 = 2.5.
                        float remainDuration = cannonProperty.hotTime - cannonProperty.nowHotTime + Time.deltaTime;
                        SendMessageToAllPeersReliably("CannonFire_Remote", new object[] { cannonProperty.ToString(), remainDuration, planeName });
                        canSendCannonFireRemote = false;
                    }
                    // Both the local count and the stored record are reduced. When the local count
                    // reaches zero, the free cannon is configured and fitted, and the new cannon
                    // name is what the PlayerFireCannon broadcast below sends.
                    cannonProperty.count--;
                    CannonRecordMgr.Inst.ConsumeWeapon(cannonProperty.name, 1);

                    if (cannonProperty.count <= 0) {
                        cannonProperty = PropertyCfg.ConfigCannonProperty(planeName, tpWrapper, DataMgrSingleton<WeaponAttrMgr>.Inst.FreeCannon, PremiumRecordMgr.Inst.Snapshot);
                        SwitchCannon();
                    }
                    Messenger<string>.Broadcast("PlayerFireCannon", cannonProperty.name);
                    SwithGunFire(true);
                }
            }
            //如果超过的机炮最大连续射击时间,停止开火动画
            else {
                // The overheat step: it allows a new remote burst message, starts the cooldown,
                // hides the flash and plays the reload sound.
                canSendCannonFireRemote = true;
                cannonProperty.isHot = true;
                cannonProperty.nowColdTime = cannonProperty.coldTime;
                SwithGunFire(false);
                UnitsAudioHelper.PlayeUIClip("Cannon_reload");
            }
        } else {
            //冷却机炮
            CannonCold();
            // Cooling also runs every frame while the trigger is released, so heat drains between
            // short bursts.
            SwithGunFire(false);
        }
    }

    public override void ApplyDamage(string attackerName, float damage,
        DamageSource damageSource, bool notifyRemote = true) {
        // An already dead plane ignores any further damage.
        if (unitProperty.HP <= 0) return;

        damage = ModifyDamage(damage, damageSource);
        // The base call always gets true. This override's notifyRemote only controls the
        // ApplyDamage_Remote message sent below, which carries the reduced damage.
        base.ApplyDamage(attackerName, damage, damageSource, true);
        BroadcastLifeBarMsg();

        //最后的血量更新有rpc去做
        if (notifyRemote) {
            var rpcDamagePack = new RpcDamagePack();
            rpcDamagePack.damageName = attackerName;
            rpcDamagePack.damage = damage;
            rpcDamagePack.ds = (int)damageSource;
            SendMessageToAllPeersReliably("ApplyDamage_Remote", new object[] { rpcDamagePack.ToString() });
        }
    }

    public override float GetSpeed() {
        return unitProperty.nowSpeed;
    }

    /// <summary>
    /// Reduces only missile damage taken during aerobatics, and never below zero. For example, 50
    /// damage with damageReduce 20 becomes 30, and 10 becomes 0.
    /// </summary>
    float ModifyDamage(float originDamage, DamageSource damageSource) {
        float damage = originDamage;
        if (damageSource == DamageSource.Missile && flyController.isAerobatic) {
            damage = Mathf.Max(damage - planeProperty.damageReduce, 0f);
            MonoSingleton<TextManager>.inst.ShowReduceDamge(MonoBehaviourSingleton<LanguageManager>.inst.GetValue("ReduceDamage", Mathf.CeilToInt(planeProperty.damageReduce)));
        }
        return damage;
    }

    /// <summary>
    /// Called from Start, not Awake or OnEnable, so a freshly created plane does not react to
    /// CannonPress or MissileFire1 messages broadcast while it is being set up.
    /// </summary>
    void AddListener() {
        Messenger<bool>.AddListener("CannonPress", CannonPress);
        Messenger.AddListener("MissileFire1", OnMissileFire1);
        Messenger.AddListener("MissileFire2", OnMissileFire2);
        Messenger.AddListener("FlameTracer", FlameTracerFire);
        Messenger.AddListener("DfmBtn", BeginDfm);
        Messenger<bool>.AddListener("ShowWheel", ShowWheel);
        Messenger<MissileInfo>.AddListener("MissileIncomingAlert", SetBeFiringDistance);
    }

    /// <summary>
    /// Removes the same handlers, so an event sent after destruction does not reach this object.
    /// </summary>
    void RemoveListener() {
        Messenger<bool>.RemoveListener("CannonPress", CannonPress);
        Messenger.RemoveListener("MissileFire1", OnMissileFire1);
        Messenger.RemoveListener("MissileFire2", OnMissileFire2);
        Messenger.RemoveListener("FlameTracer", FlameTracerFire);
        Messenger.RemoveListener("DfmBtn", BeginDfm);
        Messenger<bool>.RemoveListener("ShowWheel", ShowWheel);
        Messenger<MissileInfo>.RemoveListener("MissileIncomingAlert", SetBeFiringDistance);
    }

    void CannonPress(bool isPressed) {
        isFiring = isPressed;
        // Plays the reload sound once per new press while the gun is overheated; holding the
        // trigger down does not repeat it.
        if (isPressed && lastIsPressed != isPressed && cannonProperty.isHot) {
            UnitsAudioHelper.PlayeUIClip("Cannon_reload");
        }
        // Releasing the trigger during a burst that peers know about tells them to stop, and
        // re-arms the next burst message.
        if (!isPressed && !canSendCannonFireRemote) {
            canSendCannonFireRemote = true;
            SendMessageToAllPeersReliably("Cancel_CannonFire_Remote");
        }
        lastIsPressed = isPressed;
    }

    /// <summary>
    /// The alert interval is the squared distance scaled by 0.000001 and clamped to 0.1..1 seconds.
    /// For example, a missile 500 units away gives 250000, so the interval is 0.25, and closer
    /// missiles beep faster down to 0.1.
    /// </summary>
    void SetBeFiringDistance(MissileInfo missileInfo) {
        float alertInterval = missileInfo.distanceSqrm * 0.000001f;
        alertInterval = Mathf.Clamp(alertInterval, 0.1f, 1f);
        if (Time.time - lastAlertTime > alertInterval) {
            UnitsAudioHelper.PlayeUIClip("MissileIncomming");
            MonoSingleton<TextManager>.inst.ShowMissileWarning(alertInterval);
            lastAlertTime = Time.time;
        }
    }

    void RecieveTriggerMessager(Collider other) {
        // Touching a collider on layer 10 or 11 deals 9999 damage, with that object's name as the
        // attacker.
        if (other.gameObject.layer == 11 ||
            other.gameObject.layer == 10) {
            ApplyDamage(other.transform.name, 9999f, DamageSource.Unknown);
        }
    }

    void BeginDfm() {
        // Acts as a toggle: outside DFM it starts DFM if CanDfm passes, otherwise it shows message
        // DFMMsg1 when there is no target and DFMMsg2 when the target is too far; inside DFM it
        // exits.
        if (DFMStateMachine.dfmStateEnum == DfmStateEnum.None) {
            if (CanDfm()) {
                Messenger.Broadcast("DfmBegin");
            } else if (LockedTarget == null) {
                TxtMsgPage.PopTxtMsg(MonoBehaviourSingleton<LanguageManager>.inst.GetValue("DFMMsg1"),
                           UIDataUtils.Hash(new object[]{
                        "sustain",2,
                        "fadeout",2,
                        "color",Color.red
                    }));
            } else {
                TxtMsgPage.PopTxtMsg(MonoBehaviourSingleton<LanguageManager>.inst.GetValue("DFMMsg2"), 
                        UIDataUtils.Hash(new object[]{
                        "sustain",2,
                        "fadeout",2,
                        "color",Color.red
                    }));
            }
        } else {
            Messenger.Broadcast("DfmExit");
        }
    }

    void FlameTracerFire() {
        // Needs the feature enabled, ammo left and the previous cooldown over. The cooldown ends
        // through an Invoke after flameTracerColdTime.
        if (planeProperty.flameTracerEnable && planeProperty.flameTracerAmount > 0 && !flameColding) {
            flameColding = true;
            planeProperty.flameTracerAmount -= 1;
            FlameTracerFire_Base();
            Invoke("FlameTracerCold", planeProperty.flameTracerColdTime);
            SendMessageToAllPeersReliably("FlameTracerFire_Remote", " ");
        }
    }

    void OnMissileFire1() {
        // Errors from air missile fire are logged and swallowed, so they do not escape the message
        // handler; the ground variant has no such wrapper.
        try {
            MissileFire(WeaponType.Missile);
        } catch (System.Exception ex){
            MyDebug.Debug.LogError("错误,需要处理!!");
            MyDebug.Debug.LogError(ex);
        }
    }
    void OnMissileFire2() {
        MissileFire(WeaponType.MissileGr);
    }

    void MissileFire(WeaponType missileType) {
        MissileProperty missileProperty;
        float limitAngle;
        // Picks the property and the unmodified base angle for the requested kind.
        // limitRotateAngle1 is rewritten on every shot, adding dfmMissileAngleAdd only while DFM
        // is active.
        missileProperty = missileType == WeaponType.MissileGr ? missilePropertyToGround : missilePropertyToAir;
        limitAngle = missileType == WeaponType.MissileGr ? originGroundMissileLimitAngle : originAirMissileLimitAngle;
        if (DFMStateMachine.dfmStateEnum != DfmStateEnum.None) {
            missileProperty.limitRotateAngle1 = limitAngle + planeProperty.dfmMissileAngleAdd;
        } else {
            missileProperty.limitRotateAngle1 = limitAngle;
        }
        Transform leftMissile = null;
        Transform rightMissile = null;
        if (missileType == WeaponType.Missile) {
            leftMissile = leftMissiles[(int)MissileSideEnum.AirMissile];
            rightMissile = rightMissiles[(int)MissileSideEnum.AirMissile];
        } else {
            leftMissile = leftMissiles[(int)MissileSideEnum.GroundMissile];
            rightMissile = rightMissiles[(int)MissileSideEnum.GroundMissile];
        }

        // Fires one missile per locked target from the locker, or a single untargeted missile when
        // the list is empty. Each attempt uses up one ready slot, so extra targets beyond the
        // ready count only play the reload sound.
        List<MissileTargetManager> targetList = missileType == WeaponType.MissileGr ? targetLockerManager.GetGroundTargets() : targetLockerManager.GetAirTargets();
        if (targetList.Count > 0) {
            for (int idx = 0; idx < targetList.Count; idx++) {
                var missileTargetManager = targetList[idx];
                InternalFireMissile(missileType, leftMissile, rightMissile, missileTargetManager.transform);
            }
        } else {
            InternalFireMissile(missileType, leftMissile, rightMissile, null);
        }
    }

    /// <summary>
    /// Reserves a ready slot, fires from the left anchor if it is visible and otherwise from the
    /// right, uses up ammo, swaps to the free missile when stock runs out, and sends
    /// MissileFire_Remote unless the opponent's lag forces local-only handling.
    /// </summary>
    void InternalFireMissile(WeaponType missileType, Transform leftMissile, Transform rightMissile, Transform target) {
        bool isCanFire = false;

        if (missileType == WeaponType.Missile) {
            if (readyMissileCnt > 0) {
                readyMissileCnt--;
                isCanFire = true;
            } else {
                //导弹还没装填好
            }
        } else if (missileType == WeaponType.MissileGr) {
            if (readyMissileGrCnt > 0) {
                readyMissileGrCnt--;
                isCanFire = true;
            } else {
                //导弹还没装填好
            }
        }

        var missileProperty = missileType == WeaponType.MissileGr ? missilePropertyToGround : missilePropertyToAir;
        if (isCanFire) {
            //导弹发射成功
            int viewID = -1;
            // viewID stays -1 when Photon is not connected.
            if (PhotonNetwork.connected)
                viewID = PhotonNetwork.AllocateViewID();
            string gameObjectName = "PlayerMissile";
            bool localNetUnblock = MonoSingleton<PhotonMatchingManager>.inst.LocalNetWorkUnblock(); // 本地是否联机良好
            bool isDamagerLocalController = true;
            bool isAffectedByDelay = true;
            bool isNotAffectByLocalBattlefieldControlProcess = false;
            // Outside PvP the local side always judges hits. In PvP it does so only when the local
            // network is healthy. Ownership passes to the target only if missile damage is not
            // forced local, there is a target, and that target's PlaneTransformSync shows no
            // remote delay.
            if (MonoSingleton<BeforeGameInfo>.inst.PvpMode) {
                isDamagerLocalController = localNetUnblock; // 从本地网络标准判定管理者
                if (!DataMgrSingleton<PhotonParamMgr>.Inst.MissileDamageLocal
                    && localNetUnblock && target != null) {
                    var psync = target.GetComponent<PlaneTransformSync>();
                    if (psync != null && !psync.RemotePlaneDelaying) {
                        isDamagerLocalController = false; // 打击目标联机良好，导弹拥有者维护导弹打击事件是合法的
                    }
                }
                // When DelayAffectMissile reports that the opponent is lagging, the missile
                // ignores delay and the remote launch message is skipped further down.
                if (PvpController.Inst.DelayAffectMissile()) {
                    // 对方掉包了，无论如何都由本地报告打击
                    isAffectedByDelay = false;
                    isNotAffectByLocalBattlefieldControlProcess = true;
                }
            } else
                isDamagerLocalController = true;

            if (isNotAffectByLocalBattlefieldControlProcess)
                target = null;//乘他病要他命，无条件锁定也不成立了

            // This local isLeft hides the field of the same name and records which side fired, for
            // the RPC payload.
            bool isLeft = true;
            if (leftMissile.gameObject.activeSelf) {
                MissileFire_Base(
                    missileProperty, myTransform,
                    target, leftMissile, camp, viewID,
                    gameObjectName, true, false,
                    isDamagerLocalController,
                    isAffectedByDelay);
                StartCoroutine(ReloadMissileDelay(missileType, leftMissile, missileProperty.reloadTime, true));
            } else if (rightMissile.gameObject.activeSelf) {
                isLeft = false; // 有一侧导弹装弹过程中，发射的那一侧在进行同步的时候要标记出来。
                MissileFire_Base(
                    missileProperty, myTransform,
                    target, rightMissile, camp, viewID,
                    gameObjectName, true, false,
                    isDamagerLocalController,
                    isAffectedByDelay);
                StartCoroutine(ReloadMissileDelay(missileType, rightMissile, missileProperty.reloadTime, false));
            }
            // The local count drops for every launched missile, and the matching record manager is
            // charged one unit.
            missileProperty.count--;
            //免费扣费导弹
            if (missileType == WeaponType.MissileGr)
                MissileGrRecordMgr.Inst.ConsumeWeapon(missileProperty.name, 1);
            else if (missileType == WeaponType.Missile)
                MissileRecordMgr.Inst.ConsumeWeapon(missileProperty.name, 1);

            // 通知本地发射了导弹
            Messenger<string>.Broadcast("PlayerFireMissile", missileProperty.name);
            // 如果当前导弹晚2发了，切换另一款导弹
            if (missileType == WeaponType.MissileGr) {
                // Checked against the stock left after consumption; at zero or below, the free
                // ground missile is configured and fitted in its place.
                if (MissileGrRecordMgr.Inst.GetAmountLeftWithConsume(missileProperty.name) <= 0) {
                    missilePropertyToGround = PropertyCfg.ConfigMissilePropertyToGround(planeName, tpWrapper, DataMgrSingleton<WeaponAttrMgr>.Inst.FreeMissileGr, PremiumRecordMgr.Inst.Snapshot);
                    SwitchGroundMissile();
                }
            } else if (missileType == WeaponType.Missile) {
                if (MissileRecordMgr.Inst.GetAmountLeftWithConsume(missileProperty.name) <= 0) {
                    missilePropertyToAir = PropertyCfg.ConfigMissilePropertyToAir(planeName, tpWrapper, DataMgrSingleton<WeaponAttrMgr>.Inst.FreeMissile, PremiumRecordMgr.Inst.Snapshot);
                    SwitchAirMissile();
                }
            }

            // 这个发射导弹的rpc依赖的网络延迟其实是
            // 发射者(必须跟随本地模式)和接收者(可以跟随发射者)的延迟集合
            if (!isNotAffectByLocalBattlefieldControlProcess) {
                // Sends 100 as the ping outside PvP; in PvP the ping is measured for the region of
                // the current server address.
                int myPing = 100;
                if (MonoSingleton<BeforeGameInfo>.inst.PvpMode) {
                    CloudServerRegion serverRegion = ServerSettings.FindRegionOfServerAddress(MonoSingleton<PhotonMatchingManager>.inst.ServerAddress);
                    myPing = MyPingManager.getPing(serverRegion);
                }
                var missilePack = new RpcMissilePack();
                missilePack.missileProperty = missileProperty;
                missilePack.targetStr = target != null ? target.name : string.Empty;
                missilePack.firerStr = myTransform.name;
                missilePack.camp = camp;
                missilePack.viewID = viewID;
                missilePack.isLeft = isLeft;
                missilePack.plane = planeName;
                missilePack.gameObjectName = gameObjectName;
                Quaternion dmgerRotation = Quaternion.identity;
                Vector3 dmgerToTargetDir = Vector3.zero;
                float planeAppNormalAngle = 0f;
                // With a target, the payload carries the rotation from the target's heading to the
                // firer's, the vector to the target and the angle off the nose. Without one, it
                // carries the firer's own rotation and position and an angle of 0.
                if (target != null) {
                    dmgerRotation = Quaternion.FromToRotation(target.forward, myTransform.forward);
                    dmgerToTargetDir = target.position - myTransform.position;
                    planeAppNormalAngle = Vector3.Angle(myTransform.forward, dmgerToTargetDir);
                } else {
                    dmgerRotation = myTransform.rotation;
                    dmgerToTargetDir = myTransform.position;
                    planeAppNormalAngle = 0f;
                }
                SendMessageToAllPeersReliably("MissileFire_Remote",
                    missilePack.ToString(),        // 导弹的参数
                    myPing,                        // 发提交命令者的ping值
                    dmgerRotation,                 // 发提交命令者的姿态
                    dmgerToTargetDir,              // 发提交命令者的锁定方向
                    planeAppNormalAngle,           // 发提交命令者与锁定目标的夹角
                    PhotonNetwork.time,            // 发提交命令者的服务器时间
                    flyController.powerSystem.currentSpeed,
                    isDamagerLocalController);     // 导弹伤害判断者是否是本地火控系统
            }
        } else {
            UnitsAudioHelper.PlayeUIClip("Cannon_reload");
        }
    }

    /// <summary>
    /// Announces the start of the reload with the ready count already reduced by the shot, hides
    /// the fired side's anchor, waits delay seconds, returns one slot capped at Max, shows the
    /// anchor again and announces the end of the reload.
    /// </summary>
    IEnumerator ReloadMissileDelay(WeaponType missileType, Transform missileTrans, float delay, bool isLeftSide) {
        int readyMissileNum = 0;
        if (missileType == WeaponType.Missile) {
            readyMissileNum = readyMissileCnt;
        } else if (missileType == WeaponType.MissileGr) {
            readyMissileNum = readyMissileGrCnt;
        }
        Messenger<WeaponType, bool, bool, int>.Broadcast("FireMissile", missileType, isLeftSide, true, readyMissileNum);
        missileTrans.gameObject.SetActive(false);
        yield return new WaitForSeconds(delay);
        if (missileType == WeaponType.Missile) {
            readyMissileCnt += 1;
            if (readyMissileCnt > (int)MissileSideEnum.Max)
                readyMissileCnt = (int)MissileSideEnum.Max;
                // The if covers only the capping line, so this assignment always runs and reports
                // the count after the increment.
                readyMissileNum = readyMissileCnt;
        } else if (missileType == WeaponType.MissileGr) {
            readyMissileGrCnt += 1;
            if (readyMissileGrCnt > (int)MissileSideEnum.Max)
                readyMissileGrCnt = (int)MissileSideEnum.Max;
                readyMissileNum = readyMissileGrCnt;
        }
        missileTrans.gameObject.SetActive(true);
        Messenger<WeaponType, bool, bool, int>.Broadcast("FireMissile", missileType, isLeftSide, false, readyMissileNum);
    }

    /// <summary>
    /// Changes the active state only when it differs, which avoids a redundant SetActive call every
    /// frame.
    /// </summary>
    void SwithGunFire(bool enable) {
        if (gunFire.gameObject.activeSelf != enable) {
            gunFire.gameObject.SetActive(enable);
        }
        if (gunFire2 != null && gunFire2.gameObject.activeSelf != enable) {
            gunFire2.gameObject.SetActive(enable);
        }
    }

    void PlayerCannonFireSound() {
        // With sound off, nothing happens at all, and the AudioSource is not even created.
        if (!MonoSingleton<LocalSettingManager>.inst.SoundOn) return;
        if (audioSource == null) {
            // Created lazily as a separate root object, not a child of the plane, so
            // DestroyCannonAudioSource must remove it on destroy.
            audioSource = new GameObject("CannonAudioSource").AddComponent<AudioSource>();
            audioSource.playOnAwake = false;
        }
        audioSource.pitch = pitch;
        // This uses the same firing condition as CannonFire. The clip is looked up from
        // "Cannon_fire_" plus the current cannon name, so switching cannons changes the sound.
        if (!cannonProperty.isHot && isFiring && cannonProperty.nowHotTime < cannonProperty.hotTime) {
            AudioClip nextAudioClip = UnitsAudioHelper.GetAudioClip("Cannon_fire_" + cannonProperty.name);
            float volume = UnitsAudioHelper.GetAudioVolume("Cannon_fire_" + cannonProperty.name);
            // When the cannon changes, the old clip is stopped before the new one is assigned.
            if (audioClip != nextAudioClip && audioClip != null) {
                audioSource.loop = false;
                audioSource.Stop();
            }
            audioClip = nextAudioClip;
            if (audioSource.clip != audioClip) {
                audioSource.clip = audioClip;
            }
            audioSource.volume = volume;
            audioSource.loop = true;
            if (!audioSource.isPlaying) {
                audioSource.Play();
            }
        } else {
            // Turning off looping lets the current shot sound finish naturally instead of cutting
            // it off.
            audioSource.loop = false;
        }
    }

    void DestroyCannonAudioSource() {
        if (audioSource != null) {
            if (audioSource.gameObject != null) {
                Destroy(audioSource.gameObject);
            } else {
                Destroy(audioSource);
            }
        }
    }

    /// <summary>
    /// There are two cooling modes. After an overheat, nowColdTime counts down and then clears
    /// isHot and resets all heat at once. Without an overheat, heat drains by frame time and is
    /// clamped at 0.
    /// </summary>
    void CannonCold() {
        if (cannonProperty.isHot) {
            if (cannonProperty.nowColdTime > 0) {
                cannonProperty.nowColdTime -= Time.deltaTime;
            } else {
                cannonProperty.isHot = false;
                cannonProperty.nowHotTime = 0;
            }
        } else {
            if (cannonProperty.nowHotTime > 0) {
                cannonProperty.nowHotTime -= Time.deltaTime;
            }
            if (cannonProperty.nowHotTime < 0) {
                cannonProperty.nowHotTime = 0;
            }
        }
    }

    void ReloadCannon() {
        cannonProperty.isReloaded = true;
    }

    /// <summary>
    /// Keeps the current air or ground target while it stays within lock range and on camera, even
    /// if another enemy is closer. Otherwise it takes the nearest enemy that is on camera, in range
    /// and lockable by the current missile's targetType. Starting the nearest distance at the lock
    /// range means only enemies in range can win.
    /// </summary>
    void ChangeGlobalTargetLikeLocker() {
        Transform newTarget_air = null;
        Transform newTarget_ground = null;
        float nearestDisSqr_air = airMissileLockDisSqr;
        float nearestDisSqr_ground = groundMissileLockDisSqr;

        //回去当前锁定的目标并判断是否合法
        if (airMissileGlobalTarget != null) {
            float disSqr = Vector3.SqrMagnitude(airMissileGlobalTarget.position - myTransform.position);
            if (disSqr <= nearestDisSqr_air && airMissileGlobalTarget.IsObjInCameraView(MonoBehaviourSingleton<CameraManager>.inst.CurrentCamera)) {
                newTarget_air = airMissileGlobalTarget;
            }
        }
        if (groundMissileGlobalTarget != null) {
            float disSqr = Vector3.SqrMagnitude(groundMissileGlobalTarget.position - myTransform.position);
            if (disSqr <= nearestDisSqr_ground && groundMissileGlobalTarget.IsObjInCameraView(MonoBehaviourSingleton<CameraManager>.inst.CurrentCamera)) {
                newTarget_ground = groundMissileGlobalTarget;
            }
        }

        if (newTarget_air == null) {
            //空对空导弹查找最近敌人
            var enemies = MonoBehaviourSingleton<GameInfo>.inst.enemyUnitMangerList;
            for (int i = 0; i < enemies.Count; i++) {
                UnitManager enemy = enemies[i];
                if (!enemy.targetManager.CanBeLockedBy(missilePropertyToAir.targetType))
                    continue;//目标不能被本类型导弹命中
                Transform enemyTransform = enemy.transform;
                float disSqr = Vector3.SqrMagnitude(enemyTransform.position - myTransform.position);
                if (disSqr <= nearestDisSqr_air
                    && enemyTransform.IsObjInCameraView(MonoBehaviourSingleton<CameraManager>.inst.CurrentCamera)) {
                    nearestDisSqr_air = disSqr;
                    newTarget_air = enemyTransform;
                }
            }
        }

        if (newTarget_ground == null) {
            //空对地导弹查找最近敌人
            var enemies = MonoBehaviourSingleton<GameInfo>.inst.enemyUnitMangerList;
            for (int i = 0; i < enemies.Count; i++) {
                UnitManager enemy = enemies[i];
                if (!enemy.targetManager.CanBeLockedBy(missilePropertyToGround.targetType))
                    continue;//目标不能被本类型导弹命中
                Transform enemyTransform = enemy.transform;
                float disSqr = Vector3.SqrMagnitude(enemyTransform.position - myTransform.position);
                if (disSqr <= nearestDisSqr_ground
                    && enemyTransform.IsObjInCameraView(MonoBehaviourSingleton<CameraManager>.inst.CurrentCamera)) {
                    nearestDisSqr_ground = disSqr;
                    newTarget_ground = enemyTransform;
                }
            }
        }

        airMissileGlobalTarget = newTarget_air;
        groundMissileGlobalTarget = newTarget_ground;
        // Only the air target is published to GameInfo.
        MonoBehaviourSingleton<GameInfo>.inst.GlobalTarget = airMissileGlobalTarget;
    }

    void FlameTracerCold() {
        flameColding = false;
    }

    void BroadcastLifeBarMsg() {
        Messenger<float>.Broadcast("SetLifeBar", GetHpProgress());
    }


    /// <summary>
    /// The three EnoughEnergyTo helpers each spend the move's cost when they succeed, so a true
    /// result has already taken the energy.
    /// </summary>
    public bool EnoughEnergyToClimbout() {
        return EnoughEnergyAndNotInSpecialMove(DataMgrSingleton<PlaneCommonAttr>.Inst.ClimboutConsumption);
    }

    public bool EnoughEnergyToBackRoll() {
        return EnoughEnergyAndNotInSpecialMove(DataMgrSingleton<PlaneCommonAttr>.Inst.BackRollConsumption);
    }

    public bool EnoughEnergyToHoriRoll() {
        return EnoughEnergyAndNotInSpecialMove(DataMgrSingleton<PlaneCommonAttr>.Inst.HoriRollConsumption);
    }

    /// <summary>
    /// Unlike the helpers above, this only checks and never deducts. progress is compared with a
    /// fraction of max energy: for example, a HoriRoll cost of 40 with a reduction of 0.25 becomes
    /// 30, and 30 out of 120 requires progress above 0.25.
    /// </summary>
    public bool EnoughEnergyToSpecialMove(float progress) {
        float needEnergy = DataMgrSingleton<PlaneCommonAttr>.Inst.HoriRollConsumption;
        if (planeProperty == null) {
            return false;
        }
        needEnergy -= needEnergy * planeProperty.motionConsumeReduce;
        return progress > needEnergy / planeProperty.maxEnergy;
    }

    /// <summary>
    /// Refused during aerobatics. For example, a cost of 40 with motionConsumeReduce 0.25 needs
    /// more than 30 energy, and 30 is then subtracted.
    /// </summary>
    bool EnoughEnergyAndNotInSpecialMove(float _needEnergy) {
        //在动作中
        if (flyController.isAerobatic) {
            return false;
        }
        _needEnergy -= _needEnergy * planeProperty.motionConsumeReduce;
        if (planeProperty.nowEnergy > _needEnergy) {
            planeProperty.nowEnergy -= _needEnergy;
            return true;
        }
        return false;
    }

    void UpadateHUDPage() {
        // The heat fraction is sent only when it changes, which saves a broadcast on idle frames.
        float curCannonHotProgress = cannonProperty.nowHotTime / cannonProperty.hotTime;
        if (lastCannonHotProgress != curCannonHotProgress) {
            lastCannonHotProgress = curCannonHotProgress;
            Messenger<float>.Broadcast("SetCannonHeat", curCannonHotProgress);
        }

        // The life bar is re-sent every frame only when armor regenerates, because HP then changes
        // without going through ApplyDamage.
        if (planeProperty.armorRecoverPerSec > 0) {       //避免0血的邪恶降临
            BroadcastLifeBarMsg();
        }
    }

    void AutoChangeTarget() {
        ChangeGlobalTargetLikeLocker();
    }

    void EnergyRecover() {
        // Energy does not refill during aerobatics or while boosting. Otherwise it grows by
        // energyAddPerSec each second and is capped at max.
        if (flyController.isAerobatic) {
            //在动作中不能恢复能量
            return;
        }
        if (flyController.powerState == PowerState.SpeedUp) {
            //加速的时候不恢复
            return;
        }
        if (planeProperty.nowEnergy < planeProperty.maxEnergy) {
            planeProperty.nowEnergy += planeProperty.energyAddPerSec * Time.deltaTime;
            if (planeProperty.nowEnergy > planeProperty.maxEnergy) {
                planeProperty.nowEnergy = planeProperty.maxEnergy;
            }
        }
    }

    /// <summary>
    /// 恢复战机的护甲
    /// </summary>
    void ArmorRecover() {
        //有恢复速度 且 血量没满时，才进行恢复
        if (planeProperty.armorRecoverPerSec > 0 && planeProperty.HP < planeProperty.OriginalHP) {
            planeProperty.HP += planeProperty.armorRecoverPerSec * Time.deltaTime;
            if (planeProperty.HP > planeProperty.OriginalHP) {
                planeProperty.HP = planeProperty.OriginalHP;
            }
            if (Time.time - lastSynArmorRecoverTime > SynArmorRecoveIntervel) {
                //每隔一段时间同步血量而不是每帧都同步
                lastSynArmorRecoverTime = Time.time;
                SendMessageToAllPeersReliably("RecorverHP_Remote", new object[] { planeProperty.HP.ToString() });
            }
        }
    }

    void SetEnergyBar() {
        if (lastEnergy != planeProperty.nowEnergy) {
            bool showMsg = false;
            // The HUD is told to show a message only when energy dropped since the last broadcast
            // by at least the climb-out cost, as happens when a maneuver spends its energy.
            if ((lastEnergy - planeProperty.nowEnergy) >= DataMgrSingleton<PlaneCommonAttr>.Inst.ClimboutConsumption) {
                showMsg = true;
            }
            Messenger<float, bool>.Broadcast("SetEnergyBar", GetEnergyProgress(), showMsg);
            lastEnergy = planeProperty.nowEnergy;
        }
    }

    /// <summary>
    /// Handles incoming damage from a peer. Because notifyRemote defaults to true, the damage is
    /// echoed to all peers, and cannon or missile hits then trigger their local feedback.
    /// </summary>
    [RPC]
    public void ApplyDamage_Request(string param) {
        RpcDamagePack damagePack = new RpcDamagePack(param);
        ApplyDamage(damagePack.damageName, damagePack.damage, damagePack.GetDamageSource());
        if (damagePack.GetDamageSource() == DamageSource.Cannon) {
            HitByCannonEffect_Remote("");
        } else if (damagePack.GetDamageSource() == DamageSource.Missile && MonoBehaviourSingleton<GameInfo>.inst.Player != null) {
            MonoSingleton<DamageRedControl>.inst.Enable();
            Messenger<ShakeType>.Broadcast("ShakeCameraBegin", ShakeType.ShootByMissile);
        }
    }

    [RPC]
    public void HitByCannonEffect_Remote(string param) {
        // Shakes the camera and raises PlayerBeHitByCannon; the param argument is not used.
        Messenger<ShakeType>.Broadcast("ShakeCameraBegin", ShakeType.ShootByCannon);
        Messenger.Broadcast("PlayerBeHitByCannon");
    }

}
