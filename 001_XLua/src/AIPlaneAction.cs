/*
 * Runs an AI-controlled plane's damage, cannon, missile and destruction logic, and mirrors each
 * action to other peers through reliable named RPC messages. Each public action acts locally where
 * needed and sends a message whose handler replays it on the receiving peer with broadcasting
 * turned off, so the action is not sent back again. Cannon bursts run on shared state:
 * CannonFire_Remote stores cannonPressLeftTime and cannonFireInterval, and Update fires one shot
 * whenever cannonProperty.isReloaded is true. Update also fades the engine sound with the squared
 * distance to the listener. InitUnitAction must run first, because it creates unitProperty,
 * myTransform and the weapon properties that the other methods read.
 */
using UnityEngine;

/// <summary>
/// AI飞机
/// </summary>
public class AIPlaneAction : UnitActionBase
{
    /// <summary>
    /// 音量的距离下限
    /// </summary>
    private const float volumeDistanceLimit = 640000f;

    /// <summary>
    /// 飞机冒烟控件
    /// </summary>
    private PlaneSmokeControl planeSmokeControl;

    /// <summary>
    /// 炮弹按住剩余时间
    /// </summary>
    private float cannonPressLeftTime;

    /// <summary>
    /// 炮弹间隔
    /// </summary>
    private float cannonFireInterval;

    /// <summary>
    /// 源音量
    /// </summary>
    private float orgVolume;

    /// <summary>
    /// 别名
    /// </summary>
    /// <returns></returns>
    protected override string GetAlias()
    {
        // A null or empty unitAlias falls back to the base alias.
        if (string.IsNullOrEmpty(this.unitAlias))
        {
            return base.GetAlias();
        }
        return unitAlias;
    }

    /// <summary>
    /// 初始化飞机动作
    /// </summary>
    /// <param name="camp"></param>
    /// <param name="unitType"></param>
    public override void InitUnitAction(Camps camp, UnitType unitType, SpecificType specificType)
    {
        //初始活的属性对象
        base.InitUnitAction(camp, unitType, specificType);

        //HP
        this.unitProperty = new UnitProperty();
        // The transform is cached before AssemblyTrail runs, because AssemblyTrail looks up its
        // parent through myTransform.
        this.myTransform = this.transform;

        //飞机导弹
        this.missilePropertyToAir = new MissileProperty();
        this.missilePropertyToAir.speed = 700;

        //默认威Leopard2坦克炮
        this.cannonProperty = new CannonProperty();
        this.cannonProperty.cannonContinueTime = 3f;

        //拖尾组装
        AssemblyTrail("TL");
        // Two trails are built, one under the child "Fighter/TL" and one under "Fighter/TR".
        AssemblyTrail("TR");
    }

    /// <summary>
    /// 飞机拖尾组装
    /// </summary>
    private void AssemblyTrail(string trailName)
    {
        GameObject trailObj = (GameObject)(GameObject.Instantiate(MonoSingleton<ResourcePool>.inst.LoadResource("Prefabs/OhterPrefabs/Trail")));
        Transform trailParent = myTransform.Find("Fighter/" + trailName);
        TrailControl trailControl = trailObj.GetComponent<TrailControl>();
        if (trailControl != null)
        {
            // Any TrailControl is stripped from the copy, so only the parenting below places the
            // trail; Unity removes the component at the end of the frame.
            GameObject.Destroy(trailControl);
        }

        // If the child path does not exist, trailParent is null, and the trail stays at the scene
        // root at the world origin.
        trailObj.transform.parent = trailParent;
        trailObj.transform.localPosition = Vector3.zero;
        trailObj.transform.localRotation = Quaternion.identity;
    }

