/// <summary>Global state: during a battle cut-scene the plane only flies on; nothing else of its AI runs.</summary>
public class InMovieState : State
{
    public void AIEnter(AIEntity entity)
    {
    }

    public bool AIExcute(ref AIEntity entity)
    {
        return BattleManager.Inst.isInMovie;
    }

    public void AIExit(AIEntity entity)
    {
    }
}
