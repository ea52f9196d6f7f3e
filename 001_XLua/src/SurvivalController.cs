/*
 * Runs a wave-survival mission. Start subscribes to Messenger events and starts the mission, which
 * spawns the player and schedules the first wave via Invoke. Each wave loads its data from
 * SurvivalWaveDataMgr and spawns its enemies; once an AI is destroyed and no mission target
 * remains, wave rewards are added and the next wave is scheduled. Advancing past MaxWave completes
 * the mission, while player death or surrender fails it. isFighting gates wave advance and the end
 * handlers, so each path posts a result only once.
 */
using UnityEngine;

public class SurvivalController : BaseMissionController
{
    /// <summary>
    /// The wave counter is read and written only through the currentWave property backed by this
    /// XInt.
    /// </summary>
    private XInt __currentWave = new XInt();
    private int currentWave
    {
        get
        {
            return __currentWave.Value;
        }
        set
        {
            __currentWave.Value = value;
        }
    }

    private SurvivalWaveData curWaveData = null;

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
        base.MissionStart();

        CreatePlayer();
        Invoke("NextWave", FirstWaveWaitTime + InfoTotalTime + WaveStartDelayTime);
        FightTimeMgr.Inst.Timing();
    }

    void CreatePlayer()
    {
        PlayerInfo playerInfo = new PlayerInfo(Singleton<PlaneRecordMgr>.inst.CurrentPlane, NpcBirthPointMgr.GetPlayerDefaultBirthPos(), Quaternion.identity);
		GameObjectCreator.CreatePlayerPlane(ref playerInfo, true);
		playerPlaneAction = MonoBehaviourSingleton<GameInfo>.inst.Player.GetComponent<PlayerPlaneAction>();
    }

    void NextWave()
    {
        if (!isFighting)
            return;

        // The counter advances before rewards are granted, so the previous wave is the one just
        // cleared.
        currentWave++;

     

        if (currentWave >  1)
        {
            int previousWave = currentWave - 1;
            // Rewards come only when the cleared wave beats the stored best: with a best of 4,
            // clearing wave 5 stores 5, while clearing wave 3 gives nothing. curWaveData still
            // holds the cleared wave here because it is reloaded further below.
            if (previousWave > UserProfile.inst.SurvivalMaxWave)
            {
                UserProfile.inst.SurvivalMaxWave = previousWave;

                if (curWaveData.Diamond > 0)
                {
                    fightStatus.AddRewardPowerCrystal(curWaveData.Diamond);
                    fightStatus.AddSurvialExtraCrystal(curWaveData.Diamond);

                    if (curWaveData.Diamond > 0)
                    {
                        fightStatus.SurvialNewGetCrystalWave = previousWave;
                    }
                }
            }
        }      

        // Reaching MaxWave + 1 ends the mission as complete instead of loading wave data.
        if (currentWave <=DataMgrSingleton<SurvivalWaveDataMgr>.Inst.MaxWave)
        {
            HUDPageLogic.inst.UpdateWave(currentWave);            
            ShowWaveInfo(currentWave);         

            curWaveData = DataMgrSingleton<SurvivalWaveDataMgr>.Inst.GetWaveData(currentWave);
            
            DelayCreateAI();            
        }
        else
        {
            isFighting = false;
            battleMgr.MissionComplete();
            battleMgr.PostGameResult();
        }
    }

    void DelayCreateAI()
    {
        // Defers CreateAI through Invoke instead of calling it directly.
        Invoke("CreateAI", 0);
    }

    void CreateAI()
    {
        int AITotalNum = 0;

        for (int i = 0; i < curWaveData.WaveItemList.Count; i++)
        {
            NPCWaveItem waveItem = curWaveData.WaveItemList[i];

            for (int j = 0; j < waveItem.Amount; j++)
            {
                UnitPos unitInfo = new UnitPos();
                unitInfo.specificType = SpecificType.Planes;
                unitInfo.planeAttrType = NpcPlaneAttrType.Survival;
                unitInfo.grade = waveItem.Level;
                unitInfo.isTarget = true;
                unitInfo.camp = Camps.Red;

                // The fourth unit spawned (count 3) uses the second-closest birth point and all
                // others use the closest, each offset by a random point exactly 150 units away.
                if (AITotalNum != 3)
                {
                    unitInfo.position = NpcBirthPointMgr.GetClosetPostion(MonoBehaviourSingleton<GameInfo>.inst.PlayerPosition, curWaveData.Distance) + Random.onUnitSphere * 150f;
                }
                else
                {
                    unitInfo.position = NpcBirthPointMgr.GetSecondClosetPostion(MonoBehaviourSingleton<GameInfo>.inst.PlayerPosition, curWaveData.Distance) + Random.onUnitSphere * 150f;
                }

                // Each unit spawns facing the player.
                unitInfo.rotation = Quaternion.LookRotation(MonoBehaviourSingleton<GameInfo>.inst.PlayerPosition - unitInfo.position);

                GameObjectCreator.CreateUnit(unitInfo);

                AITotalNum++;
            }
        }

        // A wave with no units completes immediately, since no AIDestroy event would arrive to
        // trigger completion.
        if (AITotalNum == 0)
            WaveCompleteOrMissionFinish();
    }

    //击杀后获取的水晶奖励
    void RewardCraystal()
    {
        CrystalRewardParam crystalParam = DataMgrSingleton<CrystalRewardMgr>.Inst.SurvivalParam;

        // Each tier rolls independently after AdjustCrystalProb: a tier with probability 0.3 pays
        // its Amount when Random.Range(0, 1f) returns below 0.3, and pays 0 otherwise.
        int[] craystals = new int[crystalParam.Prob.Length];

        for (int i = 0; i < crystalParam.Prob.Length; i++)
        {
            float prob = crystalParam.Prob[i];
            //修正概率：当玩家获取的水晶高于某一数值时，概率做修正
            prob = AdjustCrystalProb(prob, i);

            if (Random.Range(0, 1f) < prob)
            {
                craystals[i] = crystalParam.Amount[i];
            }
            else
            {
                craystals[i] = 0;
            }
        }

        AddKillEnemyCraystalReward(craystals);
    }

    void WaveCompleteOrMissionFinish()
    {

        // Proceeds only when no mission target remains among the enemy units; the isFighting check
        // then stops a kill after defeat from granting rewards.
        if (!battleMgr.IsMissionTargetExist(MonoBehaviourSingleton<GameInfo>.inst.enemyUnitMangerList)) 
        {
            if (!isFighting)
                return;

            fightStatus.SetMaxWave(currentWave);
            fightStatus.AddRewardExp(curWaveData.Exp);
            fightStatus.AddRewardGold(curWaveData.Gold);

            ShowWaveCompeleteInfo(currentWave, XpTotalTime + WaveFixedWaitTime);

            // The next wave waits for the XP display, a fixed gap, the info display and the start
            // delay, added together.
            Invoke("NextWave", XpTotalTime + WaveFixedWaitTime + InfoTotalTime + WaveStartDelayTime);
        }
    }

    void AddListener()
    {
        // Each subscription here is undone in RemoveListener, which runs from OnDestroy.
        Messenger.AddListener("AIDestroy", this.OnAIDestroy);
        Messenger<UnitManager>.AddListener("AIDestroyByMission", this.OnAIDestroyByMission);
        Messenger.AddListener("PlayerDestroy", this.OnPlayerDestroy);
        Messenger.AddListener("Surrender", this.OnSurrender);
    }

    void RemoveListener()
    {
        Messenger.RemoveListener("AIDestroy", this.OnAIDestroy);
        Messenger<UnitManager>.RemoveListener("AIDestroyByMission", this.OnAIDestroyByMission);
        Messenger.RemoveListener("PlayerDestroy", this.OnPlayerDestroy);
        Messenger.RemoveListener("Surrender", this.OnSurrender);
    }

    /// <summary>
    /// Grants XP by the destroyed unit's grade and rolls crystals; wave completion is checked
    /// separately on AIDestroy.
    /// </summary>
    void OnAIDestroyByMission(UnitManager unitManager)
    {
        UnitActionBase unitAction = unitManager.unitAction;
        int grade = unitAction.GetGrade();
        int exp = DataMgrSingleton<SurvivalWaveDataMgr>.Inst.GetKillExp(grade);
        fightStatus.AddRewardExp(exp);

        TextManager.inst.ShowRewardInfo("xp", exp);
        RewardCraystal();
    }

    void OnAIDestroy()
    {
        WaveCompleteOrMissionFinish();
    }

    void OnPlayerDestroy()
    {
        if (!isFighting)
            return;

        isFighting = false;

        // Cancels pending NextWave and CreateAI invokes and running coroutines so no wave starts
        // after defeat.
        CancelInvoke();
        StopAllCoroutines();

        battleMgr.GameFailed();
        battleMgr.PostGameResult();
    }

    void OnSurrender()
    {
        if (!isFighting)
            return;

        isFighting = false;

        CancelInvoke();
        StopAllCoroutines();

        battleMgr.GameFailed();
        battleMgr.PostGameResult();
    }
}
