/*
 * Each frame Update runs Step for the air and the ground lock: when the plane's global target
 * changes, the lock restarts and the HUD frame starts its closing animation, and once the same
 * target has been held for the missile's lockTime seconds it becomes locked. Only when the locked
 * target changes is the player told, through SetAirMissileLockedTarget or
 * SetGroundMissileLockedTarget. GetAirTargets and GetGroundTargets then hand the missiles at most
 * one target each.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Missile locks of the player plane: the plane's global air (ground) target is locked once it has stayed the
/// global target for the missile's lock time. The target's HUD frame shows the lock closing in and then locked;
/// the missiles fire at the locked targets.
/// </summary>
public class TargetLockerManager : MonoBehaviour
{
    class Lock
    {
        public Transform target;
        public float startTime;
        public bool locked;
    }

    private PlayerPlaneAction player;
    private MissileProperty airMissile;
    private MissileProperty groundMissile;
    private readonly Lock airLock = new Lock();
    private readonly Lock groundLock = new Lock();

    public void SetPara(PlayerPlaneAction player, MissileProperty airMissile, MissileProperty groundMissile)
    {
        this.player = player;
        this.airMissile = airMissile;
        this.groundMissile = groundMissile;
    }

    void Update()
    {
        // Nothing happens until SetPara has supplied the player.
        if (player == null)
        {
            return;
        }
        if (Step(airLock, player.AirMissileGlobalTarget, airMissile))
        {
            player.SetAirMissileLockedTarget(airLock.locked ? airLock.target : null);
        }
        if (Step(groundLock, player.GroundMissileGlobalTarget, groundMissile))
        {
            player.SetGroundMissileLockedTarget(groundLock.locked ? groundLock.target : null);
        }
    }

    /// <summary>Advances one lock toward the global target; true when what is locked changed.</summary>
    bool Step(Lock l, Transform globalTarget, MissileProperty missile)
    {
        bool changed = false;
        if (l.target != globalTarget)
        {
            // Losing an existing lock counts as a change, so the player is told to clear it.
            changed = l.locked;
            TargetRect oldRect = RectOf(l.target);
            if (oldRect != null)
            {
                oldRect.UnLock();
            }
            l.target = globalTarget;
            // The timer restarts on every switch, even to null; e.g. with lockTime 2, a target
            // taken at t = 10 locks at t = 12.
            l.startTime = Time.time;
            l.locked = false;
            TargetRect newRect = RectOf(globalTarget);
            // A null missile property never starts or finishes a lock.
            if (newRect != null && missile != null)
            {
                newRect.Locking(Vector3.Distance(globalTarget.position, transform.position), missile.lockTime);
            }
        }
        if (l.target != null && !l.locked && missile != null && Time.time - l.startTime >= missile.lockTime)
        {
            l.locked = true;
            changed = true;
            TargetRect rect = RectOf(l.target);
            if (rect != null)
            {
                rect.Locked();
            }
        }
        return changed;
    }

    static TargetRect RectOf(Transform target)
    {
        UnitManager unit = target != null ? target.GetComponent<UnitManager>() : null;
        // Any missing link from target to UnitManager to unitAction gives null, so targets without
        // a frame are skipped.
        return unit != null && unit.unitAction != null ? unit.unitAction.targetRect : null;
    }

    public List<MissileTargetManager> GetAirTargets()
    {
        return Targets(airLock);
    }

    public List<MissileTargetManager> GetGroundTargets()
    {
        return Targets(groundLock);
    }

    static List<MissileTargetManager> Targets(Lock l)
    {
        List<MissileTargetManager> targets = new List<MissileTargetManager>();
        // Returns an empty list unless the target is locked, active in the hierarchy and has a
        // MissileTargetManager.
        if (l.locked && l.target != null && l.target.gameObject.activeInHierarchy)
        {
            MissileTargetManager manager = l.target.GetComponent<MissileTargetManager>();
            if (manager != null)
            {
                targets.Add(manager);
            }
        }
        return targets;
    }
}
