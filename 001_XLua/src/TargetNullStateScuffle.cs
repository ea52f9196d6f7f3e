using UnityEngine;

/// <summary>
/// Melee: besides replacing a lost target, every few seconds the plane turns to a nearer opponent when its target
/// is more than twice as far.
/// </summary>
public class TargetNullStateScuffle : TargetNullState
{
    const float RecheckInterval = 3f;

    private float lastCheckTime;

    public override bool AIExcute(ref AIEntity entity)
    {
        if (IsLive(entity.targetTransform) && Time.time - lastCheckTime > RecheckInterval)
        {
            lastCheckTime = Time.time;
            Transform nearest = FindNearestOpponent(entity);
            Vector3 me = entity.AIObj.transform.position;
            if (nearest != null && nearest != entity.targetTransform
                && (entity.targetTransform.position - me).sqrMagnitude > 4 * (nearest.position - me).sqrMagnitude)
            {
                entity.targetTransform = nearest;
                return true;
            }
        }
        return base.AIExcute(ref entity);
    }
}
