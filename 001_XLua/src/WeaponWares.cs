/// <summary>
/// One way to rent a weapon: how many seconds of use, for what price.
/// </summary>
public class WeaponWares
{
    public WeaponWares(int time, Cost cost)
    {
        Time = time;
        Cost = cost;
    }

    public int Time { get; private set; }
    public Cost Cost { get; private set; }
}
