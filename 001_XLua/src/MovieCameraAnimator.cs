using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays a queue of drama camera clips (Resources/MovieCamera/&lt;clip&gt;), one per PlayNext. A
/// clip puts the battle in a movie, asks for its drama text as it starts ("DramaAnimEvt"
/// StartDisplayMsg), and when it ends or is skipped sends "MovieCameraAnimFinishClip".
/// </summary>
public class MovieCameraAnimator : MonoSingleton<MovieCameraAnimator>
{
    private Queue<string> animQueue = new Queue<string>();

    public static MovieCameraAnimator Inst
    {
        get { return inst; }
    }

    public bool IsPlaying { get; private set; }

    public void PrepareAnimQueue(List<string> clipNames)
    {
        animQueue = new Queue<string>(clipNames);
    }

    public bool HasNext()
    {
        return animQueue.Count > 0;
    }

    public void PlayNext()
    {
        string clipName = animQueue.Dequeue();
        AnimationClip clip = Resources.Load<AnimationClip>("MovieCamera/" + clipName);
        IsPlaying = true;
        BattleManager.Inst.isInMovie = true;
        Invoke("FinishClip", clip != null ? clip.length : 0f);
        Messenger<DramaAnimEvtType>.Broadcast("DramaAnimEvt", DramaAnimEvtType.StartDisplayMsg);
    }

    public void Skip()
    {
        CancelInvoke("FinishClip");
        FinishClip();
    }

    private void FinishClip()
    {
        IsPlaying = false;
        BattleManager.Inst.isInMovie = false;
        Messenger.Broadcast("MovieCameraAnimFinishClip");
    }
}
