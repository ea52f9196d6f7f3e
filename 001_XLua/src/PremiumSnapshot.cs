/// <summary>
/// The premiums in force when a battle starts; the battle uses these, not later purchases.
/// </summary>
public class PremiumSnapshot
{
    public bool attack;
    public bool armor;
}
