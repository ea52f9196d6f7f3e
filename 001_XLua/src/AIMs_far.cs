/// <summary>
/// Far manoeuvre: closes on (or opens from) a distant target along the table's heading, re-aimed every frame as
/// the target moves.
/// </summary>
public class AIMs_far : AIMoveStateGen
{
    public override bool AIExcute(ref AIEntity entity)
    {
        entity.lastRunAwayQuaternion = GetRotationByMoveStateType(ref entity);
        return base.AIExcute(ref entity);
    }
}
