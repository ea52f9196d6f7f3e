using System.Collections.Generic;

/// <summary>
/// The premiums in force when a battle starts; the battle uses these, not later purchases.
/// </summary>
public class PremiumSnapshot
{
    public bool attack;
    public bool armor;

    /// <summary>Takes the premiums in force from a list of PremiumType names (an online player's snapshot); null: none.</summary>
    public void FromList(List<string> premiums)
    {
        attack = premiums != null && premiums.Contains(PremiumType.Attack.ToString());
        armor = premiums != null && premiums.Contains(PremiumType.Armor.ToString());
    }
}
