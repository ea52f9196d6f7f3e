using UnityEngine;

/// <summary>
/// Bonus package states; WaitComplete is 0, so the default is WaitComplete, not WaitStart.
/// </summary>
public enum PvpBonusPkgState
{
	WaitComplete,
	WaitReceive,
	WaitStart
}
