/*
 * Drives one AI plane as a Unity component. Awake builds an AIEntity, which also creates the
 * entity's state machine, and subscribes to the "BecameMaster" message. Start registers the global
 * states in priority order, enters them once, and then picks the first move state by distance.
 * Each frame, Update runs the state machine and then moves the plane forward along its own z axis
 * at the current speed. SetUnitAction and SetRobotUnitAction fill the plane's flight and weapon
 * properties and push agility, lock range and sight angle into the entity. Update reads
 * entity.aiPlaneAction, so one of these two methods must run before the first frame.
 */
using UnityEngine;
using MyDebug;

public class AIControl : MonoBehaviour
{
    /// <summary>
    /// Created in Awake, so the Entity property returns null before Awake has run.
    /// </summary>
    AIEntity entity;
    Transform thisTransform;

    public AIControl() { }

    public AIEntity Entity
    {
        get { return entity; }
    }

    void Awake()
    {
        thisTransform = transform;
        // The AIEntity constructor creates entity.sm, so the state machine exists before Start
        // adds global states to it.
        entity = new AIEntity(gameObject);

        // Transform.Find returns null when there is no direct child named "Fighter", so fighterTF
        // can be null.
        entity.fighterTF = base.transform.Find("Fighter");

        // Paired with RemoveListener in OnDestroy, so the message handler never outlives this
        // component.
        AddListener();
    }

    void OnDestroy()
    {
        RemoveListener();
    }

    // Use this for initialization
    void Start()
    {
        // Each Start appends six zero vectors to the list, so it holds six placeholder points
        // before any state runs.
        for (int i = 0; i < 6; i++)
        {
            entity.nearCirclePoints.Add(Vector3.zero);
        }

        // The global states are registered and entered before the first move state is chosen, so
        // they are already live on the first Update.
        AddGlobalState();

        //默认状态——混战默认状态是近战了场景 0713
        AIUtilities.ChangeStateByDistance(entity);
    }

    // Update is called once per frame
    void Update()
    {
        // deltaTime is zero while time scale is zero. In that case neither the state machine nor
        // the movement advances.
        if (Time.deltaTime == 0)
        {
            return;
        }
     
        if (entity.sm != null)
        {
            // Global states get the first turn here. If one of them reports true, the current move
            // or fire state is skipped for that frame.
            entity.sm.machineExcute();
        }

        // During a movie, a boss plane with positive speed is not moved by this component. Every
        // other case, including a boss with zero speed, is translated below.
        if (BattleManager.Inst.isInMovie && entity.aiPlaneAction.unitProperty.nowSpeed > 0 && entity.aiPlaneAction.specificType == SpecificType.BossPlanes)
        {
            //直接出setion时放开
        } else
        {
            // Translate uses local space by default, so the plane always flies along its own
            // forward axis, covering nowSpeed × deltaTime per frame.
            thisTransform.Translate(0, 0, entity.aiPlaneAction.unitProperty.nowSpeed * Time.deltaTime);
        }
    }

