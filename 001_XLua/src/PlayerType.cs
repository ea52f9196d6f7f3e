using UnityEngine;

/// <summary>
/// Player side values; NULL is 0 and therefore the default for unset fields.
/// </summary>
public enum PlayerType
{
	NULL,
	Enemy,
	Friend
}
