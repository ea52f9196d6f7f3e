/*
 * Toggles a close-up camera view on double tap. The tap handler ignores taps during the tutorial,
 * on other pages, on 2D colliders in layer mask 256, or outside fingerRect. Action then tweens
 * camera3d, flips IsCloseUp, broadcasts the new state and switches the base page. The subscription
 * made in Awake is undone in Release.
 */
using UnityEngine;

public class CameraCloseUp : MonoSingleton<CameraCloseUp> {

  
    public FingerRect fingerRect;
    public Camera camera3d;
	void Awake () {
        ExtFingerGestures.OnDoubleTapEvt += OnDoubleTapEvt;
	}

    void OnDoubleTapEvt(TapGesture gesture)
    {
        if (TutorialMgr.Inst.IsWork)
        {
            return;
        }

        if (!MonoSingleton<PageController>.inst.IsMainPageActive && !MonoSingleton<PageController>.inst.IsCloseUpPageActive)
        {
            return;
        }

        if (UICamera.mainCamera != null)
        {
            Vector3 v = UICamera.mainCamera.ScreenToWorldPoint(gesture.StartPosition);
            // Taps that land on such a collider are left to it and never toggle the view.
            if( Physics2D.OverlapPoint(v, 256 )!=null)
            {
                MyDebug.Debug.Log("OverlapPoint");
                return;
            }

            if (fingerRect.Contain(v))
            {
                // Records that the player has used a double tap to switch the close-up.
                MonoSingleton<LocalUserProfileManager>.inst.SetInt("DoubleClickSwitchCloseUp", 1);
                Action();
            }
        }
    }

    public void Action()
    {
        // Play receives the target state before IsCloseUp flips: forward moves to local z 110, and
        // back returns to z 0, each over one second.
        Play(!IsCloseUp);
        IsCloseUp = !IsCloseUp;
        Messenger<bool>.Broadcast("MainUICloseUpUpdate", IsCloseUp);
        if (IsCloseUp)
        {
            MonoSingleton<PageController>.inst.ShowBasePage("CloseUpPage");
        }
        else
        {
            MonoSingleton<PageController>.inst.ShowBasePage("MainPage");
        }
    }

    public bool IsCloseUp
    {
        get;
        private set;
    }

    private void Play(bool forward)
    {
        if (forward)
        {
            iTween.MoveTo(camera3d.gameObject, iTween.Hash("position", new Vector3(0, 0, 110),
                "time", 1.0f, "islocal", true));
        }
        else
        {

            iTween.MoveTo(camera3d.gameObject, iTween.Hash("position", new Vector3(0, 0, 0),
                "time", 1.0f, "islocal", true));
        }

    }

    public override void Release()
    {
        ExtFingerGestures.OnDoubleTapEvt -= OnDoubleTapEvt;
    }
}
