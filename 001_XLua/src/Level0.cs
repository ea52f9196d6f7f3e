/*
 * First scene: binds a LoadingModel to the view, applies device settings and resets cached content
 * when the stored version differs from the configured one. Start then checks permissions and an id
 * check before showing progress, waiting for ObbManager.DownloadOBB and loading Level1. When
 * permissions are missing, Start stops and sets requestForPermission. A later resume from pause,
 * or onRequestPermissionsResult, then runs Start again from the top. The loading progress reached
 * here is handed to Level1 through SGData.
 */
using System.Collections;
using MyDebug;
using UnityEngine;
using VL;
using Debug = MyDebug.Debug;

public class Level0 : MonoBehaviour
{
    public NguiRootContext View;
    private LoadingModel loadingModel;

    private bool requestForPermission = false;

    void Awake()
    {
        LevelManager.SetCurrentLevel(this.GetType().Name);
        loadingModel = new LoadingModel();
        View.SetContext(loadingModel);

        TimeEx.ResumeTime();
        Application.targetFrameRate = 30;
        Application.backgroundLoadingPriority = ThreadPriority.High;
        Screen.sleepTimeout = SleepTimeout.SystemSetting;
        // Quits when Unity reports the build as not genuine; the check runs only where the
        // platform supports it.
        if (Application.genuineCheckAvailable && !Application.genuine)
            Application.Quit();
        Debug.Log(QualitySettings.names[QualitySettings.GetQualityLevel()]);

        PlatformToolsBinding.CheckDllConsistency();

        DetectVersion();

        Identifys.UnSetId();
    }

    private void DetectVersion()
    {
        // Both branches do the same reset. It is skipped only when the stored version equals the
        // configured one, so a first launch always clears Unity's download cache and the
        // UpdateList key.
        if (PlayerPrefs.HasKey("Version"))
        {
            string storedVersion = PlayerPrefs.GetString("Version");
            if (storedVersion != MonoSingleton<GameConfigManager>.inst.Config.CurrentConfig.version)
            {
                Caching.CleanCache();

                if (PlayerPrefs.HasKey("UpdateList"))
                    PlayerPrefs.DeleteKey("UpdateList");

                PlayerPrefs.SetString("Version",
                    MonoSingleton<GameConfigManager>.inst.Config.CurrentConfig.version);
                PlayerPrefs.Save();
            }
        }
        else
        {
            Caching.CleanCache();
            if (PlayerPrefs.HasKey("UpdateList"))
                PlayerPrefs.DeleteKey("UpdateList");

            PlayerPrefs.SetString("Version",
                MonoSingleton<GameConfigManager>.inst.Config.CurrentConfig.version);
            PlayerPrefs.Save();
        }
    }

    IEnumerator Start()
    {
        loadingModel.SetLoading(MonoSingleton<GameConfigManager>.inst.Config, "Loading");
        if (!PlatformToolsBinding.CheckPermissions())
        {
            requestForPermission = true;
            // The button only asks for permissions; the flow continues when Start is entered
            // again.
            DialogPage.Show("Tip", "-40099", "OK", () => { PlatformToolsBinding.GrantPermissions(); }, iTween.Hash("block", true));
            yield break;
        }
        else
        {
            requestForPermission = false;
        }

        bool needRestart = Identifys.CheckId();
        if (needRestart)
        {
            DialogPage.Show("Tip", "RestartApp", "Reboot", () => { PlatformToolsBinding.Restart(); }, iTween.Hash("block", true));
            yield break;
        }

        yield return new WaitForSeconds(0.25f);

        yield return StartCoroutine(VL.Utils.LoadingProgressEffect(loadingModel, 0.25f, 0.3f));
        float startTime = Time.time;
        yield return StartCoroutine(ObbManager.DownloadOBB());
        // When DownloadOBB returns in under one second of game time, one more progress effect runs
        // before the scene is left.
        if (Time.time - startTime < 1f)
            yield return StartCoroutine(VL.Utils.LoadingProgressEffect(loadingModel, 0.2f, 0.2f));

        // Level1 reads this key in its Start and uses it only if it is a float.
        SGData.Put("Level0LoadingProgress", loadingModel.LoadingProgress, SGData.DataScope.Game);
        Application.LoadLevel("Level1");
    }

    void onRequestPermissionsResult()
    {
        StartCoroutine(Start());
    }

    void OnApplicationPause(bool pause)
    {
        UnityEngine.Debug.Log(string.Format("pause : {0}, requestForPermission : {1}", pause, requestForPermission));
        // Only a resume while a permission request is pending restarts Start.
        if (!pause && requestForPermission)
            StartCoroutine(Start());
    }
}
