using UnityEngine;

/// <summary>
/// The battle HUD: the fight clock, the wave (or naval subtask) counter, the naval subtask timer
/// with its warnings, and whether the HUD is shown. Wave changes are logged, as the HUD shows
/// them.
/// </summary>
public class HUDPageLogic : MonoSingleton<HUDPageLogic>
{
    public float Time { get; private set; }
    public int Wave { get; private set; }
    /// <summary>
    /// 0 when the mode has no last wave (survival).
    /// </summary>
    public int MaxWave { get; private set; }
    public float NavalBattleFightTime { get; private set; }
    public Color NavalBattleFightTimeColor { get; private set; }
    public bool NavalBattleFightStatusVisible { get; private set; }
    public float WarnTime { get; private set; }
    public bool WarnTimeVisible { get; private set; }
    public bool Visible { get; private set; }

    void Awake()
    {
        Visible = true;
    }

    public void UpdateTime(float time)
    {
        Time = time;
    }

    public void UpdateWave(int wave, int maxWave)
    {
        Wave = wave;
        MaxWave = maxWave;
        MyDebug.Debug.Log("[HUD] wave " + wave + "/" + maxWave);
    }

    public void UpdateWave(int wave)
    {
        Wave = wave;
        MaxWave = 0;
        MyDebug.Debug.Log("[HUD] wave " + wave);
    }

    public void UpdateNavalBattleFightTime(float time)
    {
        UpdateNavalBattleFightTime(time, Color.white);
    }

    public void UpdateNavalBattleFightTime(float time, Color color)
    {
        NavalBattleFightTime = time;
        NavalBattleFightTimeColor = color;
    }

    public void HideNavalBattleFightStatus(bool hide)
    {
        NavalBattleFightStatusVisible = !hide;
    }

    /// <summary>
    /// Shows a time warning ("time seconds left"); it hides itself after duration seconds unless
    /// autoHide is false.
    /// </summary>
    public void WarningTime(float time, bool autoHide, float duration)
    {
        WarnTime = time;
        WarnTimeVisible = true;
        MyDebug.Debug.Log("[HUD] " + time + " s left");
        CancelInvoke("HideWaringTime");
        if (autoHide)
        {
            Invoke("HideWaringTime", duration);
        }
    }

    public void HideWaringTime()
    {
        WarnTimeVisible = false;
    }

    /// <summary>
    /// Hides the HUD at once, without its slide-out.
    /// </summary>
    public void HidePanelWithoutMovement()
    {
        Visible = false;
    }

    public void BringIn()
    {
        Visible = true;
    }

    public void BringOut()
    {
        Visible = false;
    }
}
