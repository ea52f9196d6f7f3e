/*
 * Playback direction values whose sign gives the way: -1 reverse, 0 toggle, 1 forward.
 */
using UnityEngine;

namespace AnimationOrTween
{
	public enum Direction
	{
		Reverse = -1,
		Toggle,
		Forward
	}
}
