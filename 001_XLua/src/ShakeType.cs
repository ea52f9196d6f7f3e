using UnityEngine;

/// <summary>
/// Reasons for a shake effect, seven members numbered 0 to 6.
/// </summary>
public enum ShakeType
{
	LostSpeed,
	CannonFire,
	ShootByMissile,
	ShootByCannon,
	UpSpeed,
	NormalFly,
	MovieShake
}
