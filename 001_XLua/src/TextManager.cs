using UnityEngine;

/// <summary>
/// The battle's on-screen messages. The autopilot notice stays up from ShowAutoPilotInfo until
/// DismissAutoPilotInfo; it is logged when it appears or changes. The mission's messages (game
/// info, task, boss, reward and title) are logged as they are shown.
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

    public void ShowGameInfo(string text)
    {
        MyDebug.Debug.Log("[text] " + text);
    }

    public void ShowTaskInfo(string text)
    {
        MyDebug.Debug.Log("[task] " + text);
    }

    public void ShowBossText(string bossName)
    {
        MyDebug.Debug.Log("[boss] " + bossName);
    }

    /// <summary>
    /// A reward for a kill, e.g. ("xp", 20) shows "+20 xp".
    /// </summary>
    public void ShowRewardInfo(string kind, int amount)
    {
        MyDebug.Debug.Log("[reward] +" + amount + " " + kind);
    }

    public void ShowNavalBattleTitle(string title)
    {
        MyDebug.Debug.Log("[title] " + title);
    }

    /// <summary>Whether the missile warning is on screen (it shows for the interval between two warning beeps).</summary>
    public bool MissileWarningShown
    {
        get { return Time.time < missileWarningEnd; }
    }

    private float missileWarningEnd = float.MinValue;

    /// <summary>The damage an aerobatic move took off a missile hit.</summary>
    public void ShowReduceDamge(string text)
    {
        MyDebug.Debug.Log("[HUD] " + text);
    }

    public void ShowMissileWarning(float duration)
    {
        missileWarningEnd = Time.time + duration;
    }
}
