using UnityEngine;

/// <summary>Global state: below a safe height a descending plane climbs back, holding the frame while it does.</summary>
public class AvoidTerrianByHeightState : State
{
    const float SafeHeight = 300f;
    const float ClimbPitch = -30f;

    public void AIEnter(AIEntity entity)
    {
    }

    public bool AIExcute(ref AIEntity entity)
    {
        Transform me = entity.AIObj.transform;
        if (AIUtilities.GetHeight(entity) >= SafeHeight || me.forward.y > 0.3f)
        {
            return false;
        }
        AIUtilities.setRotateDirection_new2(ref entity, Quaternion.Euler(ClimbPitch, me.eulerAngles.y, 0), entity.searchRotateSpeed);
        return true;
    }

    public void AIExit(AIEntity entity)
    {
    }
}
