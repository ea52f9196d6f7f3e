using UnityEngine;

/// <summary>
/// Sound event categories, six members numbered 0 to 5 starting with fire.
/// </summary>
public enum SoundType
{
	fire,
	die,
	expl,
	bomb,
	come,
	build
}
