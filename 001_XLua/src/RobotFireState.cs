/// <summary>
/// Missile attack of a robot (player-like) plane: it always fires, and follows up with the cannon when the
/// target is in front within cannon range.
/// </summary>
public class RobotFireState : FireState
{
    protected override bool WillFire(AIEntity entity)
    {
        return true;
    }

    protected override void AfterLock(AIEntity entity)
    {
        if (AIUtilities.isInCannonCondition(ref entity))
        {
            entity.sm.EnterFireCannonState();
        }
        else
        {
            base.AfterLock(entity);
        }
    }
}
