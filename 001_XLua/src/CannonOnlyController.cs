/*
 * Runs a wave-based cannon mission and tracks the player's cannon hit rate. MissionStart creates
 * the player plane and schedules NextWave, which advances the wave counter and, 0.5 s later,
 * spawns that wave's NPCs from waveData. Each "AIDestroy" message runs
 * WaveCompleteOrMissionFinish; once no mission target remains, it pays the wave reward and then
 * either schedules the next wave or completes the mission. "PlayerFireCannon" and
 * "PlayerCannonHitTarget" messages update two counters, which feed the broadcast hit rate and the
 * static HitRate. Listeners are added in Start before MissionStart and removed in OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;

// 炮台战斗控制器
public class CannonOnlyController : BaseMissionController
{
    private COWaveData waveData;
    private XInt __currentWave = new XInt();
    /// 当前战斗波数
    private int currentWave
    {
        get { return __currentWave.Value; }
        set { __currentWave.Value = value; }
    }
    private XInt __fireCannonNum = new XInt();
    private XInt __hitTargetCannonNum = new XInt();
    /// <summary>
    /// Static, so it is shared by every instance and keeps its value after the controller is
    /// destroyed; MissionStart resets it to 0 and GetCannonHitRate overwrites it.
    /// </summary>
    private static float hitRate = 0;

    /// 炮台命中率。在战斗结束后读取这个值。
    public static float HitRate
    {
        get { return hitRate; }
    }
    private int fireCannonNum
    {
        get { return __fireCannonNum.Value; }
        set { __fireCannonNum.Value = value; }
    }
    private int hitTargetCannonNum
    {
        get { return __hitTargetCannonNum.Value; }
        set { __hitTargetCannonNum.Value = value; }
    }

    void Start()
    {
        AddListener();
        MissionStart();
    }
    void OnDestroy()
    {
        RemoveListener();
    }

    protected override void MissionStart()
    {
        // Clears the rate left by an earlier battle before this one starts.
        hitRate = 0f;
        base.MissionStart();
        waveData = DataMgrSingleton<COWaveDataMgr>.Inst.GetCOWaveData(missionID);

		MonoSingleton<HUDPageLogic>.inst.UpdateWave(1, waveData.MaxWave);
        PlayerInfo playerInfo = new PlayerInfo(Singleton<PlaneRecordMgr>.inst.CurrentPlane, NpcBirthPointMgr.GetPlayerDefaultBirthPos(), Quaternion.identity);
        GameObjectCreator.CreatePlayerPlane(ref playerInfo, true);
        playerPlaneAction = MonoBehaviourSingleton<GameInfo>.inst.Player.GetComponent<PlayerPlaneAction>();
        // currentWave is still 0 here, so this first NextWave call raises it to 1.
        Invoke("NextWave", FirstWaveWaitTime + InfoTotalTime + WaveStartDelayTime);

        FightTimeMgr.Inst.Timing();
    }

    void NextWave()
    {
        // A NextWave scheduled before the battle ended does nothing.
        if (!isFighting)
            return;
        currentWave++;
        // Once currentWave passes MaxWave nothing is spawned; mission completion is decided in
        // WaveCompleteOrMissionFinish instead.
        if (currentWave <= waveData.MaxWave)
        {
            ShowWaveInfo(currentWave, 0);
            MonoSingleton<HUDPageLogic>.inst.UpdateWave(currentWave, waveData.MaxWave);
            DelayCreateAI();
        }
    }

    void DelayCreateAI()
    {
        Invoke("CreateAI", 0.5f);
    }

    void CreateAI()
    {
        // Every item spawns Amount planes at its own Level, all red-camp targets aimed at the
        // player.
        List<NPCWaveItem> list = waveData.GetNpcList(currentWave);
        int createdAiCount = 0;
        for (int i = 0; i < list.Count; i++)
        {
            NPCWaveItem item = list[i];
            for (int j = 0; j < item.Amount; j++)
            {
                UnitPos unitPos = new UnitPos();
                unitPos.specificType = SpecificType.Planes;
                unitPos.planeAttrType = NpcPlaneAttrType.Normal;
                unitPos.grade = item.Level;
                unitPos.isTarget = true;
                unitPos.camp = Camps.Red;
                // createdAiCount runs across all items of the wave, so only the fourth plane
                // created (count 3) uses the second-closest birth point. The others use the
                // closest point, each with a random 0–300 offset on x and z.
                if (createdAiCount != 3)
                {
                    unitPos.position = NpcBirthPointMgr.GetClosetPostion(MonoBehaviourSingleton<GameInfo>.inst.Player.transform.position, 2000) + new Vector3(Random.value * 300, 0, Random.value * 300);
                }
                else
                {
                    unitPos.position = NpcBirthPointMgr.GetSecondClosetPostion(MonoBehaviourSingleton<GameInfo>.inst.Player.transform.position, 2000) + new Vector3(Random.value * 300, 0, Random.value * 300);
                }
                unitPos.rotation = Quaternion.LookRotation(MonoBehaviourSingleton<GameInfo>.inst.Player.transform.position - unitPos.position);
                GameObjectCreator.CreateUnit(unitPos);
                createdAiCount++;
            }
        }
        // A wave with no NPCs configured counts as cleared at once, so the wave chain does not
        // stall.
        if (createdAiCount == 0)
        {
            MyDebug.Debug.LogWarning("cannon only missionID:" + missionID + "  wave:" + currentWave + " did not config NPC!");
            WaveCompleteOrMissionFinish();
        }
    }

    /// <summary>
    /// Returns hits divided by shots, capped at 1, or 0 when nothing was fired, and also stores it
    /// in the static HitRate. Example: 5 shots and 3 hits give 0.6; 4 hits counted against 3 shots
    /// give 1.
    /// </summary>
    private float GetCannonHitRate()
    {
        float result = 0;
        if (fireCannonNum != 0)
        {
            result = (float)hitTargetCannonNum / fireCannonNum;
            if (result > 1)
            {
                result = 1;
            }
        }
        hitRate = result;
        return result;
    }

    private void RewardCraystal()
    {
        CrystalRewardParam param = DataMgrSingleton<CrystalRewardMgr>.Inst.CannonOnlyParam;
        int[] amountList = new int[param.Prob.Length];
        for (int i = 0; i < param.Prob.Length; i++)
        {
            float prob = param.Prob[i];
            prob = AdjustCrystalProb(prob, i);
            // Each index gets its full Amount, or nothing, with the probability returned by
            // AdjustCrystalProb; a probability of 1 or more always pays. param.Amount is indexed
            // with Prob's length.
            if (UnityEngine.Random.Range(0f, 1f) < prob)
            {
                amountList[i] = param.Amount[i];
            }
            else
            {
                amountList[i] = 0;
            }
        }
        AddKillEnemyCraystalReward(amountList);
    }

    /// 波数战斗胜利或战斗胜利
    private void WaveCompleteOrMissionFinish()
    {
        // Does nothing while battleMgr still finds a mission target among the enemy units.
        if (!battleMgr.IsMissionTargetExist(MonoBehaviourSingleton<GameInfo>.inst.enemyUnitMangerList))
        {
            if (isFighting)
            {
                // currentWave is 0 before the first wave starts, and wave 0 pays no reward.
                if (currentWave > 0)
                {
                    fightStatus.AddRewardExp(waveData.GetWaveExp(currentWave));
                    fightStatus.AddRewardGold(waveData.GetWaveGold(currentWave));
                }
            }

            // With MaxWave 3, clearing waves 1 and 2 schedules the next wave after the XP,
            // fixed-wait, info and start-delay times; clearing wave 3 takes the completion branch.
            if (currentWave < waveData.MaxWave)
            {
                ShowWaveCompeleteInfo(currentWave, XpTotalTime + WaveFixedWaitTime);
                Invoke("NextWave", XpTotalTime + WaveFixedWaitTime + InfoTotalTime + WaveStartDelayTime);
            }
            else
            {
                // Stops a second completion from happening once the battle has ended.
                if (false == isFighting)
                {
                    return;
                }
                isFighting = false;
                CancelInvoke();
                StopAllCoroutines();
                battleMgr.MissionComplete();

				// Fixes HitRate before the result is posted, so it can be read afterwards.
				float cannonHitRate = GetCannonHitRate();
				SubtaskStatusMgr.Inst.CalSubtask_CannonOnly(missionID, cannonHitRate, true);

                AddSubtaskReward();

                battleMgr.PostGameResult();
            }
        }
    }

    #region 注销和注册委托
    void AddListener()
    {
        Messenger.AddListener("AIDestroy", OnAIDestroy);
        Messenger<UnitManager>.AddListener("AIDestroyByMission", OnAIDestroyByMission);
        Messenger.AddListener("PlayerDestroy", OnPlayerDestroy);
        Messenger<string>.AddListener("PlayerFireCannon", OnPlayerFireCannon);
        Messenger.AddListener("PlayerCannonHitTarget", OnPlayerCannonHitTarget);
        // Surrender is handled the same way as the player's plane being destroyed.
        Messenger.AddListener("Surrender", OnPlayerDestroy);
    }

    void RemoveListener()
    {
        Messenger.RemoveListener("AIDestroy", OnAIDestroy);
        Messenger<UnitManager>.RemoveListener("AIDestroyByMission", OnAIDestroyByMission);
        Messenger.RemoveListener("PlayerDestroy", OnPlayerDestroy);
        Messenger<string>.RemoveListener("PlayerFireCannon", OnPlayerFireCannon);
        Messenger.RemoveListener("PlayerCannonHitTarget", OnPlayerCannonHitTarget);
        Messenger.RemoveListener("Surrender", OnPlayerDestroy);
    }
    #endregion
    #region 委托回调方法
    /// <summary>
    /// Pays exp and gold looked up by the destroyed unit's grade, then rolls the crystal reward.
    /// There is no isFighting check here.
    /// </summary>
    void OnAIDestroyByMission(UnitManager unitManager)
    {
        // 获取经验
        int grade = unitManager.unitAction.GetGrade();
        int exp = DataMgrSingleton<COWaveDataMgr>.Inst.GetKillNpcExp(grade);
        int gold = DataMgrSingleton<COWaveDataMgr>.Inst.GetKillNpcGold(grade);
        fightStatus.AddRewardGold(gold);
        fightStatus.AddRewardExp(exp);
        MonoSingleton<TextManager>.inst.ShowRewardInfo("xp", exp);
        RewardCraystal();
    }

    void OnAIDestroy()
    {
        WaveCompleteOrMissionFinish();
    }

    void OnPlayerDestroy()
    {
        // 战斗判负
        if (!isFighting)
        {
            return;
        }
        isFighting = false;
        CancelInvoke();
        StopAllCoroutines();
        battleMgr.GameFailed();

		float cannonHitRate = GetCannonHitRate();
		SubtaskStatusMgr.Inst.CalSubtask_CannonOnly(missionID, cannonHitRate, false);
        
        battleMgr.PostGameResult();
    }

    void OnPlayerFireCannon(string cannonName)
    {
        fireCannonNum++;
		// Each shot and each hit recomputes the rate and broadcasts it.
		Messenger<float>.Broadcast("RefreshHitRate", GetCannonHitRate());
    }

    void OnPlayerCannonHitTarget()
    {
        hitTargetCannonNum++;
		Messenger<float>.Broadcast("RefreshHitRate", GetCannonHitRate());
    }
    #endregion
}
