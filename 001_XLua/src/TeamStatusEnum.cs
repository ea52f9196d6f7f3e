using UnityEngine;

/// <summary>
/// Two team availability states; 0 is unavailable, so an unset value reads as unavailable.
/// </summary>
public enum TeamStatusEnum
{
	TEAM_UNAVAILABLE,
	TEAM_AVAILABLE
}
