using UnityEngine;

/// <summary>
/// Hands the gestures its FingerGestures recognizers report (the OnDoubleTap and OnSwipe messages) to the scripts
/// that listen: the menu camera's double tap, the flight view's swipe.
/// </summary>
public class ExtFingerGestures : MonoBehaviour
{
    public static event OnTapDelegate OnDoubleTapEvt;
    public static event OnSwipeDelegate OnPresentSwipeEvt;

    void OnDoubleTap(TapGesture gesture)
    {
        if (OnDoubleTapEvt != null)
        {
            OnDoubleTapEvt(gesture);
        }
    }

    void OnSwipe(SwipeGesture gesture)
    {
        if (OnPresentSwipeEvt != null)
        {
            OnPresentSwipeEvt(gesture);
        }
    }
}
