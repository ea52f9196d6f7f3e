using UnityEngine;

/// <summary>
/// Small helpers over the online battle tables.
/// </summary>
public static class MiscExtensions
{
    /// <summary>
    /// The time between two position updates of a plane whose owner has this ping: the gap of the
    /// first band the ping fits in, or of the last band above them all.
    /// </summary>
    public static float getSerializeviewGapByPing(this PhotonParamMgr param, int ping)
    {
        float gap = 0f;
        foreach (var band in param.SerializeViewGaps)
        {
            gap = band.Value;
            if (ping <= band.Key)
            {
                break;
            }
        }
        return gap;
    }

    /// <summary>Whether the object lies in front of the camera and inside its view (no camera: not in view).</summary>
    public static bool IsObjInCameraView(this Transform obj, Camera camera)
    {
        if (camera == null)
        {
            return false;
        }
        Vector3 viewport = camera.WorldToViewportPoint(obj.position);
        return viewport.z > 0 && viewport.x >= 0 && viewport.x <= 1 && viewport.y >= 0 && viewport.y <= 1;
    }
}
