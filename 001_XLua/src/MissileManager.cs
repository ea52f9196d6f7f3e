/*
 * CreateMissileBase arms a pooled object and adds it to a static list of flying missiles, which
 * Decoy searches to retarget. Each frame Update accelerates, steers, moves and tests a swept hit,
 * while OnTriggerEnter handles physical contacts. Every ending goes through End, which clears
 * property and target and returns the object to the pool chosen at launch. A null property marks
 * an idle missile, so Update and OnTriggerEnter do nothing until it is armed again.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A pooled missile in flight. It speeds up to its speed, turns toward its target at maxRotateAngle degrees per
/// second while the target stays within limitRotateAngle1 of its nose (else it flies on unguided), warns the
/// target, and lives liveTime seconds. It hits its target when it passes within colliderSize of it, or any unit of
/// another camp its collider meets; the shooter's copy (isLocal, damageLocal) applies the damage, doubled with
/// chance x2DamageProbability. Then it explodes and returns to its pool.
/// </summary>
public class MissileManager : MonoBehaviour
{
    /// <summary>
    /// Shared by all missiles. A missile is listed from CreateMissileBase until End or OnDisable
    /// removes it.
    /// </summary>
    private static readonly List<MissileManager> flying = new List<MissileManager>();

    public int viewID;

    private MissileProperty property;
    private Transform target;
    private Transform firer;
    private string firerName;
    private Camps camp;
    private bool isLocal;
    private bool damageLocal;
    private float speed;
    private float leftTime;
    private string poolName;

    public Transform Target
    {
        get { return target; }
    }

    public void CreateMissileBase(Transform target, Transform firer, MissileProperty missileProperty, Camps camp, int viewID, string gameObjectName,
        bool isLocal, bool isAI, float startSpeed, bool damageLocal = true, bool enableCollider = true)
    {
        this.target = target;
        this.firer = firer;
        // The name is copied at launch. Hit credits damage under this string.
        firerName = firer.name;
        property = missileProperty;
        this.camp = camp;
        this.viewID = viewID;
        this.isLocal = isLocal;
        this.damageLocal = damageLocal;
        speed = startSpeed;
        leftTime = missileProperty.liveTime;
        // AI missiles in PvP mode use a separate pool name. End returns the object under whichever
        // name was chosen here.
        poolName = isAI && MonoSingleton<BeforeGameInfo>.inst.PvpMode ? "MissilePoolPvpAI" : "MissilePool";
        gameObject.name = gameObjectName;

        BoxCollider box = GetComponent<BoxCollider>();
        if (box != null)
        {
            // A cube of side colliderSize, so 4 gives a 4 by 4 by 4 box.
            box.size = Vector3.one * missileProperty.colliderSize;
            box.enabled = enableCollider;
        }
        // The Contains check keeps a single entry when a pooled missile is armed again.
        if (!flying.Contains(this))
        {
            flying.Add(this);
        }
        // AI targets are told once here at launch. Per-frame warnings come from Warn.
        if (target != null && target.GetComponent<AIControl>() != null)
        {
            target.GetComponent<AIControl>().SetBeFiring();
        }
    }

    /// <summary>Turns the missiles chasing the plane onto its flare.</summary>
    public static void Decoy(Transform plane, Transform flare)
    {
        foreach (MissileManager missile in flying)
        {
            // Compares references, so only missiles chasing this plane switch to the flare. After
            // that, Update drops the flare like any target once it leaves the cone.
            if (missile.target == plane)
            {
                missile.target = flare;
            }
        }
    }

    void OnDisable()
    {
        flying.Remove(this);
        // Leaves the missile idle until CreateMissileBase runs again.
        property = null;
    }

    void Update()
    {
        if (property == null)
        {
            return;
        }
        float dt = Time.deltaTime;
        // Speed changes by property.speed per second. With a speed of 300 and a start of 100, it
        // reaches 250 after half a second and full speed after about two thirds of a second.
        speed = Mathf.MoveTowards(speed, property.speed, property.speed * dt);

        // A target that is deactivated or outside the limitRotateAngle1 cone is dropped for good.
        // Update never picks a new one, so the missile flies straight until its lifetime ends or
        // it touches something.
        if (target != null && (!target.gameObject.activeInHierarchy
            || Vector3.Angle(transform.forward, target.position - transform.position) > property.limitRotateAngle1))
        {
            target = null;
        }
        if (target != null)
        {
            // Turning is capped at maxRotateAngle times dt degrees per frame.
            transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(target.position - transform.position), property.maxRotateAngle * dt);
        }

        Vector3 from = transform.position;
        transform.position = from + transform.forward * (speed * dt);
        if (target != null)
        {
            // Swept test: finds the point on this frame's path nearest the target, with along
            // clamped to 0..1, so a fast missile cannot pass through the target between frames.
            // Example: moving from (0,0,0) to (0,0,10) with the target at (1,0,5), along is 0.5
            // and the miss distance is 1, a hit when colliderSize exceeds 1.
            Vector3 path = transform.position - from;
            float along = path.sqrMagnitude > 0 ? Mathf.Clamp01(Vector3.Dot(target.position - from, path) / path.sqrMagnitude) : 0;
            float missSqr = (from + path * along - target.position).sqrMagnitude;
            if (missSqr < property.colliderSize * property.colliderSize)
            {
                Hit(target);
                return;
            }
            // Runs only while the flight goes on, so the target is warned every frame until the
            // missile hits or loses it.
            Warn();
        }

        // Lifetime counts down only on frames that did not end in a hit.
        leftTime -= dt;
        if (leftTime <= 0)
        {
            Explode();
        }
    }

    void Warn()
    {
        MissileInfo info = new MissileInfo();
        info.srcTF = transform;
        info.destTF = target;
        info.distanceSqrm = (target.position - transform.position).sqrMagnitude;
        // The player gets the broadcast alert with the squared distance. AI targets get the same
        // info directly. Any other target transform gets nothing.
        if (target.gameObject == MonoBehaviourSingleton<GameInfo>.inst.Player)
        {
            Messenger<MissileInfo>.Broadcast("MissileIncomingAlert", info);
        }
        else
        {
            AIControl ai = target.GetComponent<AIControl>();
            if (ai != null)
            {
                ai.SetBeFiringDistance(info);
            }
        }
    }

    void OnTriggerEnter(Collider col)
    {
        // Ignores colliders under the firer's root, and does nothing while the missile is idle.
        if (property == null || col.transform.root == firer)
        {
            return;
        }
        // Looks for UnitManager on the collider's own object first, then on its root.
        UnitManager unit = col.GetComponent<UnitManager>() ?? col.transform.root.GetComponent<UnitManager>();
        if (unit != null)
        {
            // A unit of the missile's own camp is passed through, and the missile keeps flying.
            if (unit.unitAction != null && unit.unitAction.camp != camp)
            {
                Hit(unit.transform);
            }
        }
        else if (col.gameObject.layer == 4)
        {
            // Layer 4 gives the water explosion and layer 11 the terrain one. Colliders on other
            // layers without a unit have no effect.
            ExplosionManager.inst.MissileToWaterExplosion(transform.position);
            End();
        }
        else if (col.gameObject.layer == 11)
        {
            ExplosionManager.inst.MissileToTerrainExplosion(transform.position);
            End();
        }
    }

    void Hit(Transform hitTransform)
    {
        // Looks for UnitManager only on the transform itself. A target transform without one just
        // explodes.
        UnitManager unit = hitTransform.GetComponent<UnitManager>();
        // Only a copy with both isLocal and damageLocal applies damage. Other copies show only the
        // explosion.
        if (unit != null && isLocal && damageLocal)
        {
            float damage = property.damage;
            // Random.value lies in 0..1, so a probability of 0.25 doubles about one hit in four
            // and 0 never doubles.
            if (Random.value < property.x2DamageProbability)
            {
                damage *= 2;
            }
            unit.ApplyDamage(firerName, damage, DamageSource.Missile);
            if (unit.gameObject == MonoBehaviourSingleton<GameInfo>.inst.Player)
            {
                MonoSingleton<DamageRedControl>.inst.Enable();
                Messenger<ShakeType>.Broadcast("ShakeCameraBegin", ShakeType.ShootByMissile);
            }
        }
        // Explodes whether or not damage was applied.
        Explode();
    }

    void Explode()
    {
        ExplosionManager.inst.MissileExplosionShort(transform.position);
        End();
    }

    void End()
    {
        // This may run after OnDisable has already removed the missile. List.Remove then finds
        // nothing and changes nothing.
        flying.Remove(this);
        property = null;
        target = null;
        MonoSingleton<PoolManager>.inst.Unspawn(poolName, gameObject, 0f);
    }
}
