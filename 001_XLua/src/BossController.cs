/*
 * Runs a wave-based boss mission. MissionStart spawns the player, then timed NextWave calls raise
 * the wave count and spawn enemy planes, and the boss plane joins the last wave. Kills arriving
 * through Messenger grant gold, experience and random crystals. When no mission target is left,
 * either the next wave is scheduled or, after the last wave, the mission is completed. Player
 * death and surrender share one failure path, isFighting guards both endings, and the player's hp
 * rate at the end is kept in the static ARMOR_REMAIN.
 */
using UnityEngine;

public class BossController : BaseMissionController
{
    private BossWaveData waveData;
    /// <summary>
    /// Static so it can be read through ARMOR_REMAIN; reset to 1 at each mission start and
    /// overwritten with the player's hp rate when the mission ends.
    /// </summary>
    private static float armorRemain = 1;
    /// <summary>
    /// Starts at 0; NextWave raises it before using it, so the first wave is 1.
    /// </summary>
    private XInt __currentWave = new XInt();// 当前波数

    // 当前波数
    private int currentWave
    {
        get { return __currentWave.Value; }
        set { __currentWave.Value = value; }
    }

    public static float ARMOR_REMAIN
    {
        get { return armorRemain; }
    }

    void Start()
    {
        // Listeners are registered before the mission starts and removed in OnDestroy;
        // RemoveListener must mirror AddListener entry for entry.
        AddListener();
        MissionStart();
    }

    void OnDestroy()
    {
        RemoveListener();
    }
   
    protected override void MissionStart()
    {
        base.MissionStart();

        armorRemain = 1;

        missionID = MonoSingleton<BeforeGameInfo>.inst.missionIndex;
        waveData = DataMgrSingleton<BossWaveDataMgr>.Inst.GetBossWaveData(missionID);
        // The HUD shows wave 1 of MaxWave before any wave has begun.
        MonoSingleton<HUDPageLogic>.inst.UpdateWave(1, waveData.MaxWave);

        // 创建玩家
        PlayerInfo info = new PlayerInfo(Singleton<PlaneRecordMgr>.inst.CurrentPlane, NpcBirthPointMgr.GetPlayerDefaultBirthPos(), Quaternion.identity);
        GameObjectCreator.CreatePlayerPlane(ref info, true);

        playerPlaneAction = MonoBehaviourSingleton<GameInfo>.inst.Player.GetComponent<PlayerPlaneAction>();

        // currentWave is still 0 here, so the music fades out only for a mission with a single
        // wave, whose first wave brings the boss music.
        if (currentWave + 1 == waveData.MaxWave)
        {
            MonoSingleton<BGMController>.inst.FadeOut();
        }

        // The first wave waits for the first-wave delay, plus one full info message, plus the
        // start delay; e.g. 3 + 3 + 1 gives 7 seconds.
        Invoke("NextWave", FirstWaveWaitTime + InfoTotalTime + WaveStartDelayTime);   

        FightTimeMgr.Inst.Timing();
    }

    private void NextWave()
    {
        if (!isFighting)
            return;
        // Incremented before the checks, so a call made after the last wave changes only the
        // counter.
        currentWave++;
        // Earlier waves spawn after 0.5 seconds; the last wave spawns at once with its wave text
        // held back 6 seconds, while CreateAI shows the boss text immediately.
        if (currentWave < waveData.MaxWave)
        {
            // 刷新显示波数
            MonoSingleton<HUDPageLogic>.inst.UpdateWave(currentWave, waveData.MaxWave);

            // 显示提示文本
            ShowWaveInfo(currentWave);

            // 生成AI
            DelayCreateAI();
        }
        else if (currentWave == waveData.MaxWave)
        {
            // 刷新显示波数
            MonoSingleton<HUDPageLogic>.inst.UpdateWave(currentWave, waveData.MaxWave);

            // 显示提示文本
            ShowWaveInfo(currentWave, 6);

            // 生成AI
            CreateAI();
        }
    }

    private void DelayCreateAI()
    {
        Invoke("CreateAI", 0.5f);
    }

