using UnityEngine;

/// <summary>
/// The player's own options on this device (control mode, inverted pitch, DFM, chat token), kept in
/// PlayerPrefs under "LocalUserProfile_" keys.
/// </summary>
public class LocalUserProfileManager : MonoSingleton<LocalUserProfileManager>
{
    private const string KeyPrefix = "LocalUserProfile_";

    /// <summary>
    /// True when the player steers with the on-screen stick (ControlType.JOYSTICK) instead of
    /// tilting the device.
    /// </summary>
    public bool IsControlPad
    {
        get { return GetInt("ControlType", (int)ControlType.ACCELERATION) == (int)ControlType.JOYSTICK; }
        set { SetInt("ControlType", (int)(value ? ControlType.JOYSTICK : ControlType.ACCELERATION)); }
    }

    public bool IsRevertY
    {
        get { return GetInt("RevertY", 0) != 0; }
        set { SetInt("RevertY", value ? 1 : 0); }
    }

    public bool IsOpenDFM
    {
        get { return GetInt("OpenDFM", 0) != 0; }
        set { SetInt("OpenDFM", value ? 1 : 0); }
    }

    /// <summary>
    /// The RongCloud chat token the game server gave (Save writes it to disk).
    /// </summary>
    public string Token
    {
        get { return PlayerPrefs.GetString(KeyPrefix + "Token", ""); }
        set { PlayerPrefs.SetString(KeyPrefix + "Token", value); }
    }

    public void Save()
    {
        PlayerPrefs.Save();
    }

    public void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(KeyPrefix + key, value);
    }

    private int GetInt(string key, int defaultValue)
    {
        return PlayerPrefs.GetInt(KeyPrefix + key, defaultValue);
    }
}
