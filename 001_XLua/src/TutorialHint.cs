using UnityEngine;

/// <summary>
/// Hint identifiers numbered 0 to 26 in declaration order; inserting a member shifts every later
/// value, for example engineCreated from 26.
/// </summary>
public enum TutorialHint
{
	welcomeFight,
	calibrateStart,
	calibrateCompleted,
	leftTilt,
	rightTilt,
	tiltCompleted,
	fireMissile,
	fireCannon,
	rollIntro,
	leftRoll,
	rightRoll,
	rollCompleted,
	findEnemy,
	followRadar,
	enemyKilled,
	fightCompleted,
	welcomeHangar,
	thankPurchase,
	useNewPlaneToFight,
	changeName,
	rentSeniorWeapon,
	rentCompleted,
	rentNoAmountLimit,
	crystalIntro,
	unlockEquipCreate,
	crystalPresent,
	engineCreated
}
