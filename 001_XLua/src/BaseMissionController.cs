/*
 * Shared base for mission controllers: it holds the battle state a subclass fills in through
 * MissionStart, adds capped crystal and subtask rewards to FightStatusDataMgr, and shows delayed
 * HUD text. MissionStart must run first, because the reward methods read fightStatus and the
 * timing properties only forward GameEtcCfgMgr values. Text is shown through coroutines started by
 * name, each carrying its text and delay in a Hashtable. Starting one cancels a pending one of the
 * same kind, and text whose delay ends after the battle has finished is dropped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class BaseMissionController : MonoBehaviour
{
    protected PlayerPlaneAction playerPlaneAction;
    protected BattleManager battleMgr;
    protected bool isFighting;

    /// <summary>
    /// Mission id is kept inside an XInt and is read and written only through the missionID
    /// property below.
    /// </summary>
    private XInt __missionID = new XInt();// 关卡id
    protected FightStatusDataMgr fightStatus;

    // 第一波等待时间
    protected static float FirstWaveWaitTime
    {
        get { return DataMgrSingleton<GameEtcCfgMgr>.Inst.FirstWaveWaitTime; }
    }

    // 两波的固定等待时间
    protected static float WaveFixedWaitTime
    {
        get { return DataMgrSingleton<GameEtcCfgMgr>.Inst.WaveFixedWaitTime; }
    }

    // 提示信息显示总时间
    protected static float InfoTotalTime
    {
        get
        {
            // Whole on-screen life of an info message is fade-in plus fade-out plus sustain, e.g.
            // 0.5 + 0.5 + 2 = 3 seconds; BossController adds it to its delays so the next step
            // waits for the message.
            return DataMgrSingleton<GameEtcCfgMgr>.Inst.TimeInfoFadein +
                   DataMgrSingleton<GameEtcCfgMgr>.Inst.TimeInfoFadeout +
                   DataMgrSingleton<GameEtcCfgMgr>.Inst.TimeInfoSustain;
        }
    }

    // 奖励信息显示总时间
    protected static float XpTotalTime
    {
        get
        {
            // Same sum for reward text; BossController waits this long after a kill before showing
            // wave-complete text.
            return DataMgrSingleton<GameEtcCfgMgr>.Inst.TimeRewardFadein +
                   DataMgrSingleton<GameEtcCfgMgr>.Inst.TimeRewardFadeout +
                   DataMgrSingleton<GameEtcCfgMgr>.Inst.TimeRewardSustain;
        }
    }

    // 波之间的开始延迟时间
    protected static float WaveStartDelayTime
    {
        get { return DataMgrSingleton<GameEtcCfgMgr>.Inst.WaveStartDelayTime; }
    }


    protected int missionID
    {
        get { return __missionID.Value; }
        set { __missionID.Value = value; }
    }

    /// <summary>
    /// 任务开始
    /// </summary>
    protected virtual void MissionStart()
    {
        // Sets the shared fields the other methods read; an override calls this before it uses
        // battleMgr, fightStatus or isFighting.
        battleMgr = BattleManager.Inst;
        missionID = MonoSingleton<BeforeGameInfo>.inst.missionIndex;
        isFighting = true;
        fightStatus = MonoSingleton<FightStatusDataMgr>.inst;

        // The game-mode name is announced after a configured delay, except in PvP and in the
        // naval-battle lab mode.
        if (!MonoSingleton<BeforeGameInfo>.inst.PvpMode && MonoSingleton<BeforeGameInfo>.inst.GameMode != GameModes.LABS_NAVAL_BATTLE)
        {
            Invoke("ShowMode", DataMgrSingleton<GameEtcCfgMgr>.Inst.ShowGameModeDelay);
        }
    }

    /// <summary>
    /// Subtask gold and experience are always added; the three power rewards are added only when
    /// the profile can create equipment.
    /// </summary>
    protected void AddSubtaskReward()
    {
        fightStatus.AddRewardGold(SubtaskStatusMgr.Inst.GetRewardGold());
        fightStatus.AddRewardExp(SubtaskStatusMgr.Inst.GetRewardExp());

        if (UserProfile.inst.CanCreateEquipment())
        {
            fightStatus.AddRewardPowerCrystal(SubtaskStatusMgr.Inst.GetRewardPowerCrystal());
            fightStatus.AddRewardPowerFragment(SubtaskStatusMgr.Inst.GetRewardPowerFragment());
            fightStatus.AddRewardPowerShard(SubtaskStatusMgr.Inst.GetRewardPowerShard());
        }
    }

    /// <summary>
    /// Expects reward in the order fragment, shard, crystal, the same order as has and the mode's
    /// LimitAmount; entries are cut down in place, so afterwards the caller's array holds what was
    /// actually granted.
    /// </summary>
    protected void AddKillEnemyCraystalReward(int[] reward)
    {
        // Nothing is added when equipment can't be created, when the array has fewer than three
        // entries, or when the mode has no CrystalRewardParam.
        if (!UserProfile.inst.CanCreateEquipment())
        {
            return;
        }
        if (reward.Length < 3)
        {
            return;
        }

        CrystalRewardParam param = DataMgrSingleton<CrystalRewardMgr>.Inst.GetPara(MonoSingleton<BeforeGameInfo>.inst.GameMode);
        if (param == null)
        {
            return;
        }
        int[] limit = param.LimitAmount;
        int[] has = new int[] { fightStatus.RewardPowerFragment, fightStatus.RewardPowerShard, fightStatus.RewardPowerCrystal };
        for (int i = 0; i < has.Length; i++)
        {
            // Clamps each kind to its per-mode limit: with 8 fragments held, a limit of 10 and a
            // reward of 5, the reward becomes 2; if 12 were already held, the result -2 is raised
            // to 0.
            if ((has[i] + reward[i]) > limit[i])
            {
                reward[i] = limit[i] - has[i];
            }
            if (reward[i] < 0)
            {
                reward[i] = 0;
            }
        }

        fightStatus.AddRewardPowerFragment(reward[0]);
        fightStatus.AddRewardPowerShard(reward[1]);
        fightStatus.AddRewardPowerCrystal(reward[2]);
    }

    /// <summary>
    /// 按当前机体调整水晶掉落概率
    /// </summary>
    protected float AdjustCrystalProb(float prob, int crystalIdx)
    {
        // Without a player object, a PlayerPlaneAction or a plane name, prob is returned
        // unchanged.
        PlayerPlaneAction playerActor = null;
        if (MonoBehaviourSingleton<GameInfo>.inst.Player != null)
        {
            playerActor = MonoBehaviourSingleton<GameInfo>.inst.Player.GetComponent<PlayerPlaneAction>();
        }
        if (playerActor != null && !string.IsNullOrEmpty(playerActor.PlaneName))
        {
            float aimAddprob = DataMgrSingleton<CrystalRewardMgr>.Inst.GetProbAdd(playerActor.PlaneName, crystalIdx);
            // The plane's bonus scales prob: 0.1 with a bonus of 0.5 gives 0.1 * 1.5 = 0.15.
            prob *= (1 + aimAddprob);
        }
        return prob;
    }

    /// <summary>
    /// 重复间隔更新显示剩余时间
    /// </summary>
    protected void RepeatUpdateDisplayTime()
    {
        // First HUD refresh after 0.1 seconds, then once a second until CancelInvoke is called on
        // this component.
        InvokeRepeating("UpdateShowTime", 0.1f, 1.0f);
    }

    protected void UpdateShowTime()
    {
        // Invoked by name from RepeatUpdateDisplayTime; DisplayTime counts up, or down when
        // FightTimeMgr has a limit.
        MonoSingleton<HUDPageLogic>.inst.UpdateTime(FightTimeMgr.Inst.DisplayTime);
    }

    protected void ShowWaveInfo(int currentWave, float delay = 0)
    {
        string text = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Wave") + " " + currentWave;
        ShowGameInfo(text, delay);
    }

    protected void ShowGameInfo(string text, float delay = 0)
    {
        // The string form of StartCoroutine passes a single object, so text and delay travel
        // together in a Hashtable; delay is boxed as a float, which matches the unboxing cast in
        // the coroutine.
        Hashtable ht = new Hashtable();
        ht.Add("text", text);
        ht.Add("delay", delay);
        // Stopping by the same name first means a newer call replaces a message that is still
        // waiting out its delay.
        StopCoroutine("ShowGameInfo_Delay");
        StartCoroutine("ShowGameInfo_Delay", ht);
    }

    private IEnumerator ShowGameInfo_Delay(Hashtable valTable)
    {
        string text = (string)valTable["text"];
        float delay = (float)valTable["delay"];
        yield return new WaitForSeconds(delay);
        // A message whose delay ends after the battle has finished is dropped.
        if (BattleManager.Inst.IsFinished)
        {
            yield break;
        }
        MonoSingleton<TextManager>.inst.ShowGameInfo(text);
    }

    protected void ShowTaskInfo(string text, float delay = 0)
    {
        Hashtable ht = new Hashtable();
        ht.Add("text", text);
        ht.Add("delay", delay);
        StopCoroutine("ShowTaskInfo_Delay");
        StartCoroutine("ShowTaskInfo_Delay", ht);
    }

    private IEnumerator ShowTaskInfo_Delay(Hashtable valTable)
    {
        string text = (string)valTable["text"];
        float delay = (float)valTable["delay"];
        yield return new WaitForSeconds(delay);
        if (BattleManager.Inst.IsFinished)
        {
            yield break;
        }
        MonoSingleton<TextManager>.inst.ShowTaskInfo(text);
    }

    protected void ShowWaveCompeleteInfo(int currentWave, float delay = 0)
    {
        // The wave number is passed to GetValue along with the WaveComplete key.
        string text = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("WaveComplete", currentWave.ToString());
        Hashtable ht = new Hashtable();
        ht.Add("text", text);
        ht.Add("delay", delay);
        // Has its own coroutine name, so it does not cancel a pending ShowGameInfo message even
        // though both end in TextManager.ShowGameInfo.
        StopCoroutine("ShowWaveCompeleteInfo_Delay");
        StartCoroutine("ShowWaveCompeleteInfo_Delay", ht);
    }

    private IEnumerator ShowWaveCompeleteInfo_Delay(Hashtable valTable)
    {
        string text = (string)valTable["text"];
        float delay = (float)valTable["delay"];
        yield return new WaitForSeconds(delay);
        if (BattleManager.Inst.IsFinished)
        {
            yield break;
        }
        MonoSingleton<TextManager>.inst.ShowGameInfo(text);
    }

    protected void ShowMode()
    {
        // Invoked by name from MissionStart after the configured delay.
        MonoSingleton<TextManager>.inst.ShowGameInfo(UIDataUtils.GetGameModeName(MonoSingleton<BeforeGameInfo>.inst.GameMode));
    }
}