    /// <summary>
    /// 应用伤害
    /// </summary>
    /// <param name="attackerName"></param>
    /// <param name="damage"></param>
    /// <param name="damageSource"></param>
    /// <param name="notifyRemote"></param>
    public override void ApplyDamage(string attackerName, float damage, DamageSource damageSource, bool notifyRemote = true)
    {
        // Once HP is zero or below, further hits are ignored entirely, so a dead plane sends no
        // more damage RPCs and spawns no smoke.
        if (this.unitProperty.HP <= 0f)
        {
            return;
        }

        base.ApplyDamage(attackerName, damage, damageSource, true);

        RpcDamagePack rdp = new RpcDamagePack();
        rdp.damageName = attackerName;
        rdp.damage = damage;
        rdp.ds = (int)damageSource;

        //调用伤害
        if (notifyRemote)
        {
            // Only damage that starts on this peer is broadcast; ApplyDamage_Remote passes false,
            // so replayed damage is not sent around again.
            this.SendMessageToAllPeersReliably("ApplyDamage_Remote", rdp.ToString());
        }

        if (this.unitProperty.HP < SmokeThresholdHP)
        {
            // The cached reference keeps later hits below SmokeThresholdHP from creating a second
            // smoke emitter.
            if (this.planeSmokeControl == null)
            {
                this.planeSmokeControl = ExplosionManager.inst.PlaneSmoke(this.myTransform);
            }
        }
    }

    /// <summary>
    /// 伤害
    /// </summary>
    /// <param name="param"></param>
    [RPC]
    public void ApplyDamage_Remote(string param)
    {
        // This parses the string that RpcDamagePack.ToString produced on the sending side.
        RpcDamagePack rdp = new RpcDamagePack(param);

        ApplyDamage(rdp.damageName, rdp.damage, rdp.GetDamageSource(), false);
    }

    /// <summary>
    /// 坦克炮开火
    /// </summary>
    public override void CannonFire()
    {
        //默认坦克炮开火，并且为自己测
        CannonFire_Base(cannonProperty, myTransform, myTransform, true);
    }

    /// <summary>
    /// Sends the current cannon settings with the burst duration and shot interval;
    /// CannonFire_Remote stores them, and Update fires while the duration remains.
    /// </summary>
    public void CannonFireContinues(float leftTime, float interval)
    {
        this.SendMessageToAllPeersReliably("CannonFire_Remote", cannonProperty.ToString(), leftTime, interval);
    }

    /// <summary>
    /// 关闭坦克炮开火
    /// </summary>
    public void CannonFireStop()
    {
        // The handler zeroes cannonPressLeftTime, and the burst in Update then ends.
        this.SendMessageToAllPeersReliably("Cancel_CannonFire_Remote");
    }

    /// <summary>
    /// 重装炮弹
    /// </summary>
    void ReloadCannon()
    {
        // Update calls this by name through Invoke, so renaming it breaks the reload and the
        // cannon fires only once per burst.
        cannonProperty.isReloaded = true;
    }

