using System;
using UnityEngine;

/// <summary>
/// The drama text page: shows one line of drama at a time, for the info text's fade-in, sustain
/// and fade-out, then calls back as it fades out.
/// </summary>
public class DramaPageMgr : MonoSingleton<DramaPageMgr>
{
    private Action onFadeout;

    public static DramaPageMgr Inst
    {
        get { return inst; }
    }

    public bool IsPlaying { get; private set; }
    public string Msg { get; private set; }

    public void ShowMsg(string msg, Action onFadeout, Action onTapSkip, bool skippable)
    {
        Msg = msg;
        this.onFadeout = onFadeout;
        IsPlaying = true;
        MyDebug.Debug.Log("[drama] " + msg);
        GameEtcCfgMgr cfg = DataMgrSingleton<GameEtcCfgMgr>.Inst;
        CancelInvoke("Fadeout");
        Invoke("Fadeout", cfg.TimeInfoFadein + cfg.TimeInfoSustain + cfg.TimeInfoFadeout);
    }

    private void Fadeout()
    {
        IsPlaying = false;
        if (onFadeout != null)
        {
            onFadeout();
        }
    }
}
