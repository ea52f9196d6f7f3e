using UnityEngine;

/// <summary>
/// Cloud attribute selectors start at 1, so the value 0 names no attribute.
/// </summary>
public enum TerrainCloudAttr
{
	positionAttr = 1,
	scaleAttr,
	colorAttr
}
