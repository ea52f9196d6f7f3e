using UnityEngine;

/// <summary>
/// The battle's on-screen messages. The autopilot notice stays up from ShowAutoPilotInfo until
/// DismissAutoPilotInfo; it is logged when it appears or changes.
/// </summary>
public class TextManager : MonoSingleton<TextManager>
{
    private string autoPilotInfo;

    /// <summary>
    /// The autopilot notice on screen, or null when none is shown.
    /// </summary>
    public string AutoPilotInfo
    {
        get { return autoPilotInfo; }
    }

    public void ShowAutoPilotInfo(string text)
    {
        if (autoPilotInfo != text)
        {
            autoPilotInfo = text;
            MyDebug.Debug.Log("[HUD] " + text);
        }
    }

    public void DismissAutoPilotInfo()
    {
        autoPilotInfo = null;
    }
}
