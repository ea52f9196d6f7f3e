/*
 * Whether to disable after playing; -1 and 1 match Direction's Reverse and Forward values.
 */
using UnityEngine;

namespace AnimationOrTween
{
	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable,
		DisableAfterForward
	}
}
