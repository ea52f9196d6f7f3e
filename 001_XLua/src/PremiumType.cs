using UnityEngine;

/// <summary>
/// Premium bonus kinds; None is 0 and is the default when unset.
/// </summary>
public enum PremiumType
{
	None,
	Exp,
	Gold,
	Attack,
	Armor
}
