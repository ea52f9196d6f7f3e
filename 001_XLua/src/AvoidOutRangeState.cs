using UnityEngine;

/// <summary>Global state: a plane beyond the battle area heading outward turns back toward its centre.</summary>
public class AvoidOutRangeState : State
{
    const float Range = 12000f;

    public void AIEnter(AIEntity entity)
    {
    }

    public bool AIExcute(ref AIEntity entity)
    {
        Transform me = entity.AIObj.transform;
        Vector3 flat = new Vector3(me.position.x, 0, me.position.z);
        if (flat.sqrMagnitude < Range * Range || Vector3.Dot(me.forward, flat) <= 0)
        {
            return false;
        }
        AIUtilities.setRotateDirection_new2(ref entity, Quaternion.LookRotation(-flat, Vector3.up), entity.searchRotateSpeed);
        return true;
    }

    public void AIExit(AIEntity entity)
    {
    }
}
