/*
 * Void handler signature that receives one LongPressGesture.
 */
using UnityEngine;

public delegate void OnLongPressDelegate(LongPressGesture gesture);
