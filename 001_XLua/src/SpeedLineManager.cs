using UnityEngine;

/// <summary>
/// The speed lines shown around the camera while the plane boosts; speedLines is the effect object
/// (the prefab sets it) and is shown only between BeginSpeedLine and StopSpeedLine.
/// </summary>
public class SpeedLineManager : MonoBehaviour
{
    public GameObject speedLines;

    private bool active;

    public bool isActive
    {
        get { return active; }
    }

    public void BeginSpeedLine()
    {
        active = true;
        if (speedLines != null)
        {
            speedLines.SetActive(true);
        }
        // SpeedingEffectEF sends the matching ShakeCameraEnd when the lines stop.
        Messenger<ShakeType>.Broadcast("ShakeCameraBegin", ShakeType.UpSpeed);
    }

    public void StopSpeedLine()
    {
        active = false;
        if (speedLines != null)
        {
            speedLines.SetActive(false);
        }
    }
}
