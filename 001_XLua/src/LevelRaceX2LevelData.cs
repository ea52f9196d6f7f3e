/// <summary>
/// One level of a score race: its time, the enemies kept flying (amount, grade, exp), how often a
/// scored enemy comes (never within minSI s of the last, always after maxSI s, else with
/// scoreProb), the highest score one carries and the score that wins.
/// </summary>
public class LevelRaceX2LevelData
{
    public int level;
    public float time;
    public float minSI;
    public float maxSI;
    public float scoreProb;
    public int aiAmt;
    public int aiLev;
    public int aiMaxScore;
    public int aiExp;
    public int targetScore;
}
