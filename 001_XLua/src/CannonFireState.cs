using UnityEngine;

/// <summary>
/// A cannon burst: aims ahead of the target and fires a shell every cannonFireRateTime with the plane's fire
/// chance, for at most cannonContinueTime seconds or while the target stays in front within cannon range.
/// Remote copies of the plane play the same burst (CannonFire_Remote).
/// </summary>
public class CannonFireState : State
{
    /// <summary>Once firing, the target may drift this far off the nose before the burst ends.</summary>
    const float KeepAngle = 30f;

    private float lastShotTime;

    public void AIEnter(AIEntity entity)
    {
        CannonProperty cannon = entity.aiPlaneAction.cannonProperty;
        entity.cannonFireFirstTime = Time.time;
        entity.cannonFireCount = 0;
        entity.isCannonFireFirst = true;
        lastShotTime = float.MinValue;
        entity.aiPlaneAction.CannonFireContinues(cannon.cannonContinueTime, cannon.cannonFireRateTime);
    }

    public bool AIExcute(ref AIEntity entity)
    {
        CannonProperty cannon = entity.aiPlaneAction.cannonProperty;
        Transform me = entity.AIObj.transform;
        Transform target = entity.targetTransform;
        if (target == null || Time.time > entity.cannonFireFirstTime + cannon.cannonContinueTime
            || (target.position - me.position).sqrMagnitude > entity.enterCannonDistance
            || Vector3.Angle(me.forward, target.position - me.position) > KeepAngle)
        {
            AIUtilities.ChangeStateByDistance(entity);
            return true;
        }

        AIUtilities.setRotateDirection_predict(ref entity, entity.searchRotateSpeed);

        if (Time.time >= lastShotTime + cannon.cannonFireRateTime)
        {
            lastShotTime = Time.time;
            if (Random.value < entity.fireProb)
            {
                entity.isCannonFireFirst = false;
                entity.cannonFireCount++;
                entity.aiPlaneAction.CannonFire();
            }
        }
        return true;
    }

    public void AIExit(AIEntity entity)
    {
        entity.aiPlaneAction.CannonFireStop();
    }
}
