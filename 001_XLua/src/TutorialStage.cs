using UnityEngine;

/// <summary>
/// Tutorial stages 0 to 3, with Rename set apart at 99, so the values are not contiguous.
/// </summary>
public enum TutorialStage
{
	LearnFight,
	BuyPlane,
	BuyMissile,
	BuyEngine,
	Rename = 99
}
