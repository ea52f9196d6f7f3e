using UnityEngine;

/// <summary>
/// Steering and judging helpers of the AI states, one AIEntity per call (the new generation of EnemyAIUtil's
/// helpers, under the same names).
/// </summary>
public static class AIUtilities
{
    /// <summary>
    /// Picks the move state for the distance to the target from the table, or searches when there is no target.
    /// </summary>
    public static void ChangeStateByDistance(AIEntity entity)
    {
        if (entity.targetTransform == null)
        {
            entity.sm.EnterSearchTargetState();
        }
        else
        {
            AIMoveStateBeta.SwitchState(entity);
        }
    }

    public static float GetSqrDisToTarget(AIEntity entity)
    {
        if (entity.targetTransform == null)
        {
            return float.MaxValue;
        }
        return (entity.targetTransform.position - entity.AIObj.transform.position).sqrMagnitude;
    }

    /// <summary>Whether the target lies in the front half of the plane.</summary>
    public static bool IsFaceTarget(AIEntity entity)
    {
        if (entity.targetTransform == null)
        {
            return false;
        }
        Transform srcTF = entity.AIObj.transform;
        return Vector3.Dot(srcTF.forward, entity.targetTransform.position - srcTF.position) > 0;
    }

    public static float GetHeight(AIEntity entity)
    {
        return entity.AIObj.transform.position.y;
    }

    /// <summary>Whether the plane sits behind its target (the target flies away from it).</summary>
    public static bool isBackOfTarget(ref AIEntity srcEntity)
    {
        Transform srcTF = srcEntity.AIObj.transform;
        Transform destTF = srcEntity.targetTransform;
        if (destTF == null)
        {
            return false;
        }
        return Vector3.Dot(destTF.forward, destTF.position - srcTF.position) > 0.0f;
    }

    /// <summary>Whether the time between two searches has passed since the last search began.</summary>
    public static bool canSearchTime(ref AIEntity entity)
    {
        return entity.lastEnterTime + entity.canSearchTime < Time.time;
    }

    public static bool IsNearTarget(AIEntity entity)
    {
        float nearRange = DataMgrSingleton<EtcParam>.Inst.aiNearRange;
        return GetSqrDisToTarget(entity) < nearRange * nearRange;
    }

    /// <summary>Target closer than the cannon entry range and within 15 degrees of the nose.</summary>
    public static bool isInCannonCondition(ref AIEntity srcEntity)
    {
        return IsTargetWithin(srcEntity, srcEntity.enterCannonDistance, 15);
    }

    /// <summary>Target within the missile lock range and the lock view angle.</summary>
    public static bool isInLockCondition(ref AIEntity srcEntity)
    {
        return IsTargetWithin(srcEntity, srcEntity.sqrLockDistance, srcEntity.canSeeAngle);
    }

    static bool IsTargetWithin(AIEntity srcEntity, float sqrDistance, float angle)
    {
        Transform srcTF = srcEntity.AIObj.transform;
        Transform destTF = srcEntity.targetTransform;
        if (destTF == null)
        {
            return false;
        }
        Vector3 direction = destTF.position - srcTF.position;
        return direction.sqrMagnitude < sqrDistance && Vector3.Angle(srcTF.forward, direction) < angle;
    }

    /// <summary>Turns toward the target at rotateSpeed degrees per second, banking the model with the turn.</summary>
    public static void setRotateDirection_new2(ref AIEntity srcEntity, float rotateSpeed)
    {
        Transform destTF = srcEntity.targetTransform;
        if (destTF == null)
        {
            return;
        }
        Transform srcTF = srcEntity.AIObj.transform;
        setRotateDirection_new2(ref srcEntity, Quaternion.LookRotation(destTF.position - srcTF.position, Vector3.up), rotateSpeed);
    }

    /// <summary>Turns toward the given heading at rotateSpeed degrees per second, banking the model with the turn.</summary>
    public static void setRotateDirection_new2(ref AIEntity srcEntity, Quaternion destQua, float rotateSpeed)
    {
        Transform srcTF = srcEntity.AIObj.transform;
        Transform modelRootTF = srcEntity.fighterTF;

        Quaternion lms_preRotation = srcTF.rotation;
        srcTF.rotation = Quaternion.RotateTowards(lms_preRotation, destQua, Time.deltaTime * rotateSpeed);

        //旋转模型
        float lms_z = getRotateZ_new(lms_preRotation, destQua);
        float lms_nowValue = modelRootTF.localEulerAngles.z;
        lms_nowValue = Mathf.SmoothDampAngle(lms_nowValue, lms_z, ref srcEntity.rotateZVelocity, 0.6f);
        modelRootTF.localEulerAngles = new Vector3(0, 0, lms_nowValue);
    }

    /// <summary>
    /// Turns toward where the target will be when a shell fired now arrives (target speed taken as 200).
    /// </summary>
    public static void setRotateDirection_predict(ref AIEntity srcEntity, float rotateSpeed)
    {
        Transform destTF = srcEntity.targetTransform;
        if (destTF == null)
        {
            return;
        }
        Transform srcTF = srcEntity.AIObj.transform;
        float preTime = Vector3.Distance(destTF.position, srcTF.position) / DataMgrSingleton<PlaneCommonAttr>.Inst.CannonSpeed;
        Vector3 lms_preDestPos = destTF.position + destTF.forward * 200.0f * preTime;
        setRotateDirection_new2(ref srcEntity, Quaternion.LookRotation(lms_preDestPos - srcTF.position, Vector3.up), rotateSpeed);
    }

    /// <summary>
    /// Bank for the yaw still to turn: none under 10 degrees, 31 to 45 degrees from 10 to 30, then 45; a turn to
    /// the right banks negative.
    /// </summary>
    private static float getRotateZ_new(Quaternion preQua, Quaternion destQua)
    {
        Quaternion rotateQua = Quaternion.Inverse(preQua) * destQua;
        float angle = Mathf.DeltaAngle(rotateQua.eulerAngles.y, 0);
        if (Mathf.Abs(angle) < 10)
        {
            return 0;
        }
        if (Mathf.Abs(angle) < 30)
        {
            return angle < 0 ? -210.0f / angle - 52 : -210.0f / angle + 52;
        }
        return angle < 0 ? -45 : 45;
    }
}
