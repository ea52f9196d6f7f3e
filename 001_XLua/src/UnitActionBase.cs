/*
 * Shared base behaviour for every combat unit. InitUnitAction caches components, decides Friend or
 * Enemy by comparing the unit's camp with the local GameInfo camp, and broadcasts init messages.
 * For units other than the player plane, it also takes a TargetRect from a pool. ApplyDamage
 * lowers unitProperty.HP and then either refreshes that frame's health bar or calls BeDestroy.
 * BeDestroy broadcasts the result, removes the unit from the GameInfo lists and returns the frame
 * to the pool. InitUnitAction therefore has to run before damage or destruction, and unitProperty
 * has to be set before ApplyDamage. The protected fire helpers spawn pooled shells, missiles and
 * flame tracers and hand them the firer and weapon data.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using XLua;

/// <summary>
/// Concrete units supply speed, cannon fire and missile fire through the abstract members, and may
/// override the virtual hooks.
/// </summary>
[Hotfix]
public abstract class UnitActionBase : NetMonoBehaviour
{
    /// <summary>
    /// 进入浓烟状态的阈值
    /// </summary>
    protected const int SmokeThresholdHP = 30;

    public string id;
    /// <summary>
    /// 单位管理器
    /// </summary>
    public UnitManager unitManager;

    /// <summary>
    /// 飞机属性
    /// </summary>
    public UnitProperty unitProperty;

    /// <summary>
    /// 单位在场景中可作为导弹攻击目标
    /// </summary>
    public bool isTarget = true;

    /// <summary>
    /// 单位
    /// </summary>
    protected Transform myTransform;

    /// <summary>
    /// 阵营
    /// </summary>
    public Camps camp;

    /// <summary>
    /// 玩家类型
    /// </summary>
    public PlayerType playerType;

    /// <summary>
    /// 单位类别
    /// </summary>
    public UnitType unitType;

    /// <summary>
    /// 单位具体类型
    /// </summary>
    public SpecificType specificType;
    /// <summary>
    /// 单位唯一名称
    /// </summary>
    public string unitAlias;

    /// <summary>
    /// 目标
    /// </summary>
    public Transform target;

    /// <summary>
    /// 目标框
    /// </summary>
    public TargetRect targetRect;

    /// <summary>
    /// 对空导弹
    /// </summary>
    public MissileProperty missilePropertyToAir;

    /// <summary>
    /// 对地导弹
    /// </summary>
    public MissileProperty missilePropertyToGround;

    /// <summary>
    /// 火炮
    /// </summary>
    public CannonProperty cannonProperty;

    /// <summary>
    /// Written only by SetGrade and read only by GetGrade in this class.
    /// </summary>
    int grade;

    /// <summary>
    /// Set on every accepted hit in ApplyDamage, and read by BeDestroy so the result broadcasts
    /// name whoever dealt the final hit.
    /// </summary>
    private string lastAttackerName;
    /// <summary>
    /// 最后攻击者名字
    /// </summary>
    public string LastAttackerName
    {
        set
        {
            lastAttackerName = value;
        }
        get
        {
            return lastAttackerName;
        }
    }

    /// <summary>
    /// 飞行时音效
    /// </summary>
    public AudioSource flyAudio;

    /// <summary>
    /// 火炮是否击发中
    /// </summary>
    public bool isBeCannonFired = false;

    /// <summary>
    /// 获取单位速度
    /// </summary>
    public abstract float GetSpeed();

    /// <summary>
    /// 火炮开火
    /// </summary>
    public abstract void CannonFire();

    /// <summary>
    /// 导弹开火
    /// </summary>
    public abstract void MissileFire();

    /// <summary>
    /// Left empty, so nothing is set up on awake. All wiring happens in InitUnitAction.
    /// </summary>
    protected override void MyAwake()
    {

    }

    /// <summary>
    /// 初始化统一Action
    /// </summary>
    /// <param name="camp">阵营</param>
    /// <param name="unitType">单位类型</param>
    /// <param name="specificType">飞机具体型号</param>
    public virtual void InitUnitAction(Camps camp, UnitType unitType, SpecificType specificType)
    {
        // The transform is cached first because the component lookups below and
        // FlameTracerFire_Base go through myTransform.
        myTransform = transform;

        flyAudio = myTransform.GetComponent<AudioSource>();

        // The UnitManager on the same object is what DestroyGameInfoData searches for in the
        // GameInfo lists and what the AIUnitInit broadcasts carry.
        unitManager = myTransform.GetComponent<UnitManager>();

        // The flight sound starts only when an AudioSource exists and the local sound setting is
        // on.
        if (flyAudio != null && MonoSingleton<LocalSettingManager>.inst.SoundOn)
        {
            flyAudio.Play();
        }

        this.camp = camp;

        this.unitType = unitType;

        this.specificType = specificType;

        // Friend or Enemy is relative to the local camp: a unit in the same camp as GameInfo.camp
        // is a Friend, and any other camp is an Enemy.
        if (camp == MonoBehaviourSingleton<GameInfo>.inst.camp)
        {
            playerType = PlayerType.Friend;
        }
        else
        {
            playerType = PlayerType.Enemy;
        }

        // The player plane gets no target frame, so targetRect stays unset for it. RefreshBlood
        // checks for that, and the unspawn in DestroyGameInfoData sits only in the non-player
        // branch.
        if (unitType == UnitType.PlayerPlane)
        {
            Messenger<GameObject>.Broadcast("PlayerInit", this.gameObject);
            FightOperateController.Inst.SetPlayer(gameObject);
        }
        else
        {
            //生成Target脚本
            GameObject targetRectGO = MonoSingleton<PoolManager>.inst.Pools["TargetRectPool"].Spawn(Vector3.zero, Quaternion.identity);
            targetRect = targetRectGO.GetComponent<TargetRect>();
            targetRect.InitTarget(transform, playerType, isTarget, GetAlias(), specificType, unitType);

            Messenger<GameObject, PlayerType>.Broadcast("OtherPlayerInit", gameObject, playerType);

            // This repeats the camp test above, so the tag broadcast matches playerType.
            if (camp != MonoBehaviourSingleton<GameInfo>.inst.camp)
            {
                Messenger<UnitManager, PlayerType>.Broadcast("AIUnitInit", unitManager, PlayerType.Enemy);
            }
            else
            {
                Messenger<UnitManager, PlayerType>.Broadcast("AIUnitInit", unitManager, PlayerType.Friend);
            }

            //刷新目标框上的血量
            targetRect.SetBlood(1f);
        }
    }

    /// <summary>
    /// 承伤
    /// </summary>
    /// <param name="attackerName">承伤伙伴或机型名字</param>
    /// <param name="damage">造成伤害</param>
    /// <param name="damageSource">损伤来源</param>
    /// <param name="notifyRemote">是否通知同步</param>
    public virtual void ApplyDamage(string attackerName, float damage, DamageSource damageSource, bool notifyRemote = true)
    {
        // Once HP is at or below zero, later hits are ignored. This way BeDestroy and its score
        // broadcasts run once per death, even when several hits land in one frame.
        if (unitProperty.HP <= 0)
        {
            //已经被处理过了，不再处理。因为在一帧内该方法会被调用多次。避免重复额外的加分和扣分
            return;
        }

        // The attacker is recorded before HP changes, so a killing hit is the name BeDestroy
        // reports.
        lastAttackerName = attackerName;

        unitProperty.HP -= damage;

        // Example: HP 10 and damage 15 leave -5, which calls BeDestroy. HP 40 and damage 15 leave
        // 25, which refreshes the bar.
        if (unitProperty.HP <= 0)
        {
            BeDestroy();
        }
        else
        {
            RefreshBlood();
        }
    }

    /// <summary>
    /// 刷新血量显示
    /// </summary>
    protected void RefreshBlood()
    {
        if (targetRect)
        {
            // The bar shows the remaining fraction, for example 25 / 100 = 0.25. Through
            // ApplyDamage it is only reached while HP is above zero.
            targetRect.SetBlood(unitProperty.HP / unitProperty.OriginalHP);
        }
    }

    /// <summary>
    /// 指定该单位的特殊属性(挂载副翼)
    /// </summary>
    /// <param name="grade"></param>
    public virtual void SetGrade(int grade)
    {
        this.grade = grade;
    }

    /// <summary>
    /// 获取该单位的特殊属性(挂载副翼)
    /// </summary>
    /// <returns></returns>
    public int GetGrade()
    {
        return grade;
    }

    /// <summary>
    /// 获取飞机型号别称
    /// </summary>
    /// <returns></returns>
    protected virtual string GetAlias()
    {
        return string.Empty;
    }

    /// <summary>
    /// 飞机是否加速
    /// </summary>
    public virtual bool IsSpeedUp()
    {
        return false;
    }

    /// <summary>
    /// 销毁单位
    /// </summary>
    public virtual void BeDestroy()
    {
        // ApplyResult and then ApplyResultFinished both carry the last attacker's name and this
        // object's name, and cleanup follows only after both.
        Messenger<string, string>.Broadcast("ApplyResult", LastAttackerName, gameObject.name);

        Messenger<string, string>.Broadcast("ApplyResultFinished", LastAttackerName, gameObject.name);

        DestroyGameInfoData();
    }

    #region 单位销毁的各种方式

    /// <summary>
    /// 读条结束退出，因为发送后没有接收方，所以先认为自己销毁
    /// </summary>
    protected void BeDestroyByDisconnection()
    {
        // Runs only the cleanup, without the ApplyResult broadcasts that BeDestroy sends.
        DestroyGameInfoData();
    }

    /// <summary>
    /// 销毁游戏数据
    /// </summary>
    private void DestroyGameInfoData()
    {
        //从GameInfo里移除自己的引用
        if (MonoBehaviourSingleton<GameInfo>.inst.enemyUnitMangerList.Contains(unitManager))
        {
            // The else-if removes the manager from at most one of the two lists. If neither list
            // holds it, the removal is skipped and the broadcasts still go out.
            MonoBehaviourSingleton<GameInfo>.inst.enemyUnitMangerList.Remove(unitManager);
        }
        else if (MonoBehaviourSingleton<GameInfo>.inst.friendUnitMangerList.Contains(unitManager))
        {
            MonoBehaviourSingleton<GameInfo>.inst.friendUnitMangerList.Remove(unitManager);
        }

        Messenger<string>.Broadcast("PlaneDestroy", gameObject.name);

        if (unitType == UnitType.PlayerPlane)
        {
            Messenger.Broadcast("PlayerDestroy");
        }
        else
        {
            Messenger<GameObject>.Broadcast("AIDestroyForRadar", gameObject);
            Messenger<UnitManager>.Broadcast("AIDestroyByMission", unitManager);
            Messenger.Broadcast("AIDestroy");
            // Returns the target frame taken in InitUnitAction. It is reached only for units other
            // than the player plane, which are the only ones that have a frame.
            MonoSingleton<PoolManager>.inst.Pools["TargetRectPool"].Unspawn(targetRect.gameObject);
        }
    }

    #endregion 单位销毁的各种方式

    #region 火控用到的开炮与发射导弹方法

    /// <summary>
    /// 控制火炮开火
    /// </summary>
    protected void CannonFire_Base(CannonProperty cannonProperty, Transform firer, Transform firerPos, bool isLocal)
    {

        // The shell spawns at the muzzle. Its rotation is jittered by Random.insideUnitSphere used
        // as Euler angles, each component between -1 and 1, so the spread is at most about one
        // degree per axis.
        GameObject cannonGo = MonoSingleton<PoolManager>.inst.Pools["CannonPool"].Spawn(firerPos.position, firerPos.rotation * Quaternion.Euler(UnityEngine.Random.insideUnitSphere));
        BulletMove cannonMove = cannonGo.GetComponent<BulletMove>();
        BulletDisplay cannonDisplay = cannonGo.GetComponent<BulletDisplay>();

        // The shell's look is chosen by the cannon's name.
        cannonDisplay.BindCannon(cannonProperty.name);

        //非本地驱动的飞机，不会向服务器请求伤害，所以权限给对面。
        cannonMove.InitBullet(firer, cannonProperty, isLocal);

        // InitBullet must come before MoveForward so the shell already has its firer, weapon data
        // and authority flag when it starts moving.
        cannonMove.MoveForward();
    }

    /// <summary>
    /// 控制导弹开火
    /// </summary>
    protected void MissileFire_Base(MissileProperty missileProperty, Transform firer, Transform target, Transform firerPos, Camps camp, int viewID, string gameObjectName, bool isLocal, bool isAI, bool damageLocal = true, bool enableCollider = true)
    {

        // Missiles fired by AI units in PvP mode come from a separate pool, and all other missiles
        // come from the common one.
        bool isPvpMissiles = isAI && MonoSingleton<BeforeGameInfo>.inst.PvpMode;

        GameObject missileGo = null;
        if (isPvpMissiles)
        {
            // Only the position comes from firerPos; the initial rotation is the firer's.
            missileGo = MonoSingleton<PoolManager>.inst.Pools["MissilePoolPvpAI"].Spawn(firerPos.position, firer.rotation);
        }
        else
        {
            missileGo = MonoSingleton<PoolManager>.inst.Pools["MissilePool"].Spawn(firerPos.position, firer.rotation);
        }

        MissileManager missileMana = missileGo.GetComponent<MissileManager>();

        // The start speed passed here is 0.
        missileMana.CreateMissileBase(target, firer, missileProperty, camp, viewID, gameObjectName, isLocal, isAI, 0, damageLocal, enableCollider);

    }

    /// <summary>
    /// 用远程信息发射导弹
    /// </summary>
    protected void MissileFire_Base_Remote(MissileProperty missileProperty, Transform firer, Transform target, Quaternion relQua, Vector3 pos, float angle, Camps camp, int viewID, string gameObjectName,bool isAI, float startSpeed = 0f, bool damageLocal = true)
    {
        // When there is a target, the received rotation is relative to the target's rotation.
        // Without a target it is used as is.
        Quaternion qua = Quaternion.identity;
        if (target == null)
        {
            qua = relQua;
        }
        else
        {
            qua = relQua * target.rotation;
        }

        GameObject missileGo = null;

        if (isAI && MonoSingleton<BeforeGameInfo>.inst.PvpMode)
        {
            missileGo = MonoSingleton<PoolManager>.inst.Pools["MissilePoolPvpAI"].Spawn(pos, qua);
        }
        else
        {
            missileGo = MonoSingleton<PoolManager>.inst.Pools["MissilePool"].Spawn(pos, qua);
        }

        if (target != null)
        {
            // 发射时修正rotation
            Vector3 toDir = target.position - missileGo.transform.position;

            // Measures how far the missile points away from the target, minus the allowed offset
            // angle. For example, 30° off with angle 10 turns the missile 20°, which leaves it 10°
            // off.
            float relativeAngle = Vector3.Angle(missileGo.transform.forward, toDir);

            relativeAngle -= angle;

            if (relativeAngle > 0)
            {
                missileGo.transform.rotation = Quaternion.RotateTowards(missileGo.transform.rotation, Quaternion.LookRotation(toDir, missileGo.transform.up), relativeAngle);
            }
        }

        MissileManager missileMana = missileGo.GetComponent<MissileManager>();

        // Remote missiles are always created with isLocal false, using the supplied start speed.
        missileMana.CreateMissileBase(target, firer, missileProperty, camp, viewID, gameObjectName, false, isAI, startSpeed, damageLocal);

    }
    /// <summary>
    /// 以传入参数发射导弹
    /// </summary>
    /// <param name="missileProperty"></param>
    /// <param name="firer"></param>
    /// <param name="target"></param>
    /// <param name="initPos"></param>
    /// <param name="initRot"></param>
    /// <param name="camp"></param>
    /// <param name="viewID"></param>
    /// <param name="gameObjectName"></param>
    protected void MissileFire_Base_WithPosAndRot(MissileProperty missileProperty, Transform firer, Transform target, Vector3 initPos, Quaternion initRot, Camps camp, int viewID, string gameObjectName, bool isLocal, bool isAI)
    {
        // Like MissileFire_Base, but the given position and rotation are used directly, with no
        // aiming correction.
        GameObject missileGo = null;
        if (isAI && MonoSingleton<BeforeGameInfo>.inst.PvpMode)
        {
            missileGo = MonoSingleton<PoolManager>.inst.Pools["MissilePoolPvpAI"].Spawn(initPos, initRot);
        }
        else
        {
            missileGo = MonoSingleton<PoolManager>.inst.Pools["MissilePool"].Spawn(initPos, initRot);
        }

        MissileManager missileMana = missileGo.GetComponent<MissileManager>();

        missileMana.CreateMissileBase(target, firer, missileProperty, camp, viewID, gameObjectName, isLocal, isAI, 0);
    }

    /// <summary>
    /// 开启尾焰
    /// </summary>
    protected void FlameTracerFire_Base()
    {
        // The tracer spawns 3 units behind the unit along its local z axis, using the unit's
        // rotation.
        GameObject flameTracerGo = MonoSingleton<PoolManager>.inst.Pools["FlameTracerPool"].Spawn(myTransform.TransformPoint(0, 0, -3), myTransform.rotation);

        FlameTracer flameTracer = flameTracerGo.GetComponent<FlameTracer>();

        // Hands this unit to the tracer as its owner.
        flameTracer.BeginMove(this);
    }
    #endregion 火控用到的开炮与发射导弹方法
}
