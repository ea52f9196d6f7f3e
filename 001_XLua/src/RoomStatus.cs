using UnityEngine;

/// <summary>
/// Room states in declared order, Waiting, Matching and Over, numbered 0 to 2.
/// </summary>
public enum RoomStatus
{
	Waiting,
	Matching,
	Over
}
