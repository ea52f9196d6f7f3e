using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sounds of the battle units: clips under Resources/Audio by key, played where they happen or on the UI, at the
/// volume Config/AudioVolume gives the key (1 when it gives none), and only while sound is on.
/// </summary>
public static class UnitsAudioHelper
{
    private static Dictionary<string, float> volumes;

    public static AudioClip GetAudioClip(string key)
    {
        return MonoSingleton<ResourcePool>.inst.LoadResource("Audio/" + key) as AudioClip;
    }

    public static float GetAudioVolume(string key)
    {
        if (volumes == null)
        {
            volumes = ConfigDataHelper.ReadJson<Dictionary<string, float>>("AudioVolume") ?? new Dictionary<string, float>();
        }
        float volume;
        return volumes.TryGetValue(key, out volume) ? volume : 1f;
    }

    /// <summary>Plays the clip at a world position.</summary>
    public static void PlayClip(string key, Vector3 position)
    {
        if (MonoSingleton<LocalSettingManager>.inst.SoundOn)
        {
            AudioClip clip = GetAudioClip(key);
            if (clip != null)
            {
                AudioSource.PlayClipAtPoint(clip, position, GetAudioVolume(key));
            }
        }
    }

    /// <summary>Plays the clip at the listener, as a sound of the cockpit or HUD.</summary>
    public static void PlayeUIClip(string key)
    {
        PlayClip(key, MonoSingleton<AudioListenerInGame>.inst.transform.position);
    }
}
