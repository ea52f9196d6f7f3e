/*
 * Void handler signature taking one TwistGesture argument.
 */
using UnityEngine;

public delegate void OnTwistDelegate(TwistGesture gesture);
