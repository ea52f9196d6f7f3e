/*
 * Keeps the battle clock. Timing starts a once-a-second coroutine that counts gameTime up,
 * optionally against a limit, and derives displayTime as either the time left or the time elapsed.
 * PvP instead runs PvpTiming, which measures elapsed time from the Photon start time, or from the
 * local clock when offline or disconnected, and overwrites gameTime and displayTime each second.
 * The instance is reached through Inst, which finds or creates one on demand.
 */
using MyDebug;
using System.Collections;
using UnityEngine;

public class FightTimeMgr : MonoBehaviour
{
    // 游戏运行时间
    private float gameTime;
    // 定时器时间
    private float limitTime;
    // 显示时间
    private float displayTime;

    private bool timing;


    // 对战开始时Photon上的时间
    private double pvpBeginPhotonTime;
    // 对战开始时游戏的时间
    private float pvpBeginGameTime;

    // pvp本地时间
    private float pvpPassTimeLocal;
    // pvp经过的时间
    private float pvpPassTime;

    public float GameTime
    {
        get { return gameTime; }
    }

    public float DisplayTime
    {
        get { return displayTime; }
    }

    public float PvpPassTimeLocal
    {
        get { return pvpPassTimeLocal; }
    }

    public float PvpPassTime
    {
        get { return pvpPassTime; }
    }

    private static FightTimeMgr _instance;

    public static FightTimeMgr Inst
    {
		get 
		{ 
			// Looks for an existing component first and creates a GameObject only if the scene has
			// none; Awake also sets _instance, so the last component to wake wins, and OnDestroy
			// clears it.
			if (_instance == null)
			{
                _instance = FindObjectOfType(typeof(FightTimeMgr)) as FightTimeMgr;
                if (_instance == null)
				{
					GameObject obj = new GameObject("FightTimeMgr");
                    _instance = obj.AddComponent<FightTimeMgr>();
				}
			}
			
			return _instance; 
		} 
    }

    void Awake()
    {
        _instance = this;
    }

    void OnDestroy()
    {
        _instance = null;
    }

    /// <summary>
    /// 计时时间, 不限定计时时间
    /// </summary>
    public void Timing()
    {
        // A limit of -1 means no limit: IsTimeOut stays false and displayTime counts up.
        Timing(-1);
    }

    /// <summary>
    /// 计时时间
    /// </summary>
    public void Timing(float limitTime)
    {
        timing = true;
        this.limitTime = limitTime;
        // gameTime restarts at 0, and restarting the coroutine by name keeps a single counting
        // loop.
        this.gameTime = 0;

        CalcDisplayTime();

        StopCoroutine("Timing_Ienum");
        StartCoroutine("Timing_Ienum");
    }

    /// <summary>
    /// 计时时间, 刷新定时器
    /// </summary>
    public void ReTiming(float limitTime)
    {
        if (timing)
        {
            // The new limit is measured from now: at gameTime 30 with limitTime 20 it becomes 50;
            // the call is ignored when timing is off.
            this.limitTime = gameTime + limitTime;

            CalcDisplayTime();

            StopCoroutine("Timing_Ienum");
            StartCoroutine("Timing_Ienum");
        }
    }

    /// <summary>
    /// 对战开始时photon上的时间
    /// </summary>
    public void SetPvpBeginTime(double photonTime)
    {
        MyDebug.Debug.Log("SetPvpBeginTime<<<<" + photonTime);
        pvpBeginPhotonTime = photonTime;
        // The local start time is the fallback used when Photon is offline or disconnected.
        pvpBeginGameTime = Time.realtimeSinceStartup;

        StartCoroutine("PvpTiming");
    }

    /// <summary>
    /// 停止计时
    /// </summary>
    public void StopTiming()
    {
        timing = false;
    }

    /// <summary>
    /// 时间是否到了(必须开启定时器才有效)
    /// </summary>
    public bool IsTimeOut()
    {
        // False without a positive limit, so the unlimited Timing() never times out.
        if (limitTime > 0 && gameTime >= limitTime)
        {
            return true;
        }

        return false;
    }


    private IEnumerator Timing_Ienum()
    {
        // Each second is counted at its end; StopTiming only clears the flag, and the loop ends
        // at the next tick without counting.
        while (timing)
        {
            // WaitForSeconds uses scaled time, and seconds spent while BattleManager.isInMovie is
            // set are not counted.
            yield return new WaitForSeconds(1f);
            if (!timing)
                break;
            if(BattleManager.Inst != null)
            {
                if (!BattleManager.Inst.isInMovie)
                    gameTime += 1;
            }
            else
            {
                gameTime += 1;
            }

            CalcDisplayTime();
        }
    }

    /// <summary>
    /// pvp计时
    /// </summary>
    private IEnumerator PvpTiming()
    {
        // Match length in seconds: 150 for 1v1, 180 for 2v2, and 0 for any other mode.
        int totalTime = 0;
        if ( MonoSingleton<BeforeGameInfo>.inst.GameMode == GameModes.PHOTON_VER_1V1 )
        {
            totalTime = 150;
        }
        else if ( MonoSingleton<BeforeGameInfo>.inst.GameMode == GameModes.PHOTON_VER_2V2 )
        {
            totalTime = 180;
        }

        float begin = Time.realtimeSinceStartup;

        pvpPassTimeLocal = 0;
        pvpPassTime = 0f;
        while (true)
        {
            // Polled every frame against real time, so the body runs about once a second
            // regardless of time scale.
            if (Time.realtimeSinceStartup - begin < 1.0f)
            {
                yield return null;
                continue;
            }
            begin = Time.realtimeSinceStartup;
            float passTime = 0;
            if (PhotonNetwork.offlineMode || !PhotonNetwork.connected)
            {
                passTime = Time.realtimeSinceStartup - pvpBeginGameTime;
            }
            else
            {
                passTime = ( float )( PhotonNetwork.time - pvpBeginPhotonTime );
            }

            // The first tick adopts the measured elapsed time and later ticks add exactly 1, so
            // pvpPassTimeLocal advances in even steps while pvpPassTime follows the clock.
            if (pvpPassTimeLocal == 0)
            {
                pvpPassTimeLocal = passTime;
            }
            else
            {
                pvpPassTimeLocal += 1.0f;
            }

            pvpPassTime = passTime;
            if(PvpController.Inst.IsFighting)
            {
                // Only while PvpController reports fighting: with 180 total and 30 passed,
                // displayTime is 150 and gameTime is 30, clamped to the match length.
                displayTime = totalTime - passTime;
                gameTime = Mathf.Clamp(passTime, 0f, totalTime);
                PvpController.Inst.OnUpdateShowTime(displayTime);
            }
            // The loop ends at the first tick where displayTime is at or below zero, whether or
            // not that tick set it.
            if (displayTime <= 0f)
            {
                break;
            }
        }
    }

    /// <summary>
    /// 计算显示的时间
    /// </summary>
    private void CalcDisplayTime()
    {
        // With a limit, this shows the time left clamped at 0: a limit of 60 shows 15 at gameTime
        // 45 and 0 at gameTime 70; without a limit, it shows the elapsed time.
        if (limitTime > 0)
        {
            displayTime = limitTime - gameTime;
        }
        else
        {
            displayTime = gameTime;
        }

        if (displayTime < 0)
        {
            displayTime = 0;
        }
    }
}
