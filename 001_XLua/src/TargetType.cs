using UnityEngine;

/// <summary>
/// Target filter values; BOTH is 0 and therefore the default, followed by GROUND and AIR.
/// </summary>
public enum TargetType
{
	BOTH,
	GROUND,
	AIR
}
