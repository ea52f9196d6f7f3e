// Stand-in for the FingerGestures library's gesture events: what its recognizers hand to the scripts they message
// (OnTap, OnDoubleTap, OnSwipe...): where the gesture started and, for a swipe, its direction. No touch recognition
// runs here; the host or a test sends the gestures.
using UnityEngine;

public class Gesture
{
    public Vector2 StartPosition;
    public Vector2 Position;
}

public class TapGesture : Gesture
{
    public int Taps = 1;
}

public class SwipeGesture : Gesture
{
    public FingerGestures.SwipeDirection Direction;
}

public class DragGesture : Gesture
{
}

public class LongPressGesture : Gesture
{
}

public class PinchGesture : Gesture
{
}

public class TwistGesture : Gesture
{
}

public class FingerGestures : MonoBehaviour
{
    public enum SwipeDirection
    {
        None = 0,
        Right = 1,
        Left = 2,
        Up = 4,
        Down = 8,
        UpperLeftDiagonal = 16,
        UpperRightDiagonal = 32,
        LowerRightDiagonal = 64,
        LowerLeftDiagonal = 128
    }
}
