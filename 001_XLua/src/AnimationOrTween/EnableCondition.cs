/*
 * Two choices: DoNothing is 0 and the default, EnableThenPlay is 1.
 */
using UnityEngine;

namespace AnimationOrTween
{
	public enum EnableCondition
	{
		DoNothing,
		EnableThenPlay
	}
}
