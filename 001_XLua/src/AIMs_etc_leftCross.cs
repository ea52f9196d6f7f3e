using UnityEngine;

/// <summary>
/// Crossing run: at raised speed, flies across in front of the target from its left side toward a point ahead
/// of it, and picks the next state once that point is behind.
/// </summary>
public class AIMs_etc_leftCross : AIMoveStateGen
{
    const float Ahead = 600f;
    const float Aside = 300f;

    /// <summary>-1 crosses to the target's left, 1 to its right.</summary>
    protected virtual float Side
    {
        get { return -1; }
    }

    public override bool AIExcute(ref AIEntity entity)
    {
        Transform target = entity.targetTransform;
        if (target != null)
        {
            Transform me = entity.AIObj.transform;
            Vector3 point = target.position + target.forward * Ahead + target.right * (Side * Aside);
            Vector3 toPoint = point - me.position;
            if (Vector3.Dot(toPoint, me.forward) < 0)
            {
                AIMoveStateBeta.SwitchState(entity);
                return true;
            }
            entity.lastRunAwayQuaternion = Quaternion.LookRotation(toPoint, Vector3.up);
        }
        return base.AIExcute(ref entity);
    }
}
