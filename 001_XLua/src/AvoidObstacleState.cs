/*
 * Each call looks among enemy units, then friendly units, for one closer than 150 units and within
 * 45 degrees of the plane's nose. If one is found, it steers toward the sum of its forward vector
 * and the unit vector pointing away from that unit and returns true. Otherwise it returns false
 * and leaves the rotation alone.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Global state: turns away from any other unit that is close in front of the plane, and holds the frame while
/// doing so.
/// </summary>
public class AvoidObstacleState : State
{
    const float AvoidDistance = 150f;
    const float AvoidAngle = 45f;

    public void AIEnter(AIEntity entity)
    {
    }

    public bool AIExcute(ref AIEntity entity)
    {
        // Because of ??, friendly units are searched only when no enemy qualifies. The first match
        // in list order wins, not the nearest.
        Transform obstacle = FindObstacle(entity, MonoBehaviourSingleton<GameInfo>.inst.enemyUnitMangerList)
            ?? FindObstacle(entity, MonoBehaviourSingleton<GameInfo>.inst.friendUnitMangerList);
        if (obstacle == null)
        {
            return false;
        }
        Transform me = entity.AIObj.transform;
        Vector3 away = (me.position - obstacle.position).normalized;
        // Both vectors have unit length, so their sum points about halfway between straight ahead
        // and straight away. The nose therefore turns partly aside instead of reversing.
        AIUtilities.setRotateDirection_new2(ref entity, Quaternion.LookRotation(me.forward + away, Vector3.up), entity.searchRotateSpeed);
        return true;
    }

    public void AIExit(AIEntity entity)
    {
    }

    static Transform FindObstacle(AIEntity entity, List<UnitManager> units)
    {
        Transform me = entity.AIObj.transform;
        foreach (UnitManager unit in units)
        {
            // Skips destroyed entries and the plane's own unit, whose offset would be zero.
            if (unit == null || unit.gameObject == entity.AIObj)
            {
                continue;
            }
            Vector3 toUnit = unit.transform.position - me.position;
            // Compares squared lengths (150 squared is 22500), which avoids a square root per
            // unit.
            if (toUnit.sqrMagnitude < AvoidDistance * AvoidDistance && Vector3.Angle(me.forward, toUnit) < AvoidAngle)
            {
                return unit.transform;
            }
        }
        return null;
    }
}
