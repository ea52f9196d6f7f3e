using UnityEngine;

/// <summary>
/// The screen orientation: the menus turn with the device between the two landscape sides; a battle
/// keeps the side it started on.
/// </summary>
public class ScreenAutoRotateManager : MonoSingleton<ScreenAutoRotateManager>
{
    public void AutoRotateScreenOrientation()
    {
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.orientation = ScreenOrientation.AutoRotation;
    }

    public void FixedScreenOrientation()
    {
        Screen.orientation = Input.deviceOrientation == DeviceOrientation.LandscapeRight ? ScreenOrientation.LandscapeRight : ScreenOrientation.LandscapeLeft;
    }
}
