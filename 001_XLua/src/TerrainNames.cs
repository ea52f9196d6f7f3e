using UnityEngine;

/// <summary>
/// Terrain identifiers, six coded names numbered 0 to 5.
/// </summary>
public enum TerrainNames
{
	HD,
	HM,
	HL,
	XS,
	HG,
	HY
}
