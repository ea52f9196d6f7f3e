/*
 * Non-player plane kinds numbered from 0; NULL is last at 8, so an unset value is Normal.
 */
using UnityEngine;

public enum NpcPlaneAttrType
{
	Normal,
	Boss,
	PvpRobot,
	LevelRace,
	LevelRaceX2,
	AWEnemy,
	AWPartner,
	Survival,
	NULL
}
