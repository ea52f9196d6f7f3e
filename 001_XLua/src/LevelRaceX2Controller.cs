/*
 * Runs a score-collecting level race. The field is kept at raceData.aiAmt NPCs, and each spawned
 * NPC may get a random score, bound to its instance ID, which also scales its HP. Killing an NPC
 * adds its score to the static Score, or grants exp when it has none. The mission is won once
 * Score reaches targetScore; otherwise replacements spawn 3 s after each kill. Timeout,
 * destruction of the player plane or surrender fails it, and the outcome is stored in the static
 * Passed.
 */
using UnityEngine;
using System.Collections.Generic;


/// 等级赛X2的战斗控制器。
/// 该等级赛的主要目的是为了取“击杀分数”。这是一个独立的单目间
/// ，用来引导新手用等级赛X2来赚取金币、经验值和水晶。
public class LevelRaceX2Controller : BaseMissionController
{
    /// 敌机和分数的映射关系
    private Dictionary<int, int> aiBindScore = new Dictionary<int, int>();
    private LevelRaceX2LevelData raceData;

    private static XInt __passed = new XInt();
    /// 战斗执行结果。
    /// 1成功；0失败；-1流局。
    public static int Passed
    {
        get { return __passed.Value; }
        private set { __passed.Value = value; }
    }

    private XFloat __lastOccurScoreTime = new XFloat();
    /// 上一次出现带有分数的敌机的时间。
    private float lastOccurScoreTime
    {
        get { return __lastOccurScoreTime.Value; }
        set { __lastOccurScoreTime.Value = value; }
    }

    /// 现存的NPC数
    private int existNPCNum;

    private static XInt __score = new XInt();
    /// 玩家积累的击杀分数
    public static int Score
    {
        get { return __score.Value; }
        private set { __score.Value = value; }
    }


    #region Life Cycle
    void Start()
    {
        AddListener();
        MissionStart();
        RepeatUpdateDisplayTime();
    }
    void OnDestroy()
    {
        RemoveListener();
    }
    #endregion

    void Update()
    {
        if (FightTimeMgr.Inst.IsTimeOut())
        {
            Timeout();
        }
    }

    protected override void MissionStart()
    {
        base.MissionStart();
        existNPCNum = 0;
        Passed = 0;
        Score = 0;

        // Score intervals are measured from the start of the battle until the first scored NPC
        // appears.
        lastOccurScoreTime = Time.time;

        LevelRaceX2Data levelRaceX2Data = DataMgrSingleton<LevelRaceX2DataMgr>.Inst.GetLevelRaceX2Data(MonoSingleton<BeforeGameInfo>.inst.levelRaceType);
        raceData = levelRaceX2Data.GetLevelData(missionID);
        CreatePlayerPlane();

        // 创建敌机
        Invoke("CreateNPC", FirstWaveWaitTime + InfoTotalTime + WaveStartDelayTime);

        FightTimeMgr.Inst.Timing(raceData.time);
    }

    void CreatePlayerPlane()
    {
        string activePlane = GetCurrentActivePlane();
        PlayerInfo playerInfo = new PlayerInfo(activePlane, NpcBirthPointMgr.GetPlayerDefaultBirthPos(), Quaternion.identity);
        GameObjectCreator.CreatePlayerPlane(ref playerInfo, true);
        playerPlaneAction = MonoBehaviourSingleton<GameInfo>.inst.Player.GetComponent<PlayerPlaneAction>();
    }

    private string GetCurrentActivePlane()
    {
        return LevelRaceRecordMgr.Inst.GetChoosePlane(MonoSingleton<BeforeGameInfo>.inst.levelRaceType, 0);
    }

    void CreateNPC()
    {
        // 创建敌机
        while (existNPCNum < raceData.aiAmt)
        {
            // Fills the field back up to aiAmt, which also creates the whole initial group on the
            // first call.
            UnitPos unitPos = new UnitPos();
            unitPos.specificType = SpecificType.LevelRaceX2Plane;
            unitPos.grade = raceData.aiLev;
            unitPos.isTarget = true;
            unitPos.camp = Camps.Red;
            // Birth points alternate by live count: an odd count plus one uses the closest point
            // and an even one the second closest, each offset by up to 150.
            if ((existNPCNum + 1) % 2 != 0)
            {
                unitPos.position = NpcBirthPointMgr.GetClosetPostion(MonoBehaviourSingleton<GameInfo>.inst.PlayerPosition, 2000) + Random.onUnitSphere * 150;
            }
            else
            {
                unitPos.position = NpcBirthPointMgr.GetSecondClosetPostion(MonoBehaviourSingleton<GameInfo>.inst.PlayerPosition, 2000) + Random.onUnitSphere * 150;
            }
            unitPos.rotation = Quaternion.LookRotation(MonoBehaviourSingleton<GameInfo>.inst.PlayerPosition - unitPos.position);
            GameObject go = GameObjectCreator.CreateUnit(unitPos);

            int score = GenerateAiBindScore();
            int insID = go.GetInstanceID();
            // The score is keyed by the GameObject's instance ID and looked up again from the
            // destroyed unit in OnAIDestroyByMission.
            BindAiScore(insID, score);

            existNPCNum++;

            // 敌机生命的缩放比
            AIControl ctrl = go.GetComponent<AIControl>();
            // HP scale is score × aiScoreHpRatio, but never below 1. An unscored NPC keeps scale
            // 1; with a ratio of 0.5, score 4 gives scale 2.
            float lifeScale = Mathf.Max(score * DataMgrSingleton<EtcParam>.Inst.aiScoreHpRatio, 1);
            ctrl.SetHpScale(lifeScale);

            if (score > 0)
            {
                TargetRect rect = ctrl.Entity.aiPlaneAction.targetRect;
                if (null != rect)
                {
                    rect.DisplayAiBindScore(score);
                }
            }
        }
        // Reached only when aiAmt is 0 or less, so no NPC exists; the mission then completes at
        // once.
        if (existNPCNum <= 0)
        {
            MissionComplete();
            return;
        }
    }

