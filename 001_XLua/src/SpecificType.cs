using UnityEngine;

/// <summary>
/// Unit categories numbered 0 to 9; LevelRaceX2Plane comes last, after the AW planes.
/// </summary>
public enum SpecificType
{
	Planes,
	Player,
	RobotPlanes,
	BossPlanes,
	LevelRacePlane,
	CannonBattery,
	MissileBattery,
	AWEnemyPlane,
	AWPartnerPlane,
	LevelRaceX2Plane
}
