/*
 * Plays every clip of this GameObject's legacy Animation one after another, in the component's
 * enumeration order, and broadcasts "MovieEnd" once the last one stops. Init collects the clip
 * names and starts the first; with autoRun set, Start calls it.
 */
using UnityEngine;
using MyGameDefine;
using System.Collections.Generic;
using MyDebug;

public class MovieAnimationEvent : MonoBehaviour
{
    private bool lastFrameIsPlaying = false;
    int index = 0;
    public bool autoRun=false;
    List<string> clipNames = new List<string>();
    
    void Start()
    {
        if (autoRun)
        {
            Init();
        }
    }

    public void Init()
    {
        index = 0;
        clipNames = new List<string>();
        foreach (AnimationState clip in animation) 
        {
            MyDebug.Debug.Log(clip.name);
            clipNames.Add(clip.name);
        }
        animation.Play(clipNames[0]);
    }

    void Update()
    {
        if (!animation)
            return;

        // True only on the first frame after playback stops, so each clip end advances index once;
        // the next clip is queued with PlayNow.
        if (!animation.isPlaying && lastFrameIsPlaying)
        {
            index++;
            if (index < clipNames.Count)
            {
                //不能与Messager发送多次并发。这样会认为多个Message。
                    animation.PlayQueued(clipNames[index], QueueMode.PlayNow);
            }
            else
            {
                AnimationEnd();
            }
        }
        lastFrameIsPlaying = animation.isPlaying;
    }

    public void AnimationEnd() 
    {
        //发送MovieEnd 消息，播放回  跑动画
        Messenger.Broadcast("MovieEnd");
    }

}
