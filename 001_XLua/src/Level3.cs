/*
 * Loading scene between the menu and a battle, choosing its path by Utils.NextLevel. Both paths
 * first stop menu content and release battle pools. The Level2 path restores menu settings, fills
 * the bar and loads Level2 normally. The Level4 path switches to battle settings, loads Level4
 * additively, and waits for the terrain and for the PlayerInit message. It then tears down its own
 * view and object and sets Level4.LevelFullLoaded so Level4 can finish its cleanup. A NextLevel of
 * any other value loads nothing.
 */
using System.Collections;
using MyDebug;
using PureMVC.Interfaces;
using UnityEngine;
using VL;

public class Level3 : MonoBehaviour
{
    public NguiRootContext View;

    private LoadingModel loadingModel;
    private bool isPlayerInit = false;
    void Awake()
    {
        LevelManager.SetCurrentLevel(this.GetType().Name);
        loadingModel = new LoadingModel();
        View.SetContext(loadingModel);
        Messenger<GameObject>.AddListener("PlayerInit", PlayerInit);
    }

    void OnDestroy()
    {
        Messenger<GameObject>.RemoveListener("PlayerInit", PlayerInit);
    }

    IEnumerator Start()
    {
        loadingModel.SetLoading(MonoSingleton<GameConfigManager>.inst.Config, "Loading");

        MonoSingleton<BGMController>.inst.FadeOut();
        MonoSingleton<TerrainManager>.inst.InactiveAllTerrainMainPart();
        MonoSingleton<PoolManager>.inst.ReleasePoolInBattle();

        MonoSingleton<PoolManager>.inst.UnspawnObjectPoolWhenLeaveBattlefield();
        if (Utils.NextLevel == "Level2")
        {
            MonoSingleton<ScreenAutoRotateManager>.inst.AutoRotateScreenOrientation();
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
            Application.targetFrameRate = 30;
            MonoSingleton<BGMController>.inst.PlayMainMenuMusic();
            MonoSingleton<PhotonMatchingManager>.inst.Disconnect();

            // Adding frame time at each frame end fills the bar in about one second from 0, and
            // the loop stops once the bar exceeds 1.
            while (loadingModel.LoadingProgress <= 1)
            {
                loadingModel.LoadingProgress += Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }

            Application.LoadLevel("Level2");
        }
        else if (Utils.NextLevel == "Level4")
        {
            MonoSingleton<ScreenAutoRotateManager>.inst.FixedScreenOrientation();
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            Singleton<FPSController>.inst.SetBattleFPS();
            // Photon stops dispatching incoming messages here; only the PvP branch below turns
            // dispatching back on, once PvpController exists.
            PhotonNetwork.isMessageQueueRunning = false;

            while (loadingModel.LoadingProgress <= 0.4f)
            {
                loadingModel.LoadingProgress += Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }

            AsyncOperation loadingAsync = Application.LoadLevelAdditiveAsync("Level4");

            yield return loadingAsync;
            MonoSingleton<PoolManager>.inst.CreatePoolInBattle();
            // Waits for both terrain and player, but gives up the wait when a PvP game is already
            // over; meanwhile the bar grows by 0.2 per second and is capped at 0.8.
            while ((!MonoSingleton<TerrainManager>.inst.IsTerrainLoaded || !isPlayerInit) && !(MonoSingleton<BeforeGameInfo>.inst.PvpMode && BattleManager.IsGameOver))
            {
                loadingModel.LoadingProgress = Mathf.Clamp(loadingModel.LoadingProgress + Time.deltaTime * 0.2f, 0f, 0.8f);

                yield return null;
            }

            while (loadingModel.LoadingProgress <= 1)
            {
                loadingModel.LoadingProgress += Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }

            MonoSingleton<TerrainManager>.inst.ActiveCurrentTerrainMainPart();
            if (MonoSingleton<BeforeGameInfo>.inst.PvpMode)
            {
                while (!PvpController.Exist)
                    yield return null;
                PhotonNetwork.isMessageQueueRunning = true;
            }

            MonoSingleton<FadeControl>.inst.SetToBlack();
            MonoSingleton<BGMController>.inst.PlayInGameMusic();

            Destroy(View.gameObject);
            View = null;
            loadingModel = null;

            yield return new WaitForEndOfFrame();

            // Set after this scene's view is destroyed; Level4 waits on this flag before unloading
            // unused assets.
            MonoSingleton<Level4>.inst.LevelFullLoaded = true;
            Destroy(gameObject);
        }
    }

    void PlayerInit(GameObject obj)
    {
        isPlayerInit = true;
    }
}
