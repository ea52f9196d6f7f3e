using UnityEngine;

/// <summary>
/// Match outcome values; None is 0, so an unset result reads as None.
/// </summary>
public enum PvpResult
{
	None,
	Win,
	Planish,
	Lose
}
