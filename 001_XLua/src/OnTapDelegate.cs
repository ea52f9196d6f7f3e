/*
 * Void handler signature for a TapGesture; several handlers can be combined with +=.
 */
using UnityEngine;

public delegate void OnTapDelegate(TapGesture gesture);