    /// <summary>
    /// 导弹开火
    /// </summary>
    public override void MissileFire()
    {
        // -1 stands for no allocated view ID when Photon is not connected.
        int viewID = -1;
        if (PhotonNetwork.connected)
        {
            viewID = PhotonNetwork.AllocateViewID(); //普通用的
        }

        string gameObjectName = "AIMissile"; //房间用的，这个东西太困绕了
        int otherSidePing = 100; //对端的在这儿要设置
        // In PvP mode the default of 100 is replaced by the measured ping to the region of the
        // matched server.
        if (MonoSingleton<BeforeGameInfo>.inst.PvpMode)
        {
            CloudServerRegion cloudRegion = ServerSettings.FindRegionOfServerAddress(MonoSingleton<PhotonMatchingManager>.inst.ServerAddress);
            otherSidePing = MyPingManager.getPing(cloudRegion);
        }

        //为远端生成其参数
        RpcMissilePack myPack = new RpcMissilePack();
        myPack.missileProperty = missilePropertyToAir;
        myPack.targetStr = this.target != null ? this.target.name : string.Empty;
        myPack.firerStr = this.myTransform.name;
        myPack.camp = camp;
        myPack.viewID = viewID;
        myPack.gameObjectName = gameObjectName;


        bool isFireClientSelf = true;


        //本地开火
        MissileFire_Base(missilePropertyToAir, myTransform, target, myTransform, camp, viewID, gameObjectName, isFireClientSelf, true, false, true);

        //下面该圆角度的圆角度，该拨位置的位置

        Quaternion relativeQua = Quaternion.identity;
        Vector3 relativePos = Vector3.zero;
        float enemyFlyAngle = 0f;
        if (target != null) 
        {
            // With a target, the values sent are the rotation from the target's heading to this
            // plane's heading, the offset from this plane to the target, and the angle between
            // this plane's nose and that offset. For example, a target straight ahead gives 0 and
            // one directly behind gives 180.
            relativeQua = Quaternion.FromToRotation(target.forward, myTransform.forward);
            relativePos = target.position - myTransform.position;
            enemyFlyAngle = Vector3.Angle(myTransform.forward, relativePos);
        }
        else
        {
            // Without a target, the absolute rotation and position go out instead of relative
            // values, with angle 0.
            relativeQua = myTransform.rotation;
            relativePos = myTransform.position;
            enemyFlyAngle = 0f;
        }

        //发给所有人，让所有人拿此生成
        this.SendMessageToAllPeersReliably("MissileFire_Remote", myPack.ToString(), otherSidePing, relativeQua
                    , relativePos, enemyFlyAngle, PhotonNetwork.time, false);
    }

    /// <summary>
    /// 获取速度
    /// </summary>
    /// <returns></returns>
    public override float GetSpeed()
    {
        return unitProperty.nowSpeed;
    }

    /// <summary>
    /// 导弹开火
    /// </summary>
    /// <param name="param"></param>
    [RPC]
    public void MissileFire_Remote(string param, int otherSidePing, Quaternion relQua, Vector3 relPos, float angle, double photonTime, bool damageLocal)
    {
        RpcMissilePack rmp = new RpcMissilePack(param);
        // The sender's missile settings replace the local missilePropertyToAir.
        missilePropertyToAir = rmp.missileProperty;

        // The target is resolved by object name; if no object has that name, the missile is fired
        // with a null target.
        GameObject targetObj = GameObject.Find(rmp.targetStr);
        Transform realTarget = targetObj != null ? targetObj.transform : null;

        //先取自身端内的ping
        int myPing = MyPingManager.getNowRegionPing();
        //瞄准系数相关
        float pingMul = DataMgrSingleton<PhotonParamMgr>.Inst.PlayLagMul * (otherSidePing + myPing);
        //serializeView相关
        float serializeView = MiscExtensions.getSerializeviewGapByPing(DataMgrSingleton<PhotonParamMgr>.Inst, otherSidePing);
        pingMul += serializeView;

        Vector3 firerPos = Vector3.zero;
        if (realTarget == null)
        {
            firerPos = this.myTransform.position;
        }
        else
        {
            firerPos = this.myTransform.position;
        }

        //远端还是要开炮来此，不过此为伪装炮弹
        MissileFire_Base_Remote(missilePropertyToAir, myTransform, realTarget, relQua, firerPos, angle, rmp.camp
                                , rmp.viewID, rmp.gameObjectName, false, 0, damageLocal);
    }

    /// <summary>
    /// 坦克炮开火
    /// </summary>
    [RPC]
    void CannonFire_Remote(string param, float lefttime, float interval)
    {
        // The whole cannonProperty is replaced by the sender's copy, so isReloaded also comes from
        // the sender's state.
        cannonProperty = new CannonProperty(param);
        cannonPressLeftTime = lefttime;
        cannonFireInterval = interval;
    }

    /// <summary>
    /// 关闭坦克炮开火
    /// </summary>
    [RPC]
    public void Cancel_CannonFire_Remote()
    {
        // The burst stops on the next Update, but a ReloadCannon call that is already pending
        // still sets isReloaded.
        cannonPressLeftTime = 0;
    }

