using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Global state: while the plane has a live target it does nothing; when the target is gone (destroyed or never
/// set) it picks a new one and answers true, which sends the plane into the search state.
/// </summary>
public abstract class TargetNullState : State
{
    public virtual void AIEnter(AIEntity entity)
    {
    }

    public virtual bool AIExcute(ref AIEntity entity)
    {
        if (IsLive(entity.targetTransform))
        {
            return false;
        }
        entity.targetTransform = FindNearestOpponent(entity);
        return true;
    }

    public virtual void AIExit(AIEntity entity)
    {
    }

    protected static bool IsLive(Transform target)
    {
        return target != null && target.gameObject.activeInHierarchy;
    }

    /// <summary>
    /// The nearest live unit of the other side: the local player's side (GameInfo's friend list) for an enemy
    /// plane, the enemy list for a friendly one.
    /// </summary>
    protected static Transform FindNearestOpponent(AIEntity entity)
    {
        GameInfo gameInfo = MonoBehaviourSingleton<GameInfo>.inst;
        List<UnitManager> opponents = entity.aiPlaneAction.playerType == PlayerType.Enemy
            ? gameInfo.friendUnitMangerList : gameInfo.enemyUnitMangerList;
        Vector3 me = entity.AIObj.transform.position;
        Transform nearest = null;
        float nearestSqr = float.MaxValue;
        foreach (UnitManager unit in opponents)
        {
            if (unit == null || unit.gameObject == entity.AIObj || !unit.gameObject.activeInHierarchy)
            {
                continue;
            }
            float sqr = (unit.transform.position - me).sqrMagnitude;
            if (sqr < nearestSqr)
            {
                nearestSqr = sqr;
                nearest = unit.transform;
            }
        }
        return nearest;
    }
}
