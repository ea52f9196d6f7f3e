using UnityEngine;

/// <summary>
/// Clocks the game reads where game time would be wrong (it stops while the app is paused).
/// </summary>
public static class TimeHelper
{
    /// <summary>
    /// Real seconds since the app started, running on while it is in the background.
    /// </summary>
    public static float realtimeSinceStartup
    {
        get { return Time.realtimeSinceStartup; }
    }
}
