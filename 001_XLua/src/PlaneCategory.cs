using UnityEngine;

/// <summary>
/// Plane category tags; None is 0, so it is also the default.
/// </summary>
public enum PlaneCategory
{
	None,
	B,
	A,
	S,
	Air,
	Army,
	Navy,
	X,
	X2,
	X3,
	X4
}
