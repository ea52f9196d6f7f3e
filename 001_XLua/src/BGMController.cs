using System.Collections;
using UnityEngine;

/// <summary>
/// The background music: one looping track at a time, from Resources/Music/&lt;name&gt;, muted while
/// the player has music switched off ("SwitchMusic").
/// </summary>
public class BGMController : MonoSingleton<BGMController>
{
    private AudioSource source;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        source = gameObject.AddComponent<AudioSource>();
        source.loop = true;
        source.mute = !MonoSingleton<LocalSettingManager>.inst.MusicOn;
        Messenger<bool>.AddListener("SwitchMusic", SwitchMusic);
    }

    public override void Release()
    {
        Messenger<bool>.RemoveListener("SwitchMusic", SwitchMusic);
    }

    public void PlayMainMenuMusic()
    {
        PlayMusic("MainMenuMusic");
    }

    public void PlayInGameMusic()
    {
        PlayMusic("InGameMusic");
    }

    /// <summary>
    /// A track already playing goes on; another one starts at full volume.
    /// </summary>
    public void PlayMusic(string name)
    {
        StopAllCoroutines();
        source.volume = 1f;
        AudioClip clip = Resources.Load<AudioClip>("Music/" + name);
        if (source.clip == clip && source.isPlaying)
        {
            return;
        }
        source.clip = clip;
        source.Play();
    }

    /// <summary>
    /// Lowers the volume to silence over one second, then stops.
    /// </summary>
    public void FadeOut()
    {
        StopAllCoroutines();
        StartCoroutine(FadingOut());
    }

    private IEnumerator FadingOut()
    {
        while (source.volume > 0f)
        {
            source.volume = Mathf.Max(0f, source.volume - Time.deltaTime);
            yield return null;
        }
        source.Stop();
    }

    private void SwitchMusic(bool on)
    {
        source.mute = !on;
    }
}