    private void CreateAI()
    {
        // Spawns Amount ordinary planes of item.Level as red-camp mission targets, each turned to
        // face the player.
        NPCWaveItem item = waveData.GetNPCWaveItem(currentWave);
        for (int i = 0; i < item.Amount; i++)
        {
            UnitPos unitPos = new UnitPos();
            unitPos.specificType = SpecificType.Planes;
            unitPos.planeAttrType = NpcPlaneAttrType.Normal;
            unitPos.grade = item.Level;
            unitPos.isTarget = true;
            unitPos.camp = Camps.Red;

            // The fourth plane (index 3) uses the second-closest birth point within 2000 of the
            // player and the rest use the closest; each is moved by a random offset of length 100.
            if (i != 3)
            {
                unitPos.position = NpcBirthPointMgr.GetClosetPostion(MonoBehaviourSingleton<GameInfo>.inst.PlayerPosition, 2000) + Random.onUnitSphere * 100;
            }
            else
            {
                unitPos.position = NpcBirthPointMgr.GetSecondClosetPostion(MonoBehaviourSingleton<GameInfo>.inst.PlayerPosition, 2000) + Random.onUnitSphere * 100;
            }
            unitPos.rotation = Quaternion.LookRotation(MonoBehaviourSingleton<GameInfo>.inst.PlayerPosition - unitPos.position);
            GameObjectCreator.CreateUnit(unitPos);
        }

        // On the last wave the boss is added at the closest point with no offset, and BossPlaneID
        // is used as its grade.
        if (currentWave == waveData.MaxWave)
        {
            int bossGrade = waveData.BossPlaneID;
            UnitPos unitPos = new UnitPos();
            unitPos.specificType = SpecificType.BossPlanes;
            unitPos.grade = bossGrade;
            unitPos.isTarget = true;
            unitPos.camp = Camps.Red;
            unitPos.position = NpcBirthPointMgr.GetClosetPostion(MonoBehaviourSingleton<GameInfo>.inst.PlayerPosition, 2000);
            Vector3 lookTarget = MonoBehaviourSingleton<GameInfo>.inst.PlayerPosition;
            // Matching y turns the boss only around the vertical axis, so it faces the player on
            // the level instead of tilting.
            lookTarget.y = unitPos.position.y;
            unitPos.rotation = Quaternion.LookRotation(lookTarget - unitPos.position);
            GameObject unitObj = GameObjectCreator.CreateUnit(unitPos);
            AIPlaneAction action = unitObj.GetComponent<AIPlaneAction>();

            // Boss alias text and boss music start as the boss spawns.
            MonoSingleton<TextManager>.inst.ShowBossText(action.unitAlias);
            MonoSingleton<BGMController>.inst.PlayMusic("InGameMusic_bossCome");
        }
    }

    private void RewardCraystal(SpecificType sType, int npcLev)
    {
        // Boss kills use BossBossParam and other kills use BossOrdinaryParam; each crystal index
        // rolls separately and grants either its whole Amount or nothing.
        CrystalRewardParam param = sType == SpecificType.BossPlanes ? DataMgrSingleton<CrystalRewardMgr>.Inst.BossBossParam : DataMgrSingleton<CrystalRewardMgr>.Inst.BossOrdinaryParam;
        int[] rew = new int[param.Prob.Length];
        for (int i = 0; i < param.Prob.Length; i++)
        {
            float prob = param.Prob[i];
            if (sType == SpecificType.BossPlanes)
            {
                // A boss roll scales with its level: a base of 0.01 at level 5 becomes 0.01 * 15 =
                // 0.15, before the plane bonus is applied.
                prob *= (npcLev + 10);
            }
            prob = AdjustCrystalProb(prob, i);
            if (Random.Range(0f, 1f) < prob)
            {
                rew[i] = param.Amount[i];
            }
            else
            {
                rew[i] = 0;
            }
        }
        AddKillEnemyCraystalReward(rew);
    }

    private void UpdateArmorRemain()
    {
        // armorRemain keeps its previous value when the player has no UnitManager.
        UnitManager unitManager = MonoBehaviourSingleton<GameInfo>.inst.Player.GetComponent<UnitManager>();
        if (unitManager != null)
        {
            armorRemain = unitManager.GetHpRate();
        }
    }

