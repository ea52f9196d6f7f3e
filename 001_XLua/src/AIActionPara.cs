/// <summary>
/// How an AI plane of one type and level behaves (Config/AIActionPara): its level of play, how long it searches
/// for its target and how often (one interval picked at random), its fire chance, how long it takes to react to a
/// missile and its chance to answer with an aerobatic.
/// </summary>
public class AIActionPara
{
    public NpcPlaneAttrType Type;
    public int Level;
    public int ActionLev;
    public float SearchDuration;
    public float[] SearchInterval;
    public float FireProb;
    public float ReactDelay;
    public float EnterSpecialProb;
}
