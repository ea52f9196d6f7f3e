using UnityEngine;

/// <summary>
/// Stat identifiers numbered from 0 in declaration order; none is last at 22, so
/// default(ParameterType) is agility, not none.
/// </summary>
public enum ParameterType
{
	agility,
	armor,
	cannonDamage,
	missileDamage,
	missileLockSpeed,
	missileLockRange,
	reducedDamage,
	missileTraceAngle,
	reloadMissileTime,
	criticalStrike,
	cannonOverheatThreshold,
	energyRegeneration,
	planeSpeed,
	totalEnergy,
	cannonSpeed,
	cannonCoolingTime,
	cannonRange,
	cannonPrecision,
	motionConsumption,
	dfmMaxTraceTime,
	reactionAngle,
	missileSpeed,
	none
}