    void AddGlobalState()
    {
        // specType is read from the UnitManager on the same GameObject and decides which aerobatic
        // and boss-only states are added.
        SpecificType specType = GetComponent<UnitManager>().unitAction.specificType;

        //屏幕剧情中的ai
        entity.sm.AddGlobalState(new InMovieState());

        //前置优先级——获取避障信息
        //先存储避障再执行避障，传递过程太耗时
        entity.sm.AddGlobalState(new AvoidObstacleState());
        //高度回避状态
        entity.sm.AddGlobalState(new AvoidTerrianByHeightState());
        //超出边界回避状态
        entity.sm.AddGlobalState(new AvoidOutRangeState());

        //寻找目标状态:不同模式区分（单挑失去目标，重新搜索，固定一个）
        if (MonoSingleton<BeforeGameInfo>.inst.IsIndependentCombat)//0719独立于逻辑,采用的模式，不仅仅关卡竞速用这个
        {
            // Which target-null state is added depends only on the independent-combat flag, so
            // exactly one variant is registered.
            entity.sm.AddGlobalState(new TargetNullStateScuffle());
        }
        else
        {
            entity.sm.AddGlobalState(new TargetNullStateSingle());
        }

        //攻击性特技优先级（boss的特技单独）
        if (specType == SpecificType.RobotPlanes || specType == SpecificType.BossPlanes)
        {
            // Robot and boss planes share the robot aerobatic state. All other types get the
            // general one.
            entity.sm.AddGlobalState(new AIAerobaticStateRobot());
        }
        else
        {
            entity.sm.AddGlobalState(new AIAerobaticStateGeneral());
        }

        if (specType == SpecificType.BossPlanes)
        {
            entity.sm.AddGlobalState(new FlameTraceState());
        }
        // Insertion order is evaluation order in machineExcute. InMovieState is checked first and
        // AdjustSpeedState last, and the first state returning true stops the rest for that frame.
        entity.sm.AddGlobalState(new AdjustSpeedState());

        // Runs before EnterAllGlobalState so that states entered next see lastAerobaticFinishTime
        // set to the start time.
        initStateData();

        entity.sm.EnterAllGlobalState();
    }

    public void SetIntelligent(NpcPlaneAttrType attrType, int grade)
    {
        entity.SetIntelligent(attrType, grade);
    }

    public void SetUnitAction(NpcPlaneAttrType attrType, UnitActionBase unitAction, int grade,
        SpecificType specType, string planeName)
    {
        // This is a direct cast, so a unitAction that is not an AIPlaneAction throws
        // InvalidCastException.
        entity.aiPlaneAction = (AIPlaneAction)unitAction;

        // Each Init call looks up the same AIPlaneAttr row from (attrType, grade) again, then
        // applies the bonuses for specType and planeName.
        InitCannonProperty(attrType, entity.aiPlaneAction.cannonProperty, grade, specType, planeName);
        InitMissileProperty(attrType, entity.aiPlaneAction.missilePropertyToAir, grade, specType, planeName);
        InitUnitProperty(attrType, entity.aiPlaneAction.unitProperty, grade, specType, planeName);
    }

    /// <summary>
    /// 初始化机器人action属性
    /// </summary>
    /// <param name="unitAction"></param>
    /// <param name="planeProperty"></param>
    /// <param name="cannonProperty"></param>
    /// <param name="missileProperty"></param>
    public void SetRobotUnitAction(UnitActionBase unitAction, PlaneProperty planeProperty,
        CannonProperty cannonProperty, MissileProperty missileProperty)
    {
        // Uses the supplied property objects as they are, with no table lookup or bonus. Only
        // agility is pushed into the entity, so lock distance and sight angle keep their current
        // entity values.
        entity.aiPlaneAction = (AIPlaneAction)unitAction;
        entity.aiPlaneAction.unitProperty = planeProperty;
        entity.aiPlaneAction.cannonProperty = cannonProperty;
        entity.aiPlaneAction.missilePropertyToAir = missileProperty;

        setAgility(entity.aiPlaneAction.unitProperty.rotateSpeed);
    }

    public void SetBeFiringDistance(MissileInfo missileInfo)
    {
        // Tracks at most one incoming missile. The first reported missile is adopted when none is
        // tracked, and its squared distance is updated only by messages from that same missile.
        Transform srcTran = missileInfo.srcTF;
        if (entity.beFiringMissileTF == null)
        {
            entity.beFiringMissileTF = srcTran;
        }
        // If the tracked missile is inactive, or the message targets a different plane, tracking
        // is cleared and the distance is reset to 0.
        if (entity.beFiringMissileTF.gameObject.activeInHierarchy
            && missileInfo.destTF == thisTransform)
        {
            if (entity.beFiringMissileTF == srcTran)
            {
                entity.beFiringDistanceSqrm = missileInfo.distanceSqrm;
            }
        }
        else
        {
            entity.beFiringDistanceSqrm = 0;
            entity.beFiringMissileTF = null;
        }
    }
    public void SetBeFiring()
    {
        // Only sets the flag. Nothing in this component clears it.
        entity.isBeFiring = true;
    }

