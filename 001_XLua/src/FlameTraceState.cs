using UnityEngine;

/// <summary>
/// Global state of bosses: every flameTraceIntevalTime seconds, while a missile chases the plane, it drops a flare
/// with chance flameTraceProb. It never holds the frame.
/// </summary>
public class FlameTraceState : State
{
    public void AIEnter(AIEntity entity)
    {
        entity.flameTraceLastJudgeTime = Time.time;
    }

    public bool AIExcute(ref AIEntity entity)
    {
        if (entity.isBeFiring && Time.time - entity.flameTraceLastJudgeTime > entity.flameTraceIntevalTime)
        {
            entity.flameTraceLastJudgeTime = Time.time;
            if (Random.value < entity.flameTraceProb)
            {
                entity.aiPlaneAction.FlameTraceFire();
            }
        }
        return false;
    }

    public void AIExit(AIEntity entity)
    {
    }
}
