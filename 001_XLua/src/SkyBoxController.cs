using UnityEngine;

/// <summary>
/// Keeps the sky drawn by whichever cameras are on: Refresh gives every enabled camera the sky material.
/// </summary>
public class SkyBoxController : MonoSingleton<SkyBoxController>
{
    public Material skyMaterial;

    public void Refresh()
    {
        foreach (Camera cam in Camera.allCameras)
        {
            if (!cam.enabled)
            {
                continue;
            }
            Skybox sky = cam.GetComponent<Skybox>() ?? cam.gameObject.AddComponent<Skybox>();
            sky.material = skyMaterial;
        }
    }
}
