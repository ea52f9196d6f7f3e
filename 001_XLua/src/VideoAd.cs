using UnityEngine;

/// <summary>
/// Rewarded video ads. No ad network is linked into this build, so after Init no ad is ever ready.
/// </summary>
public class VideoAd : MonoSingleton<VideoAd>
{
    public void Init()
    {
        DontDestroyOnLoad(gameObject);
        MyDebug.Debug.Log("VideoAd Init: no ad network");
    }
}
