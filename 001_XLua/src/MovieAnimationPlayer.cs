using UnityEngine;
using MyGameDefine;
using System.Collections.Generic;
using MyDebug;

/// <summary>
/// 外部调用播放的途径
/// MovieAnimationPlayer.inst.Init(movieInfos);
/// </summary>
public class MovieAnimationPlayer : MonoSingleton<MovieAnimationPlayer>
{
    public MovieInfo[] movieInfos;

    private bool lastFrameIsPlaying = false;
    int index = 0;
    List<string> clipNames = new List<string>();
    // The Animation added to the movie camera in Init: the clips are added to it and played on it.
    Animation movieAnimation;

    void Start()
    {
        
    }

    /// <summary>
    /// Acts on the frame the movie camera's Animation stops. It queues the next clip, or ends the
    /// movie after the last one.
    /// </summary>
    void Update()
    {
        if (!movieAnimation)
            return;

        if (!movieAnimation.isPlaying && lastFrameIsPlaying)
        {
            index++;
            if (index < clipNames.Count)
            {
                //不能与Messager发送多次并发。这样会认为多个Message。
                Play(index);
            }
            else
            {
                AnimationEnd();
            }
        }
        lastFrameIsPlaying = movieAnimation.isPlaying;
    }

    /// <summary>
    ///播放动画
    /// </summary>
    /// <param name="movieInfos">Movie infos.</param>
    public bool Init(MovieInfo[] movieInfos)
    {
        // Entries after the first null are ignored. A null first entry starts nothing and returns
        // false.
        index = 0;
        this.movieInfos = movieInfos;
        if (movieInfos[0] == null)
        {
            return false;
        }
        //加载相机动画
        if (MonoBehaviourSingleton<CameraManager>.inst.movieCamera.gameObject.animation != null)
        {
            Destroy(movieAnimation);
        }
        movieAnimation = MonoBehaviourSingleton<CameraManager>.inst.movieCamera.gameObject.AddComponent<Animation>();

        //得到动画固定的名称
        clipNames = new List<string>();
        for (int i = 0; i < movieInfos.Length; i++)
        {
            if (movieInfos[i] == null)
                break;
            // The resource path is "Animations/" plus the MovieType name, e.g. MovieType.none
            // loads "Animations/none".
            AnimationClip clip = Resources.Load("Animations/" + movieInfos[i].movieType) as AnimationClip;
            movieAnimation.AddClip(clip, clip.name);
            clipNames.Add(clip.name);
        }

        Play(0);
        return true;
    }


    /// <summary>
    /// 主要用来播放动画
    /// </summary>
    public void Play(int index)
    {   
        //让摄影机坐标系一用附着一个transform对象上面，让摄影机跟随该对象作相应的位置变换.
        //摄影机摆设在挂载的父节点容器下面。让其跟着父节点作相应的变化。而不需要作位移计算。
        MonoBehaviourSingleton<CameraManager>.inst.movieCamera.transform.parent =movieInfos[index].parentTrans;

        // none keeps the movie camera hidden and any other type shows it. It is toggled only on
        // change, so the broadcasts in ShowMovieCamera fire once per switch.
        if(movieInfos[index].movieType==MovieType.none)
        {
            //使用主摄影机摆设到父节点处
            if (MonoBehaviourSingleton<CameraManager>.inst.movieCamera.enabled)
            {
                ShowMovieCamera(false);
            }

        }
        else
        {
            //使用特殊动画，激活特殊摄影机
            if (!MonoBehaviourSingleton<CameraManager>.inst.movieCamera.enabled)
            {
                ShowMovieCamera(true);
            }
        }

        // Set even when the movie camera is hidden, so every step counts as in-movie.
        MissionStateMachine.Inst.isInMovie = true;

        //强行播放第一帧
        if (index == 0)
        {
            // The first clip starts at once. Later clips replace the current one through
            // PlayQueued with PlayNow.
            movieAnimation.Play(clipNames[index]);
        }
        //需要播放后续，还是那就下一个动画作为播放的后续
        else
        { 
            movieAnimation.PlayQueued(clipNames[index], QueueMode.PlayNow);
        }

    }

    /// <summary>
    /// 播放结束
    /// </summary>
    public void AnimationEnd()
    {
        //清除动画，清除摄影机父节点，再让摄影机归零
        MonoBehaviourSingleton<CameraManager>.inst.movieCamera.transform.parent =null;
        Destroy(movieAnimation);
        // "MovieEnd" goes out first. Hiding the camera afterwards clears isInMovie and resumes
        // player movement and damage.
        Messenger.Broadcast("MovieEnd");
        ShowMovieCamera(false);
    }



    public override void Release()
    {
    }

    /// <summary>
    /// 播放电影模式下的设置
    /// </summary>
    public void EnableMovieCamera(bool enable, MovieInfo[] movieInfos )		    
	{
        if (enable)
        {
            // Only a true enable loads and plays clips. A false enable only hides the camera.
            if(Init(movieInfos))
            {
            }
        }
        else
        {
            ShowMovieCamera(enable);
        }
    }
    /// <summary>
    /// Every toggle refreshes the skybox and sets isInMovie. While the camera is shown, player
    /// movement and damage are paused.
    /// </summary>
    private void ShowMovieCamera(bool show)
    {
        if (show)
        {
            MonoBehaviourSingleton<CameraManager>.inst.ShowMovieCamera();
        }
        else
        {
            MonoBehaviourSingleton<CameraManager>.inst.UnShowMovieCamera();
        }

        MonoSingleton<SkyBoxController>.inst.Refresh();

        MissionStateMachine.Inst.isInMovie = show;

        //特殊动作的关闭事件
        Messenger<bool>.Broadcast("StopPlayer", show);

        // stop / start player response player hurt
        Messenger<bool>.Broadcast("PlayerApplyDamage", !show);
    }
}
