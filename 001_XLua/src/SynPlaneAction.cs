/*
 * Mirrors a plane owned by another player, driven only by incoming RPCs. Remote calls start or
 * stop a cannon burst that Update plays out shot by shot, and they queue missile launches until a
 * ping-based time that Update checks every frame. Local ApplyDamage never changes HP. It only
 * sends a request to the peer keyed by realityPhotonID, and HP changes when ApplyDamage_Remote
 * arrives. BeDestroy_Remote fires every pending missile before destroying the object. The
 * disconnect listener added in MyAwake is removed in OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class SynPlaneAction : UnitActionBase {
    /// <summary>
    /// Used as the peer key when sending ApplyDamage_Request and HitByCannonEffect_Remote.
    /// </summary>
    public string realityPhotonID;		// RoomInfo.ID	

    RpcMissilePack missilePack;

    public PlaneProperty planeProperty;

    PlaneSmokeControl planeSmokeControl;

    /// <summary>
    /// Missile launches waiting for their needFireTime. MissileFire_Remote fills it and
    /// DoDelayMissileFire drains it, both under a lock on the list.
    /// </summary>
    List<MissileFireState> missileFireQueue;

    public SynPlaneAction()
    {
        missileFireQueue = new List<MissileFireState>();
    }

    #region public method
    /// <summary>
    /// Does nothing, so this replica is torn down only through BeDestroy_Remote or
    /// RemotePlayerDisconnect.
    /// </summary>
    public override void BeDestroy()
    {
    }

    
    void Update()
    {
        // Fires only the queued missiles whose time has passed.
        DoDelayMissileFire(false);

        // During a burst, a shot goes out whenever the cannon is reloaded, and ReloadCannon is
        // scheduled sparkInterval later. For example, leftTime 1 s and sparkInterval 0.1 s give
        // roughly ten shots.
        if (cannonPressLeftTime > 0)
        {
            cannonPressLeftTime -= Time.deltaTime;

            if (cannonProperty.isReloaded)
            {
                cannonProperty.isReloaded = false;
                Invoke("ReloadCannon", cannonProperty.sparkInterval);
                CannonFire_Base(cannonProperty, myTransform, myTransform, false);
            }
        }
    }

    [RPC]
    public void BeDestroy_Remote(string lastAttacker)
    {
        LastAttackerName = lastAttacker;

        // Passing true launches every queued missile now, so none are dropped with the object.
        DoDelayMissileFire(true);

        base.BeDestroy();

        ExplosionManager.inst.BigExplosion(myTransform.position);
        Destroy(gameObject);
    }

    void OnDestroy()
    {
        Messenger<string>.RemoveListener("RemotePlayerDisconnect", RemotePlayerDisconnect);
    }

    /// <summary>
    /// Firing on this replica comes only from the *_Remote RPCs.
    /// </summary>
    public override void CannonFire(){ }

    public override void MissileFire() { }

    #endregion

    #region private method
    protected override void MyAwake()
    {
        Messenger<string>.AddListener("RemotePlayerDisconnect", RemotePlayerDisconnect);

        cannonPressLeftTime = 0;

        missileFireQueue.Clear();
    }

    protected override string GetAlias()
    {
        return unitAlias;
    }

    public override void InitUnitAction(Camps camp, UnitType unitType, SpecificType specificType)
    {
        base.InitUnitAction(camp, unitType, specificType);

        // The same instance is stored in unitProperty, so base-class code and planeProperty share
        // one HP and speed.
        planeProperty = new PlaneProperty();
        unitProperty = planeProperty;

        AssemblyTrail("TL");
        AssemblyTrail("TR");
    }

    public override float GetSpeed()
    {
        return planeProperty.nowSpeed;
    }

    void AssemblyTrail(string trailName)
    {
        GameObject trail = Instantiate(ResourcePool.inst.LoadResource("Prefabs/OhterPrefabs/Trail")) as GameObject;
        // Expects children named Fighter/TL and Fighter/TR. If one is missing, trailParent is null
        // and the trail is left at the root.
        Transform trailParent = myTransform.Find("Fighter/" + trailName);

        TrailControl trailControl = trail.GetComponent<TrailControl>();
        {
            if (trailControl != null)
            {
                // The TrailControl component is removed from the copy before it is attached.
                Destroy(trailControl);
            }
        }   

        // Local position and rotation are zeroed after parenting, so the trail sits exactly on the
        // anchor.
        trail.transform.parent = trailParent;
        trail.transform.localPosition = Vector3.zero;
        trail.transform.localRotation = Quaternion.identity;
    }

    [RPC]
    public void MissileFire_Remote(string param, int otherSidePing, Quaternion relQua, Vector3 relPos, float angle, double photonTime, float startSpeed, bool damageLocal)
    {
        missilePack = new RpcMissilePack(param);
        // The target is found by name. If no object has that name, the missile is fired at once
        // with a null target, and no delay applies.
        GameObject target = GameObject.Find(missilePack.targetStr);
        Transform targetTrans = target != null ? target.transform : null;

        int myPing = MyPingManager.getNowRegionPing();
        // Delay = PlayLagMul × (both pings) + a gap from the sender's ping. For example, with
        // PlayLagMul 0.0005 and pings 80 and 120, the first term is 0.1 s.
        float pingDelay = DataMgrSingleton<PhotonParamMgr>.Inst.PlayLagMul * (otherSidePing + myPing) + MiscExtensions.getSerializeviewGapByPing(DataMgrSingleton<PhotonParamMgr>.Inst, otherSidePing);

        Vector3 misPos = Vector3.zero;
        if (targetTrans == null)
        {
            misPos = myTransform.position;
            MissileFire_Base_Remote(missilePack.missileProperty, myTransform, targetTrans, relQua, misPos, angle,
                                missilePack.camp, missilePack.viewID, missilePack.gameObjectName, false, startSpeed, damageLocal);
            return;
        }

        // The missile is queued until the send time plus the delay; otherwise it fires now. misPos
        // is the plane position when the RPC arrives, not when the missile fires.
        if (PhotonNetwork.time < photonTime + pingDelay)
        {		
            misPos = myTransform.position;
            MissileFireState delayedFire = new MissileFireState();
            delayedFire.needFireTime = photonTime + pingDelay;
            delayedFire.property = missilePack.missileProperty;
            delayedFire.synPlaneTransform = myTransform;
            delayedFire.targetTransforem = targetTrans;
            delayedFire.relQua = relQua;
            delayedFire.misPos = misPos;
            delayedFire.angle = angle;
            delayedFire.camp = missilePack.camp;
            delayedFire.viewID = missilePack.viewID;
            delayedFire.gameObjectName = missilePack.gameObjectName;
            delayedFire.otherSidePing = otherSidePing;
            delayedFire.startSpeed = startSpeed;
            delayedFire.damageLocal = damageLocal;

            lock (missileFireQueue)
            {
                missileFireQueue.Add(delayedFire);
            }
        }
        else
        {		
            misPos = myTransform.position;
            MissileFire_Base_Remote(missilePack.missileProperty, myTransform, targetTrans, relQua, misPos, angle,
                                missilePack.camp, missilePack.viewID, missilePack.gameObjectName, false, startSpeed, damageLocal);
        }
    }


    /// <summary>
    /// Holds every argument MissileFire_Base_Remote needs, so a queued launch can be replayed later
    /// unchanged.
    /// </summary>
    protected struct MissileFireState
    {
        public double needFireTime;
        public MissileProperty property;
        public Transform synPlaneTransform;
        public Transform targetTransforem;
        public Quaternion relQua;
		public Vector3 misPos;
		public float angle;
        public Camps camp;
        public int viewID;
		public string gameObjectName;
        public int otherSidePing;

        public float startSpeed;
        public bool damageLocal;
    }

    public void DoDelayMissileFire(bool fireAll = false)
    {
        lock (missileFireQueue)
        {
            // After RemoveAt, i-- keeps the index on the element that shifted into the slot.
            // Missiles still fire in arrival order.
            for (int i = 0; i < missileFireQueue.Count; i++)
            {
                MissileFireState delayedFire = missileFireQueue[i];

                // fireAll ignores the scheduled time.
                if (delayedFire.needFireTime <= PhotonNetwork.time || fireAll)
                {
                    MissileFire_Base_Remote(delayedFire.property, delayedFire.synPlaneTransform, delayedFire.targetTransforem, delayedFire.relQua, delayedFire.misPos, delayedFire.angle,
                        delayedFire.camp, delayedFire.viewID, delayedFire.gameObjectName, false, delayedFire.startSpeed, delayedFire.damageLocal);

                    missileFireQueue.RemoveAt(i);
                    i--;
                }
            }
        }
    }

    public override void ApplyDamage(string attackerName, float damage, DamageSource damageSource, bool notifyRemote = true)
    {
        // HP is not touched here. With notifyRemote false the call has no effect at all.
        if (notifyRemote)
        {
            RpcDamagePack pack = new RpcDamagePack();
            pack.damageName = attackerName;
            pack.damage = damage;
            pack.ds = (int)damageSource;

            SendMessageToPeers(realityPhotonID.ToString(), "ApplyDamage_Request", pack.ToString());
        }
    }

    [RPC]
    public void ApplyDamage_Remote(string param)
    {
        RpcDamagePack pack = new RpcDamagePack(param);

        // base.ApplyDamage changes HP, so the smoke check below sees the reduced value.
        base.ApplyDamage(pack.damageName, pack.damage, pack.GetDamageSource());

        if(DataMgrSingleton<EtcParam>.Inst.synPlayerSmoke)
        if (planeProperty.HP < SmokeThresholdHP && planeSmokeControl == null)
        {
            planeSmokeControl = ExplosionManager.inst.PlaneSmoke(myTransform);
        }
    }

    [RPC]
    public void CannonFire_Remote(string param, float leftTime, string planeName)
    {
        // Each call replaces the cannon settings and marks it reloaded, so the next Update fires
        // at once.
        cannonProperty = new CannonProperty(param);
        cannonProperty.isReloaded = true;

        cannonPressLeftTime = leftTime;
    }

    [RPC]
    public void Cancel_CannonFire_Remote()
    {
        // This ends the burst. A pending ReloadCannon still runs and sets isReloaded, which leaves
        // the cannon ready for the next burst.
        cannonPressLeftTime = 0;
    }

    void ReloadCannon()
    {
        cannonProperty.isReloaded = true;
    }

    float cannonPressLeftTime = 0;

    [RPC]
    public void FlameTracerFire_Remote(string param)
    {
        // param is ignored.
        FlameTracerFire_Base();
    }
    #endregion

    #region Other
    [RPC]
    public void RecorverHP_Remote(string param)
    {
        // float.Parse uses the current culture and throws on text it cannot parse.
        planeProperty.HP = float.Parse(param);
		RefreshBlood();
    }
    #endregion

	public void HitByCannonEffect()	// HitCannon
	{
		SendMessageToPeers (realityPhotonID.ToString (), "HitByCannonEffect_Remote", string.Empty);
	}

    void RemotePlayerDisconnect(string id)
    {
        // Only the plane whose id matches the disconnected player is removed.
        if (id == this.id)
        {
            base.BeDestroyByDisconnection();
            Destroy(gameObject);
        }
    }
}