    private void AddListener()
    {
        Messenger.AddListener("AIDestroy", OnAIDestroy);
        Messenger<UnitManager>.AddListener("AIDestroyByMission", OnAIDestroyByMission);
		Messenger.AddListener("PlayerDestroy", OnPlayerDestroy);
        // Surrender takes the same failure path as player death.
        Messenger.AddListener("Surrender", OnPlayerDestroy);
    }

    private void RemoveListener()
    {
        Messenger.RemoveListener("AIDestroy", OnAIDestroy);
        Messenger<UnitManager>.RemoveListener("AIDestroyByMission", OnAIDestroyByMission);
        Messenger.RemoveListener("PlayerDestroy", OnPlayerDestroy);
        Messenger.RemoveListener("Surrender", OnPlayerDestroy);
    }

    /// <summary>
    /// Boss kills pay the wave data's boss exp and gold, other planes pay by grade from
    /// BossWaveDataMgr, and only the experience is shown as reward text.
    /// </summary>
    private void OnAIDestroyByMission(UnitManager unitManager)
    {
        SpecificType sType = unitManager.unitAction.specificType;
        int gardeLev = unitManager.unitAction.GetGrade();
        int reward_exp = 0;
        int reward_gold = 0;
        if (sType == SpecificType.BossPlanes)
        {
            reward_exp = waveData.BossExp;
            reward_gold = waveData.BossGold;
        }
        else
        {
            reward_exp = DataMgrSingleton<BossWaveDataMgr>.Inst.GetKillOrdinaryNpcExp(gardeLev);
            reward_gold = DataMgrSingleton<BossWaveDataMgr>.Inst.GetKillOrdinaryNpcGold(gardeLev);
        }

        fightStatus.AddRewardGold(reward_gold);
        fightStatus.AddRewardExp(reward_exp);
        RewardCraystal(sType, gardeLev);
        MonoSingleton<TextManager>.inst.ShowRewardInfo("xp", reward_exp);
    }

    private void OnAIDestroy()
    {
        // Runs on every AI destruction but acts only when no mission target remains in the enemy
        // list.
        if (!battleMgr.IsMissionTargetExist(MonoBehaviourSingleton<GameInfo>.inst.enemyUnitMangerList))
        {
            if (currentWave < waveData.MaxWave)
            {
                // Wave-complete text waits for the reward text plus the fixed gap, and the next
                // wave waits a further info message and start delay; e.g. text at 3 + 2 = 5
                // seconds, next wave at 5 + 3 + 1 = 9 seconds.
                ShowWaveCompeleteInfo(currentWave, XpTotalTime + WaveFixedWaitTime);
                Invoke("NextWave", XpTotalTime + WaveFixedWaitTime + InfoTotalTime + WaveStartDelayTime);
            }
            else
            {
                // The isFighting check keeps completion from running twice; after it, pending
                // Invokes (next wave, time updates) and text coroutines are stopped.
                if (!isFighting)
                    return;
                isFighting = false;

                CancelInvoke();
                StopAllCoroutines();

                // The hp rate is recorded first, then subtasks are evaluated as won and their
                // rewards added, so all of these are already in fightStatus when PostGameResult
                // runs.
                UpdateArmorRemain();

                battleMgr.MissionComplete();
                SubtaskStatusMgr.Inst.CalSubtask_Boss(missionID, true);
                AddSubtaskReward();
                battleMgr.PostGameResult();
            }
        }
    }

	private void OnPlayerDestroy()
	{
        // Same guard as for completion, so a surrender after death, or a death after victory,
        // posts nothing more.
        if (!isFighting)
            return;
        MyDebug.Debug.Log("OnPlayerDestroy");

        CancelInvoke();
        StopAllCoroutines();

        isFighting = false;

		// 关卡失败
        UpdateArmorRemain();
        battleMgr.GameFailed();
        // Subtasks are evaluated as failed, and no subtask reward is added on this path.
        SubtaskStatusMgr.Inst.CalSubtask_Boss(missionID, false);

        battleMgr.PostGameResult();
	}
}