    // 战斗失败判定
    void Timeout()
    {
        MissionFailed();
    }

    /// <summary>
    /// Returns 0 when the time since the last scored NPC is below minSI, always picks a score at or
    /// beyond maxSI, and in between picks one with chance scoreProb. Example with minSI 5 and maxSI
    /// 20: after 3 s the result is 0, after 25 s there is a score, and after 10 s it depends on the
    /// roll. The integer Range excludes its upper bound, so scores run from 1 to aiMaxScore, and
    /// the timer resets only when a score is picked.
    /// </summary>
    int GenerateAiBindScore()
    {
        int result = 0;
        float interval = Time.time - lastOccurScoreTime;
        bool isSelected = false;
        if (interval < raceData.minSI)
        {
            isSelected = false;
        }
        else if (interval >= raceData.maxSI)
        {
            isSelected = true;
        }
        else
        {
            isSelected = UnityEngine.Random.Range(0f, 1f) < raceData.scoreProb;
        }
        if (isSelected)
        {
            lastOccurScoreTime = Time.time;
            result = UnityEngine.Random.Range(1, raceData.aiMaxScore + 1);
        }
        return result;
    }


    /// <summary>
    /// Unknown instance IDs yield 0, which is treated the same as an unscored NPC.
    /// </summary>
    int GetAiScore(int aiInstanceID)
    {
        int result = 0;
        if (aiBindScore.TryGetValue(aiInstanceID, out result))
        {
            return result;
        }
        return 0;
    }

    void BindAiScore(int aiInstanceID, int bindScore)
    {
        aiBindScore[aiInstanceID] = bindScore;
    }

    void WarnNewEnemyAppears()
    {
        string msg = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("NewEnemyAppears");
        MonoSingleton<TextManager>.inst.ShowGameInfo(msg);
    }

    #region 注销和注册委托
    void AddListener()
    {
        Messenger.AddListener("AIDestroy", OnAIDestroy);
        Messenger<UnitManager>.AddListener("AIDestroyByMission", OnAIDestroyByMission);
        Messenger.AddListener("PlayerDestroy", OnPlayerDestroy);
        Messenger.AddListener("Surrender", OnSurrender);
    }

    void RemoveListener()
    {
        Messenger.RemoveListener("AIDestroy", OnAIDestroy);
        Messenger<UnitManager>.RemoveListener("AIDestroyByMission", OnAIDestroyByMission);
        Messenger.RemoveListener("PlayerDestroy", OnPlayerDestroy);
        Messenger.RemoveListener("Surrender", OnSurrender);
    }
    #endregion
    #region 委托回调方法
    void OnAIDestroyByMission(UnitManager unitManager)
    {
        if (!isFighting)
        {
            return;
        }
        existNPCNum--;

        int insID = unitManager.gameObject.GetInstanceID();
        int score = GetAiScore(insID);
        // A scored kill shows its score and gives no exp; an unscored kill gives aiExp and adds 0
        // to Score.
        if (score > 0)
        {
            MonoSingleton<TextManager>.inst.ShowRewardInfo("score", score);
        }
        else
        {
            int exp = raceData.aiExp;
            fightStatus.AddRewardExp(exp);
            MonoSingleton<TextManager>.inst.ShowRewardInfo("xp", exp);
        }
        Score += score;
        Messenger<int, int>.Broadcast("RefreshLevelRaceX2Score", Score, raceData.targetScore);

        // Example: targetScore 10, Score 7 and a kill worth 4 make 11, which completes the
        // mission.
        if (Score >= raceData.targetScore)
        {
            MissionComplete();
        }
        else
        {
            // 创建新的敌机
            Invoke("CreateNPC", 3.0f);
            // Each kill schedules its own refill, and CreateNPC only adds what is missing up to
            // aiAmt; the new-enemy notice is shown at the same moment.
            Invoke("WarnNewEnemyAppears", 3.0f);
        }
    }
    void OnAIDestroy()
    {
    }
    void OnPlayerDestroy()
    {
        MissionFailed();
    }
    void OnSurrender()
    {
        MissionFailed();
    }
    /// <summary>
    /// 战斗胜利
    /// </summary>
    void MissionComplete()
    {
        if (!isFighting)
        {
            return;
        }

        Passed = 1;
        LevelRaceX2RecordMgr.Inst.CompletedLevelRace(MonoSingleton<BeforeGameInfo>.inst.levelRaceType);
        battleMgr.MissionComplete();
        Finish();
    }
    /// <summary>
    /// 战斗失败
    /// </summary>
    void MissionFailed()
    {
        if (!isFighting)
        {
            return;
        }

        // Passed keeps the 0 set in MissionStart on this path.
        battleMgr.GameFailed();
        Finish();
    }
    void Finish()
    {
        // Shared by both outcomes: ends the battle, cancels pending spawns and warnings, and posts
        // the result that was set just before.
        isFighting = false;
        CancelInvoke();
        StopAllCoroutines();
        battleMgr.PostGameResult();
    }
    #endregion
}
