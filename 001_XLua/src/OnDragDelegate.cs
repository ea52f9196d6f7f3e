/*
 * Void handler signature that receives one DragGesture.
 */
using UnityEngine;

public delegate void OnDragDelegate(DragGesture gesture);
