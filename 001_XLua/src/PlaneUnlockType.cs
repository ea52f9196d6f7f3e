using UnityEngine;

/// <summary>
/// Ways to unlock a plane, numbered 0 to 5 starting with gift.
/// </summary>
public enum PlaneUnlockType
{
	gift,
	level,
	starNum,
	achi,
	medal,
	cashPackOnly
}
