using UnityEngine;

/// <summary>
/// What the battle HUD's controls do: the speed buttons become "UpSpeedAction"/"DownSpeedAction"
/// (pressed or released) for the player's plane, and special-move sounds play here.
/// </summary>
public class FightOperateController : MonoBehaviour
{
    private static FightOperateController _instance;

    public static FightOperateController Inst
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<FightOperateController>();
                if (_instance == null)
                {
                    _instance = new GameObject("FightOperateController").AddComponent<FightOperateController>();
                }
            }
            return _instance;
        }
    }

    private GameObject player;
    private AudioSource audioSource;

    void Awake()
    {
        _instance = this;
        audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.playOnAwake = false;
    }

    /// <summary>
    /// The local player's plane, which the controls operate.
    /// </summary>
    public void SetPlayer(GameObject player)
    {
        this.player = player;
    }

    public void SpeedingUp()
    {
        Messenger<bool>.Broadcast("UpSpeedAction", true);
    }

    public void CanncelSpeedingUp()
    {
        Messenger<bool>.Broadcast("UpSpeedAction", false);
    }

    public void SpeedingDown()
    {
        Messenger<bool>.Broadcast("DownSpeedAction", true);
    }

    public void CancelSpeedingDown()
    {
        Messenger<bool>.Broadcast("DownSpeedAction", false);
    }

    /// <summary>
    /// Plays Resources/Audio/&lt;clipName&gt; unless sound is switched off in the settings.
    /// </summary>
    public void PlaySpecialMoveAudioClip(string clipName)
    {
        if (!MonoSingleton<LocalSettingManager>.inst.SoundOn)
        {
            return;
        }
        audioSource.clip = Resources.Load<AudioClip>("Audio/" + clipName);
        audioSource.Play();
    }
}
