using UnityEngine;

/// <summary>
/// Four plane nature values; Agility is 0 and therefore the default.
/// </summary>
public enum PlaneNature
{
	Agility,
	Defense,
	Attack,
	Blance
}
