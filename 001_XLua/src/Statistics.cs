/// <summary>
/// Counts of the player's purchases in this session, for analytics.
/// </summary>
public class Statistics : Singleton<Statistics>
{
    public int BuyCannonCount { get; private set; }
    public int BuyMissileCount { get; private set; }

    public void RecordBuyCannon()
    {
        BuyCannonCount++;
    }

    public void RecordBuyMissile()
    {
        BuyMissileCount++;
    }
}
