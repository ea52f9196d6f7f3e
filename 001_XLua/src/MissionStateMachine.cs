/// <summary>
/// The state of the battle's mission: fighting until the mission controller decides it, then
/// complete or failed, and whether a movie is playing (the fight clock stops meanwhile). Each
/// battle starts a new one.
/// </summary>
public class MissionStateMachine
{
    public enum State
    {
        Fighting,
        Complete,
        Failed
    }

    private static MissionStateMachine _inst;

    public static MissionStateMachine Inst
    {
        get
        {
            if (_inst == null)
            {
                _inst = new MissionStateMachine();
            }
            return _inst;
        }
    }

    public State CurrentState { get; private set; }
    public bool isInMovie;
    public bool ResultPosted { get; private set; }

    public bool IsFinished
    {
        get { return CurrentState != State.Fighting; }
    }

    public static void NewMission()
    {
        _inst = new MissionStateMachine();
    }

    /// <summary>
    /// The first result decided stands.
    /// </summary>
    public bool Finish(State result)
    {
        if (IsFinished)
        {
            return false;
        }
        CurrentState = result;
        return true;
    }

    /// <summary>
    /// True only the first time.
    /// </summary>
    public bool PostResult()
    {
        if (ResultPosted)
        {
            return false;
        }
        ResultPosted = true;
        return true;
    }
}
