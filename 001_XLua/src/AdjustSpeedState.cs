using UnityEngine;

/// <summary>
/// Global state: eases the plane's speed toward its normal speed times the current manoeuvre's speed scale, within
/// its speed range. It never holds the frame.
/// </summary>
public class AdjustSpeedState : State
{
    const float SmoothTime = 1.5f;

    public void AIEnter(AIEntity entity)
    {
        entity.speedUpVelocity = 0;
    }

    public bool AIExcute(ref AIEntity entity)
    {
        UnitProperty property = entity.aiPlaneAction.unitProperty;
        AIMoveStateBeta moveState = entity.sm.getCurrentState() as AIMoveStateBeta;
        float wanted = property.normalSpeed * (moveState != null ? moveState.SpeedScale : 1);
        wanted = Mathf.Clamp(wanted, property.minSpeed, property.maxSpeed);
        property.nowSpeed = Mathf.SmoothDamp(property.nowSpeed, wanted, ref entity.speedUpVelocity, SmoothTime);
        return false;
    }

    public void AIExit(AIEntity entity)
    {
    }
}