    /// <summary>
    /// 摧毁
    /// </summary>
    public override void BeDestroy()
    {
        // In PvP mode only the master client tears the plane down and broadcasts; other clients do
        // nothing here and wait for BeDestroy_Remote. Outside PvP the teardown runs locally.
        if (MonoSingleton<BeforeGameInfo>.inst.PvpMode)
        {
            if (PhotonNetwork.isMasterClient)
            {
                // The last attacker's name is sent before the local teardown, so every peer
                // records the same killer.
                this.SendMessageToAllPeersReliably("BeDestroy_Remote", LastAttackerName);
                
                base.BeDestroy();
                
                ExplosionManager.inst.BigExplosion(myTransform.position);
                // AIControl is disabled immediately because Destroy takes effect only at the end
                // of the frame.
                base.transform.GetComponent<AIControl>().enabled = false;
                UnityEngine.GameObject.Destroy(base.gameObject);
            }
        }
        else
        {
            base.BeDestroy();

            ExplosionManager.inst.BigExplosion(myTransform.position);
            base.transform.GetComponent<AIControl>().enabled = false;
            UnityEngine.GameObject.Destroy(base.gameObject);
        }
    }

    /// <summary>
    /// 摧毁
    /// </summary>
    /// <param name="lastAttacker"></param>
    [RPC]
    public void BeDestroy_Remote(string lastAttacker)
    {
        // LastAttackerName is set before base.BeDestroy, so the base class sees the attacker that
        // the master client recorded.
        LastAttackerName = lastAttacker;
        base.BeDestroy();

        ExplosionManager.inst.BigExplosion(myTransform.position);
        base.transform.GetComponent<AIControl>().enabled = false;
        UnityEngine.GameObject.Destroy(base.gameObject);
    }

    /// <summary>
    /// 尾焰开火
    /// </summary>
    public void FlameTraceFire()
    {
        FlameTracerFire_Base();
    }

    /// <summary>
    /// 逻辑更新
    /// </summary>
    void Update()
    {
        //声音模拟
        if (flyAudio != null && MonoSingleton<LocalSettingManager>.inst.SoundOn)
        {
            // The authored volume is captured on the first Update with sound on; zero means it has
            // not been captured yet.
            if (orgVolume == 0)
            {
                orgVolume = flyAudio.volume;
            }
            // An audio source authored at zero volume has nothing to scale, so the distance fade
            // and pitch update are skipped; the cannon below still runs.
            if(orgVolume != 0)
            {
                //最大800m起作用
                float sqrDistance = Vector3.SqrMagnitude(MonoSingleton<AudioListenerInGame>.inst.transform.position - flyAudio.transform.position);
                // 640000 is 800 squared, so volumeScale is 1 at the listener, 0.5 at about 566 m, and negative
                // beyond 800 m, where the clamp then mutes the engine.
                float volumeScale = (volumeDistanceLimit - sqrDistance) / volumeDistanceLimit;

                //音量
                flyAudio.volume = Mathf.Clamp(orgVolume * volumeScale, 0, orgVolume);
                //音调，注意额外的修正
                flyAudio.pitch = 0.5f + flyAudio.volume;

                // Starts the engine loop once sound is on and the source is not already playing.
                if (!flyAudio.isPlaying)
                {
                    flyAudio.Play();
                }
            }
        }

        //按下炮弹
        if (cannonPressLeftTime > 0)
        {
            // The counter may go slightly negative, which ends the burst on the next frame.
            cannonPressLeftTime -= Time.deltaTime;

            // Fires one shot per reload. Each shot clears the flag and schedules ReloadCannon
            // after cannonFireInterval; for example, a 0.2 interval over 3 seconds gives about 15
            // shots.
            if (cannonProperty.isReloaded)
            {
                cannonProperty.isReloaded = false;
                Invoke("ReloadCannon", cannonFireInterval);

                // Passes false as the final argument, while the direct CannonFire path passes
                // true.
                CannonFire_Base(cannonProperty, myTransform, myTransform, false);
            }
        }
    }
}
