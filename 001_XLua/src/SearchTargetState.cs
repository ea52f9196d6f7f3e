using UnityEngine;

/// <summary>
/// Turns toward the target at the search turn speed for entity.searchTime seconds, attacking with the cannon or a
/// missile as soon as the target allows, then goes back to the manoeuvres.
/// </summary>
public class SearchTargetState : State
{
    public void AIEnter(AIEntity entity)
    {
        entity.lastEnterTime = Time.time;
    }

    public bool AIExcute(ref AIEntity entity)
    {
        if (entity.targetTransform == null)
        {
            return false;
        }

        AIUtilities.setRotateDirection_new2(ref entity, entity.searchRotateSpeed);

        if (AIUtilities.isInCannonCondition(ref entity))
        {
            entity.sm.EnterFireCannonState();
        }
        else if (AIUtilities.isInLockCondition(ref entity) && Time.time > entity.lastFireMissileTime + entity.fireMissileInterval)
        {
            entity.sm.EnterFireMissileState();
        }
        else if (Time.time > entity.lastEnterTime + entity.searchTime)
        {
            AIUtilities.ChangeStateByDistance(entity);
        }
        return true;
    }

    public void AIExit(AIEntity entity)
    {
    }
}
