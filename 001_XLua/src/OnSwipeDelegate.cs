/*
 * Void handler signature taking one SwipeGesture argument.
 */
using UnityEngine;

public delegate void OnSwipeDelegate(SwipeGesture gesture);
