using UnityEngine;

/// <summary>
/// Near manoeuvre: circles the target counter-clockwise through six points around it (entity.nearCirclePoints),
/// and attacks with the cannon when the target comes in front within cannon range.
/// </summary>
public class AIMs_near_leftCircle : AIMoveStateGen
{
    /// <summary>Distance at which a circle point counts as reached.</summary>
    const float ReachDistance = 200f;

    /// <summary>-1 circles counter-clockwise (seen from above), 1 clockwise.</summary>
    protected virtual float Side
    {
        get { return -1; }
    }

    /// <summary>Height gained from one circle point to the next.</summary>
    protected virtual float Climb
    {
        get { return 0; }
    }

    public override void AIEnter(AIEntity entity)
    {
        base.AIEnter(entity);
        if (entity.targetTransform == null)
        {
            return;
        }
        Vector3 center = entity.targetTransform.position;
        Vector3 me = entity.AIObj.transform.position;
        Vector3 fromCenter = me - center;
        fromCenter.y = 0;
        float radius = Mathf.Max(fromCenter.magnitude, DataMgrSingleton<EtcParam>.Inst.aiNearRange * 0.5f);
        float startAngle = Mathf.Atan2(fromCenter.x, fromCenter.z) * Mathf.Rad2Deg;
        for (int i = 0; i < entity.nearCirclePoints.Count; i++)
        {
            float angle = (startAngle - Side * 60 * (i + 1)) * Mathf.Deg2Rad;
            entity.nearCirclePoints[i] = new Vector3(center.x + Mathf.Sin(angle) * radius, me.y + Climb * (i + 1), center.z + Mathf.Cos(angle) * radius);
        }
        entity.currentNearIndex = 0;
    }

    public override bool AIExcute(ref AIEntity entity)
    {
        if (AIUtilities.isInCannonCondition(ref entity))
        {
            entity.sm.EnterFireCannonState();
            return true;
        }
        if (entity.nearCirclePoints.Count > 0)
        {
            Vector3 me = entity.AIObj.transform.position;
            Vector3 point = entity.nearCirclePoints[entity.currentNearIndex];
            if ((point - me).sqrMagnitude < ReachDistance * ReachDistance)
            {
                entity.currentNearIndex = (entity.currentNearIndex + 1) % entity.nearCirclePoints.Count;
                point = entity.nearCirclePoints[entity.currentNearIndex];
            }
            if (point != me)
            {
                entity.lastRunAwayQuaternion = Quaternion.LookRotation(point - me, Vector3.up);
            }
        }
        return base.AIExcute(ref entity);
    }
}
