using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using MiniJSON;

/// <summary>
/// Single game-wide settings (config "gameEtcCfg", a JSON object of setting name to value); each
/// setting is the field of the same name.
/// </summary>
public class GameEtcCfgMgr : DataMgrSingleton<GameEtcCfgMgr>
{
    /// <summary>
    /// Avatars 1 to this number can be chosen.
    /// </summary>
    public int OpenAvatarNum;
    /// <summary>
    /// Voice chat is left when a battle starts.
    /// </summary>
    public bool DisconnectInBattle;
    /// <summary>
    /// Diamonds for sharing a plane the first time.
    /// </summary>
    public int SharePlaneReward;
    /// <summary>
    /// Mission pacing, in seconds: the wait before the first wave and between waves, the start
    /// delay of a wave, when the mode's name is shown, and the fade-in, sustain and fade-out of
    /// the info and reward texts.
    /// </summary>
    public float FirstWaveWaitTime;
    public float WaveFixedWaitTime;
    public float WaveStartDelayTime;
    public float ShowGameModeDelay;
    public float TimeInfoFadein;
    public float TimeInfoSustain;
    public float TimeInfoFadeout;
    public float TimeRewardFadein;
    public float TimeRewardSustain;
    public float TimeRewardFadeout;
    /// <summary>
    /// Missile lock distances are scaled by this in online battles.
    /// </summary>
    public float PvpMissileLockDisScale = 1;

    protected override void LoadConfig()
    {
        Dictionary<string, object> settings = (Dictionary<string, object>)Json.Deserialize(ConfigDataHelper.ReadFileContent("gameEtcCfg"));
        foreach (KeyValuePair<string, object> setting in settings)
        {
            FieldInfo field = GetType().GetField(setting.Key);
            if (field != null)
            {
                field.SetValue(this, Convert.ChangeType(setting.Value, field.FieldType, CultureInfo.InvariantCulture));
            }
        }
    }
}