    public void SetDfmTarget(Transform srcTF)
    {
        entity.targetTransform = srcTF;
    }

    void initStateData()
    {
        entity.lastAerobaticFinishTime = Time.time;
    }

    void setAgility(float rotateSpeed)
    {
        entity.setAgility(rotateSpeed);
    }

    void setLockRange(float lockDistance)
    {
        entity.SetLockDistance(lockDistance);
    }

    void setCanSeeAngle(float angle)
    {
        entity.canSeeAngle = angle;
    }

    #region AIAction属性初始化
    void InitUnitProperty(NpcPlaneAttrType attrType, UnitProperty unitProperty, int level, 
        SpecificType specType, string planeName)
    {
        // Resolves the config row for this type and level, then applies it through the overload
        // below.
        AIPlaneAttr attr = DataMgrSingleton<AIPlaneAttrMgr>.Inst.GetAIPlaneAttr(attrType, level);
        InitUnitProperty(unitProperty, attr, specType, planeName);
    }
    void InitUnitProperty(UnitProperty unitProperty, AIPlaneAttr attr, SpecificType specType, string planeName)
    {
        float agilityAdd = 0f;
        float armorAdd = 0f;
        float speedAdd = 0f;

        // Bonuses are fractions added to 1 later. For example, a boss of Attack nature at Level 5
        // gets agilityAdd 0.1, and Defense at Level 5 gets armorAdd 0.25. Any other nature gets no
        // bonus.
        if (specType == SpecificType.BossPlanes)
        {
            PlaneParameter pp = DataMgrSingleton<PlaneParameterMgr>.Inst.GetPlaneParameter(planeName);
            switch (pp.Nature)
            {
                case PlaneNature.Attack:
                    agilityAdd = 0.02f * attr.Level;
                    break;
                case PlaneNature.Defense:
                    armorAdd = 0.05f * attr.Level;
                    break;
            }
        }
        else if (specType == SpecificType.LevelRacePlane || specType == SpecificType.LevelRaceX2Plane)
        {
            // For level-race planes, the extra fractions come from the difficulty picked by the
            // current game mode and race type.
            LevelRaceDiff lrDiff = LevelRaceRecordMgr.Inst.GetAiDifficult(MonoSingleton<BeforeGameInfo>.inst.GameMode, 
                MonoSingleton<BeforeGameInfo>.inst.levelRaceType);
            agilityAdd = lrDiff.GetAttrValueOrDefault(ParameterType.agility);
            armorAdd = lrDiff.GetAttrValueOrDefault(ParameterType.armor);
            speedAdd = lrDiff.GetAttrValueOrDefault(ParameterType.planeSpeed);
        }

        // Worked example: agility 100 with agilityAdd 0.1 gives a rotateSpeed of 110. Armor 1000
        // with armorAdd 0.25 gives OriginalHP 1250, and HP starts full.
        unitProperty.rotateSpeed = attr.GetAttrValueOrDefault(ParameterType.agility) * (1 + agilityAdd);
        unitProperty.OriginalHP = attr.GetAttrValueOrDefault(ParameterType.armor) * (1 + armorAdd);
        unitProperty.HP = unitProperty.OriginalHP;
        unitProperty.normalSpeed = attr.GetAttrValueOrDefault(ParameterType.planeSpeed) * (1 + speedAdd);
        // Speed limits are derived from normalSpeed. A normalSpeed of 300 gives max 600 and min
        // 180, and the plane starts at 300.
        unitProperty.maxSpeed = unitProperty.normalSpeed * 2;
        unitProperty.minSpeed = unitProperty.normalSpeed * 0.6f;
        unitProperty.nowSpeed = unitProperty.normalSpeed;

        // Syncs the entity's rotation speeds, squared lock distance and sight angle with the
        // values just computed.
        setAgility(unitProperty.rotateSpeed);
        setLockRange(attr.GetAttrValueOrDefault(ParameterType.missileLockRange));
        setCanSeeAngle(attr.GetAttrValueOrDefault(ParameterType.reactionAngle));
    }

