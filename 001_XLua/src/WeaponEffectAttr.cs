using UnityEngine;

/// <summary>
/// Weapon effect attributes numbered 0 to 8, ending with speed.
/// </summary>
public enum WeaponEffectAttr
{
	missileDamage,
	missileTraceAngle,
	missileLockRange,
	cannonDamage,
	cannonPrecision,
	cannonOverheatThreshold,
	missileBurnDamage,
	cannonPierceDamage,
	speed
}
