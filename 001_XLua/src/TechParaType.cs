/// <summary>
/// Numbered from 0 in an order unlike ParameterType, so shared names differ in value: armor is 11
/// here and 1 there.
/// </summary>
public enum TechParaType
{
	cannonDamage,
	missileDamage,
	missileLockRange,
	cannonRange,
	cannonSpeed,
	cannonCoolingTime,
	missileTraceAngle,
	reloadMissileTime,
	missileLockSpeed,
	motionConsumption,
	reducedDamage,
	armor,
	dfmMaxTraceTime,
	dfmMissileTraceAngle,
	planeSpeed,
	totalEnergy,
	criticalStrike,
	o_missileLockRange,
	o_missileTraceAngle,
	o_DZGR
}
