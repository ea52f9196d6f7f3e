using UnityEngine;

/// <summary>
/// The battle's cameras: the player's main camera, the HUD camera, the movie camera and a
/// temporary one. Exactly one of main, movie and temp renders at a time: CurrentCamera.
/// </summary>
public class CameraManager : MonoBehaviourSingleton<CameraManager>
{
    /// <summary>
    /// Clip planes and field of view of the battle cameras.
    /// </summary>
    public static float normalFieldView = 60f;
    public static float farClipPlane = 15000f;
    public static float nearClipPlane = 1f;

    public Camera mainCamera;
    public Camera HUDCamera;
    public Camera movieCamera;
    public Camera tempCamera;
    /// <summary>
    /// Renders the scene until the level is ready; ClearFirstRenderCamera removes it.
    /// </summary>
    public Camera firstRenderCamera;

    private Camera currentCamera;

    public Camera CurrentCamera
    {
        get { return currentCamera; }
    }

    public override void Init()
    {
        if (mainCamera == null)
        {
            mainCamera = Camera.main;
        }
        currentCamera = mainCamera;
    }

    /// <summary>
    /// Makes cam the rendering camera and switches the other scene cameras off; the HUD camera is
    /// left alone.
    /// </summary>
    public void ChangToCamera(Camera cam)
    {
        SwitchOff(mainCamera, cam);
        SwitchOff(movieCamera, cam);
        SwitchOff(tempCamera, cam);
        if (cam != null)
        {
            cam.enabled = true;
        }
        currentCamera = cam;
    }

    public void ShowMovieCamera()
    {
        ChangToCamera(movieCamera);
    }

    public void UnShowMovieCamera()
    {
        ChangToCamera(mainCamera);
    }

    public void ClearFirstRenderCamera()
    {
        if (firstRenderCamera != null)
        {
            Destroy(firstRenderCamera.gameObject);
            firstRenderCamera = null;
        }
    }

    private static void SwitchOff(Camera cam, Camera keep)
    {
        if (cam != null && cam != keep)
        {
            cam.enabled = false;
        }
    }
}