    /// <summary>
    /// Scales OriginalHP in place and refills HP. Calling it twice compounds the scale: 1000
    /// becomes 1500, then 2250 with hpScale 1.5.
    /// </summary>
    public void SetHpScale(float hpScale)
    {
        UnitProperty property = entity.aiPlaneAction.unitProperty;
        if (property != null)
        {
            property.OriginalHP = property.OriginalHP * hpScale;
            property.HP = property.OriginalHP;
        }
    }

    void InitCannonProperty(NpcPlaneAttrType attrType, CannonProperty cp, int level, 
        SpecificType specType, string planeName)
    {
        AIPlaneAttr attr = DataMgrSingleton<AIPlaneAttrMgr>.Inst.GetAIPlaneAttr(attrType, level);
        InitCannonProperty(cp, attr, specType, planeName);
    }
    void InitMissileProperty(NpcPlaneAttrType attrType, MissileProperty mp, int level, 
        SpecificType specType, string planeName)
    {
        AIPlaneAttr attr = DataMgrSingleton<AIPlaneAttrMgr>.Inst.GetAIPlaneAttr(attrType, level);
        InitMissileProperty(mp, attr, specType, planeName);
    }

    /// <summary>
    /// Boss Attack adds a flat 0.1 × Level to damage. Level race adds base × difficulty, so base 20
    /// with difficulty 0.25 ends at 25.
    /// </summary>
    void InitCannonProperty(CannonProperty cp, AIPlaneAttr attr, SpecificType specType, string planeName)
    {
        float damageAdd = 0f;

        if (specType == SpecificType.BossPlanes)
        {
            PlaneParameter pp = DataMgrSingleton<PlaneParameterMgr>.Inst.GetPlaneParameter(planeName);
            switch (pp.Nature)
            {
                case PlaneNature.Attack:
                    damageAdd = 0.1f * attr.Level;
                    break;
                case PlaneNature.Defense:
                    break;
            }
        }
        else if (specType == SpecificType.LevelRacePlane || specType == SpecificType.LevelRaceX2Plane)
        {
            LevelRaceDiff lrDiff = LevelRaceRecordMgr.Inst.GetAiDifficult(MonoSingleton<BeforeGameInfo>.inst.GameMode, 
                MonoSingleton<BeforeGameInfo>.inst.levelRaceType);
            damageAdd = attr.GetAttrValueOrDefault(ParameterType.cannonDamage)
                                * lrDiff.GetAttrValueOrDefault(ParameterType.cannonDamage);
        }

        int weaponID = 0;
        // If CannonID is not an integer, or no weapon row matches, cp.name keeps its previous
        // value.
        if (int.TryParse(attr.CannonID, out weaponID))
        {
            WeaponAttr wa = DataMgrSingleton<WeaponAttrMgr>.Inst.GetWeaponAttr(WeaponType.Cannon, weaponID);
            if (wa != null)
            {
                cp.name = wa.Code;
            }
        }

        // Cannon range comes from the shared common attributes, not from the per-plane row.
        cp.distance = DataMgrSingleton<PlaneCommonAttr>.Inst.CannonRange;
        cp.speed = attr.GetAttrValueOrDefault(ParameterType.cannonSpeed);
        cp.colliderSize = attr.GetAttrValueOrDefault(ParameterType.cannonPrecision);
        cp.hotTime = attr.GetAttrValueOrDefault(ParameterType.cannonOverheatThreshold);
        cp.damage = attr.GetAttrValueOrDefault(ParameterType.cannonDamage) + damageAdd;
    }

