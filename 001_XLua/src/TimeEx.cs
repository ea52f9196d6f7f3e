using UnityEngine;

/// <summary>
/// Game-wide time control.
/// </summary>
public static class TimeEx
{
    /// <summary>
    /// Lets time run at normal speed again after a pause.
    /// </summary>
    public static void ResumeTime()
    {
        Time.timeScale = 1f;
    }
}
