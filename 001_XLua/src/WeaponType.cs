using UnityEngine;

/// <summary>
/// Weapon kinds; Null is last at 3, while Cannon at 0 is the default.
/// </summary>
public enum WeaponType
{
	Cannon,
	Missile,
	MissileGr,
	Null
}