    /// <summary>
    /// Boss Attack adds a flat 0.75 × Level to missile damage. Level race scales damage as base ×
    /// (1 + difficulty) and trace angle by (1 + traceAngleAdd).
    /// </summary>
    void InitMissileProperty(MissileProperty mp, AIPlaneAttr attr, SpecificType specType, string planeName)
    {
        float damageAdd = 0f;
        float traceAngleAdd = 0f;

        if (specType == SpecificType.BossPlanes)
        {
            PlaneParameter pp = DataMgrSingleton<PlaneParameterMgr>.Inst.GetPlaneParameter(planeName);
            switch (pp.Nature)
            {
                case PlaneNature.Attack:
                    damageAdd = 0.75f * attr.Level;
                    break;
                case PlaneNature.Defense:
                    break;
            }
        }
        else if (specType == SpecificType.LevelRacePlane || specType == SpecificType.LevelRaceX2Plane)
        {
            LevelRaceDiff lrDiff = LevelRaceRecordMgr.Inst.GetAiDifficult(MonoSingleton<BeforeGameInfo>.inst.GameMode, 
                MonoSingleton<BeforeGameInfo>.inst.levelRaceType);
            damageAdd = attr.GetAttrValueOrDefault(ParameterType.missileDamage)
                                * lrDiff.GetAttrValueOrDefault(ParameterType.missileDamage);
            traceAngleAdd = lrDiff.GetAttrValueOrDefault(ParameterType.missileTraceAngle);
        }

        int weaponID = 0;
        if (int.TryParse(attr.MissileID, out weaponID))
        {
            WeaponAttr wa = DataMgrSingleton<WeaponAttrMgr>.Inst.GetWeaponAttr(WeaponType.Missile, weaponID);
            if (wa != null)
            {
                mp.name = wa.Code;
            }
        }

        mp.speed = attr.GetAttrValueOrDefault(ParameterType.missileSpeed);
        // Missile lifetime is fixed at 8 and not read from any table.
        mp.liveTime = 8;
        mp.colliderSize = DataMgrSingleton<PlaneCommonAttr>.Inst.GetMissileColliderSize(
            MonoSingleton<BeforeGameInfo>.inst.GameMode);
        // The lookup is keyed on mp.name, so it depends on the name set just above, or on the
        // earlier name if that lookup failed.
        mp.maxRotateAngle = DataMgrSingleton<WeaponAttrMgr>.Inst.GetMissileMaxTraceAngle(mp.name);
        // Lock time is the reciprocal of the shared lock speed. For example, a speed of 0.5 gives
        // 2.
        mp.lockTime = 1 / DataMgrSingleton<PlaneCommonAttr>.Inst.MissileLockSpeed;
        mp.lockDistance = attr.GetAttrValueOrDefault(ParameterType.missileLockRange);
        mp.limitRotateAngle1 = attr.GetAttrValueOrDefault(ParameterType.missileTraceAngle) * (1 + traceAngleAdd);
        mp.lockDistance = attr.GetAttrValueOrDefault(ParameterType.missileLockRange);
        mp.damage = attr.GetAttrValueOrDefault(ParameterType.missileDamage) + damageAdd;
    }
    #endregion

    #region 协议方法
    void AddListener()
    {
        Messenger.AddListener("BecameMaster", OnBecameMaster);
    }

    void RemoveListener()
    {
        Messenger.RemoveListener("BecameMaster", OnBecameMaster);
    }

    void OnBecameMaster()
    {
        MyDebug.Debug.Log("BecameMaster<<<");
        // Re-enabling the component makes Unity resume calling Update, and with it the state
        // machine and the movement.
        this.enabled = true;
    }
    #endregion
}
