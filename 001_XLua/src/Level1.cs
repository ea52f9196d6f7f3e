/*
 * Second scene: a singleton that waits for SDKInit.inited, sends the channel login request, and
 * then waits for the UserProfileUpdated message before loading the next scene. Init registers the
 * listener and Release removes it, so the two must stay paired. The first profile update submits
 * user data, disables the component and starts DelayLoad. DelayLoad loads Level2 behind a progress
 * bar once the LearnFight tutorial stage is complete, or hands over to the tutorial otherwise.
 */
using System.Collections;
using MyDebug;
using UnityEngine;
using VL;
using Debug = MyDebug.Debug;

public class Level1 : MonoBehaviourSingleton<Level1>
{
	public NguiRootContext View;

	private LoadingModel loadingModel;
	public override void Init()
	{
        LevelManager.SetCurrentLevel(this.GetType().Name);
        Messenger.AddListener("UserProfileUpdated", UserProfileUpdated);

		loadingModel = new LoadingModel();
		View.SetContext(loadingModel);
        TimeEx.ResumeTime();
    }

    public override void Release()
	{
        Messenger.RemoveListener("UserProfileUpdated", UserProfileUpdated);
    }

    IEnumerator Start()
    {
		loadingModel.SetLoading(MonoSingleton<GameConfigManager>.inst.Config, "Loading");
        // Checked at each frame end; nothing below runs until the SDK reports it is ready.
        while (!SDKInit.inited)
        {
            yield return new WaitForEndOfFrame();
        }

        Login();

        try
        {
            // Reads the value Level0 put; any exception here is swallowed and the bar keeps its
            // current value.
            var storedProgress = SGData.Pop("Level0LoadingProgress", SGData.DataScope.Game);
            if (storedProgress != null && storedProgress is float)
            {
                loadingModel.LoadingProgress = (float)storedProgress;
            }
        }
        catch
        {
        }
    }

    public void Login()
    {
        Connect();
    }


    private void Connect()
    {
        MonoSingleton<VideoAd>.inst.Init();
        MonoSingleton<PointsWall>.inst.Init();
        MonoSingleton<Server>.inst.LoadRPCData();
        MonoSingleton<Client>.inst.RequestWithoutMask("LoginWithChannel", MonoBehaviourSingleton<ChannelManager>.inst.GetChannelId(), MonoBehaviourSingleton<LanguageManager>.inst.Language.ToString(), Signature.GetPublicKey());
    }

    private void UserProfileUpdated()
    {
        // enabled works as a one-shot guard: it is cleared below, so further UserProfileUpdated
        // messages are ignored, while the coroutine started afterwards keeps running.
        if (enabled == false) return;
        RoleDataManager.SubmitUserData();//提交昵称头像ID等相关数据

        enabled = false;

        StartCoroutine(DelayLoad());
    }

    IEnumerator DelayLoad()
    {
        loadingModel.LoadingText = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Loading");
        if (TutorialMgr.Inst.IsComplete(TutorialStage.LearnFight))
        {
            MonoSingleton<BGMController>.inst.PlayMainMenuMusic();
            MonoSingleton<SensitiveWordManager>.inst.Init();
            MonoSingleton<NameManager>.inst.Init();

            yield return StartCoroutine(VL.Utils.LoadingProgressEffect(loadingModel, 0.3f, 0.25f));
            float initProgress = loadingModel.LoadingProgress;
            float delta = 1f - initProgress;
            AsyncOperation loadingAsync = Application.LoadLevelAsync("Level2");
            // With activation held back, Unity stops reporting progress at 0.9, which is why the
            // loop below waits for 0.9 rather than 1.
            loadingAsync.allowSceneActivation = false;
            while (loadingAsync.progress < 0.9f)
            {
                // Maps load progress onto the bar's remaining range: starting at 0.4 with load
                // progress 0.5 gives 0.4 + 0.6 * 0.5 = 0.7.
                float toProgress = initProgress + delta * loadingAsync.progress;
                float curProgress = loadingModel.LoadingProgress;
                // The bar moves towards the target by one unit per second of frame time and never
                // goes past it.
                while (curProgress < toProgress)
                {
                    float deltaTime = Time.deltaTime;
                    curProgress += deltaTime;
                    if (curProgress > toProgress)
                    {
                        curProgress = toProgress;
                    }
                    loadingModel.LoadingProgress = curProgress;
                    yield return null;
                }
                loadingModel.LoadingProgress = toProgress;
                yield return null;
            }

            // After loading reaches 0.9, the bar fills to 1 at the same rate before the scene is
            // allowed to activate.
            while (loadingModel.LoadingProgress < 1f)
            {
                loadingModel.LoadingProgress += Time.deltaTime;
                yield return null;
            }

            loadingModel.LoadingProgress = 1f;
            loadingAsync.allowSceneActivation = true;
        }
        else
        {
            Debug.LogWarning("fresh user ,learn how to fight now!");
            // Tutorial path: no scene is loaded from here.
            TutorialMgr.Inst.LearnHowToFight();
            yield break;
        }
    }
}
