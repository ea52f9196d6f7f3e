using UnityEngine;

/// <summary>
/// Unit kinds: player plane, remote player plane, AI plane and AI ground unit.
/// </summary>
public enum UnitType
{
	PlayerPlane,
	RemotePlayerPlane,
	AIPlane,
	AIGround
}
