using UnityEngine;

/// <summary>
/// A missile attack: keeps the target in the lock cone for the missile's lock time, then fires (if WillFire
/// agrees) and goes back to the manoeuvres; losing the lock ends it at once.
/// </summary>
public abstract class FireState : State
{
    private float lockStartTime;

    /// <summary>Whether the plane fires once the lock is complete.</summary>
    protected abstract bool WillFire(AIEntity entity);

    public virtual void AIEnter(AIEntity entity)
    {
        lockStartTime = Time.time;
    }

    public virtual bool AIExcute(ref AIEntity entity)
    {
        if (!AIUtilities.isInLockCondition(ref entity))
        {
            AIUtilities.ChangeStateByDistance(entity);
            return true;
        }

        AIUtilities.setRotateDirection_new2(ref entity, entity.searchRotateSpeed);

        if (Time.time - lockStartTime >= entity.aiPlaneAction.missilePropertyToAir.lockTime)
        {
            entity.lastFireMissileTime = Time.time;
            if (WillFire(entity))
            {
                entity.aiPlaneAction.target = entity.targetTransform;
                entity.aiPlaneAction.MissileFire();
            }
            AfterLock(entity);
        }
        return true;
    }

    /// <summary>What the plane does once the lock is over.</summary>
    protected virtual void AfterLock(AIEntity entity)
    {
        AIUtilities.ChangeStateByDistance(entity);
    }

    public virtual void AIExit(AIEntity entity)
    {
    }
}
