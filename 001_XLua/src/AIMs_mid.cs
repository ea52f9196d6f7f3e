/// <summary>
/// Mid-range manoeuvre: holds the table's heading taken on enter, and attacks with the cannon when the target
/// comes in front of the nose within cannon range.
/// </summary>
public class AIMs_mid : AIMoveStateGen
{
    public override bool AIExcute(ref AIEntity entity)
    {
        if (AIUtilities.isInCannonCondition(ref entity))
        {
            entity.sm.EnterFireCannonState();
            return true;
        }
        return base.AIExcute(ref entity);
    }
}
