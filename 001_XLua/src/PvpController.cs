using UnityEngine;

/// <summary>
/// The online match's controller in the battle scene: whether the match is being fought, and the
/// match clock it puts on the HUD.
/// </summary>
public class PvpController : MonoBehaviour
{
    private static PvpController _inst;

    public static PvpController Inst
    {
        get { return _inst; }
    }

    public bool IsFighting { get; set; }

    void Awake()
    {
        _inst = this;
    }

    void OnDestroy()
    {
        if (_inst == this)
        {
            _inst = null;
        }
    }

    public void OnUpdateShowTime(float time)
    {
        MonoSingleton<HUDPageLogic>.inst.UpdateTime(time);
    }

    /// <summary>
    /// Whether an opponent's link lags (the copy of its plane has had no update for a while): the local side then
    /// judges its missiles' hits itself.
    /// </summary>
    public bool DelayAffectMissile()
    {
        foreach (PlaneTransformSync sync in FindObjectsOfType<PlaneTransformSync>())
        {
            if (sync.RemotePlaneDelaying)
            {
                return true;
            }
        }
        return false;
    }
}
