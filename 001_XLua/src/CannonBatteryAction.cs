/*
 * A stationary unit. SetGrade fills its hit points, cannon and air-missile properties from the
 * Normal AI attribute row at that grade and from common plane attributes. Then each frame Update
 * picks the nearest active unit of the other side within Range, turns toward it at up to 90
 * degrees per second, and calls Attack once AttackInterval has passed. SetGrade writes into the
 * property objects InitUnitAction creates, so InitUnitAction comes first. Subclasses can change
 * Range, AttackInterval and Attack.
 */
using UnityEngine;

/// <summary>
/// A ground cannon battery: it turns toward the nearest opposing unit in range and fires a shell every
/// cannonFireRateTime. Its armour and guns come from the AI attribute table (Normal) at its grade.
/// </summary>
public class CannonBatteryAction : UnitActionBase
{
    /// <summary>
    /// MinValue lets the first attack happen as soon as a target appears.
    /// </summary>
    private float lastAttackTime = float.MinValue;

    public override void InitUnitAction(Camps camp, UnitType unitType, SpecificType specificType)
    {
        base.InitUnitAction(camp, unitType, specificType);
        unitProperty = new UnitProperty();
        cannonProperty = new CannonProperty();
        missilePropertyToAir = new MissileProperty();
        // MissileManager counts this lifetime down each frame and explodes the missile at zero.
        missilePropertyToAir.liveTime = 8;
    }

    public override void SetGrade(int grade)
    {
        base.SetGrade(grade);
        // This is the highest Normal row whose level is not above grade, or the first Normal row
        // when none is (see FindLevelRow).
        AIPlaneAttr attr = DataMgrSingleton<AIPlaneAttrMgr>.Inst.GetAIPlaneAttr(NpcPlaneAttrType.Normal, grade);
        unitProperty.OriginalHP = attr.GetAttrValueOrDefault(ParameterType.armor);
        // The battery starts at full health.
        unitProperty.HP = unitProperty.OriginalHP;
        cannonProperty.distance = DataMgrSingleton<PlaneCommonAttr>.Inst.CannonRange;
        cannonProperty.speed = attr.GetAttrValueOrDefault(ParameterType.cannonSpeed);
        cannonProperty.colliderSize = attr.GetAttrValueOrDefault(ParameterType.cannonPrecision);
        cannonProperty.damage = attr.GetAttrValueOrDefault(ParameterType.cannonDamage);
        missilePropertyToAir.speed = attr.GetAttrValueOrDefault(ParameterType.missileSpeed);
        missilePropertyToAir.damage = attr.GetAttrValueOrDefault(ParameterType.missileDamage);
        missilePropertyToAir.lockDistance = attr.GetAttrValueOrDefault(ParameterType.missileLockRange);
        missilePropertyToAir.limitRotateAngle1 = attr.GetAttrValueOrDefault(ParameterType.missileTraceAngle);
        missilePropertyToAir.maxRotateAngle = attr.GetAttrValueOrDefault(ParameterType.agility);
        missilePropertyToAir.colliderSize = DataMgrSingleton<PlaneCommonAttr>.Inst.GetMissileColliderSize(MonoSingleton<BeforeGameInfo>.inst.GameMode);
        // Stored as a reciprocal: a ReloadMissileTime of 2 gives 0.5.
        missilePropertyToAir.reloadTime = 1 / DataMgrSingleton<PlaneCommonAttr>.Inst.ReloadMissileTime;
    }

    /// <summary>Range it attacks in.</summary>
    protected virtual float Range
    {
        get { return cannonProperty.distance; }
    }

    /// <summary>Seconds between two attacks.</summary>
    protected virtual float AttackInterval
    {
        get { return cannonProperty.cannonFireRateTime; }
    }

    void Update()
    {
        // Does nothing before InitUnitAction has created unitProperty, or once HP reaches zero.
        if (unitProperty == null || unitProperty.HP <= 0)
        {
            return;
        }
        // The target is chosen again every frame, so the battery switches as soon as another unit
        // is nearer.
        target = FindTarget();
        if (target == null)
        {
            return;
        }
        // LookRotation uses the full offset including height, so the battery also pitches toward
        // air targets.
        myTransform.rotation = Quaternion.RotateTowards(myTransform.rotation, Quaternion.LookRotation(target.position - myTransform.position), 90 * Time.deltaTime);
        // With an interval of 2 seconds, an attack at time 10 allows the next one from time 12.
        if (Time.time >= lastAttackTime + AttackInterval)
        {
            lastAttackTime = Time.time;
            Attack();
        }
    }

    protected virtual void Attack()
    {
        CannonFire();
    }

    /// <summary>The nearest unit of the other side within range.</summary>
    Transform FindTarget()
    {
        GameInfo gameInfo = MonoBehaviourSingleton<GameInfo>.inst;
        Transform nearest = null;
        // Starting from Range squared (500 gives 250000) means only units strictly inside range
        // can win.
        float nearestSqr = Range * Range;
        // A battery whose player type is Enemy searches the friend list. Any other player type
        // searches the enemy list.
        foreach (UnitManager unit in playerType == PlayerType.Enemy ? gameInfo.friendUnitMangerList : gameInfo.enemyUnitMangerList)
        {
            // Skips destroyed and inactive units.
            if (unit == null || !unit.gameObject.activeInHierarchy)
            {
                continue;
            }
            float sqr = (unit.transform.position - myTransform.position).sqrMagnitude;
            if (sqr < nearestSqr)
            {
                nearestSqr = sqr;
                nearest = unit.transform;
            }
        }
        return nearest;
    }

    public override float GetSpeed()
    {
        // The battery never moves.
        return 0;
    }

    public override void CannonFire()
    {
        CannonFire_Base(cannonProperty, myTransform, myTransform, true);
    }

    public override void MissileFire()
    {
        // Fires at whatever target the latest Update chose.
        MissileFire_Base(missilePropertyToAir, myTransform, target, myTransform, camp, -1, "AIMissile", true, true);
    }

    public override void BeDestroy()
    {
        // Runs the base destruction first, then shows a ground explosion at the battery's position
        // and destroys its GameObject.
        base.BeDestroy();
        ExplosionManager.inst.GroundUnitExplosion(myTransform.position);
        Destroy(gameObject);
    }
}
