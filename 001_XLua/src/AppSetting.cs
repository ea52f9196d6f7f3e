/*
 * On Awake, keeps the screen awake, lets the app run in the background and sets the target frame
 * rate.
 */
using UnityEngine;

public class AppSetting: MonoBehaviour
{
    public int frame = 60;

    void Awake()
    {

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Application.runInBackground = true;
        SetTargetFrame(frame);
    }

    [RPC]
    public void SetTargetFrame(int frame) {
        Application.targetFrameRate = frame;
        // A client also asks the server through a legacy networking RPC to use the same rate.
        if (Network.isClient) {
            networkView.RPC("SetTargetFrame", RPCMode.Server, frame);
        }
    }
}
