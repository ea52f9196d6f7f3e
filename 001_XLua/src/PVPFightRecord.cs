/// <summary>
/// The outcome of a PVP fight as it is reported: the scores, whether the player left it, whether the
/// connection broke, whether the player won, and the reputation change.
/// </summary>
public class PVPFightRecord
{
    public int myScore;
    public int enemyScore;
    public bool isEscape;
    public bool isNetBreak;
    public bool isWin;
    public int reputation;

    public PVPFightRecord(int myScore, int enemyScore, bool isEscape, bool isNetBreak, bool isWin, int reputation)
    {
        this.myScore = myScore;
        this.enemyScore = enemyScore;
        this.isEscape = isEscape;
        this.isNetBreak = isNetBreak;
        this.isWin = isWin;
        this.reputation = reputation;
    }
}
