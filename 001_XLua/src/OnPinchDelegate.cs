/*
 * Void handler signature taking one PinchGesture argument.
 */
using UnityEngine;

public delegate void OnPinchDelegate(PinchGesture gesture);
