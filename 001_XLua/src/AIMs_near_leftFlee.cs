/// <summary>
/// Near manoeuvre: breaks away from a close target along the table's heading (away from it, to the left),
/// re-aimed every frame as the target follows.
/// </summary>
public class AIMs_near_leftFlee : AIMoveStateGen
{
    public override bool AIExcute(ref AIEntity entity)
    {
        entity.lastRunAwayQuaternion = GetRotationByMoveStateType(ref entity);
        return base.AIExcute(ref entity);
    }
}
