/*
 * Runs a timed one-on-one duel against a single NPC plane. "ApplyResult" messages carry attacker
 * and victim names, which are matched against the stored player plane name and NPC object name. A
 * kill adds to the DuelScoreData counters and respawns the victim 3 s later. Update polls
 * FightTimeMgr, and on timeout the two death counts decide win or failure. Surrender always ends
 * in failure.
 */
using UnityEngine;


/// <summary>
/// Holds the duel tallies. Each counter sits in an XInt field and is exposed through a plain int
/// property.
/// </summary>
public class DuelScoreData
{
    public string playerPlaneName;
    public string enemyName;
    private XInt __kills = new XInt();
    private XInt __killedTimes = new XInt();
    private XInt __enemyKills = new XInt();
    private XInt __enemyKilledTimes = new XInt();
    /// 击杀敌机数量
    public int kills
    {
        get { return __kills.Value; }
        set { __kills.Value = value; }
    }
    /// 被击杀次数
    public int killedTimes
    {
        get { return __killedTimes.Value; }
        set { __killedTimes.Value = value; }
    }
    /// 敌机击杀次数
    public int enemyKills
    {
        get { return __enemyKills.Value; }
        set { __enemyKills.Value = value; }
    }
    /// 敌机被击杀次数
    public int enemyKilledTimes
    {
        get { return __enemyKilledTimes.Value; }
        set { __enemyKilledTimes.Value = value; }
    }
}

public class DuelController : BaseMissionController
{
    private DuelData duelData;

    // 敌机名
    private string npcObjName;

    private DuelScoreData scoreData;


    #region Life Cycle
    void Start()
    {
        scoreData = new DuelScoreData();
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
        // Runs every frame. The isFighting guard and enabled = false in Timeout keep the result
        // from being posted more than once.
        if (FightTimeMgr.Inst.IsTimeOut())
        {
            Timeout();
        }
    }

    protected override void MissionStart()
    {
        base.MissionStart();
        // scoreData was created in Start just before this call, so its other counters are already
        // zero.
        scoreData.killedTimes = 0;

        CreatePlayerPlane();
        // missionID is read here, after the player plane is created, because CreatePlayerPlane
        // does not use it.
        missionID = MonoSingleton<BeforeGameInfo>.inst.missionIndex;
        duelData = DataMgrSingleton<DuelDataMgr>.Inst.GetDuelData(missionID);
        scoreData.enemyName = duelData.NpcPlane;
        // The first NPC appears 3 s after the start, the same delay used for respawns.
        Invoke("CreateNPC", 3);

        FightTimeMgr.Inst.Timing(duelData.GameTime);
    }

    void CreateNPC()
    {
        UnitPos unitPos = new UnitPos();
        scoreData.enemyName = duelData.NpcPlane;
        unitPos.unitCode = duelData.NpcPlane;
        unitPos.specificType = SpecificType.RobotPlanes;
        unitPos.grade = duelData.NpcLev;
        unitPos.isTarget = true;
        unitPos.camp = Camps.Red;
        unitPos.position = NpcBirthPointMgr.GetClosetPostion(MonoBehaviourSingleton<GameInfo>.inst.PlayerPosition, 3500) + new Vector3(Random.value * 300, 0, Random.value * 300);
        unitPos.rotation = Quaternion.LookRotation(MonoBehaviourSingleton<GameInfo>.inst.PlayerPosition - unitPos.position);
        GameObject npc = GameObjectCreator.CreateUnit(unitPos);
        // Rewritten on every respawn, so OnApplyResult always matches the NPC that is currently
        // alive.
        npcObjName = npc.name;
    }

    void CreatePlayerPlane()
    {
        PlayerInfo playerInfo = new PlayerInfo(Singleton<PlaneRecordMgr>.inst.CurrentPlane, NpcBirthPointMgr.GetPlayerDefaultBirthPos(), Quaternion.identity);
        GameObject plane = GameObjectCreator.CreatePlayerPlane(ref playerInfo, true);
        playerPlaneAction = MonoBehaviourSingleton<GameInfo>.inst.Player.GetComponent<PlayerPlaneAction>();
        // Also refreshed on each respawn, because OnApplyResult identifies the player by this
        // name.
        scoreData.playerPlaneName = plane.name;
    }

    /// 战斗胜负判定
    void Timeout()
    {
        if (!isFighting)
        {
            return;
        }

        isFighting = false;
        CancelInvoke();
        StopAllCoroutines();
        // The side that died less often wins. For example, player deaths 2 against enemy deaths 3
        // is a win, while a tie at 3 each and a count of 4 against 3 both take the failure path.
        if (scoreData.killedTimes < scoreData.enemyKilledTimes)
        {
            SubtaskStatusMgr.Inst.CalcSubtask_Duel(missionID, true);
            battleMgr.MissionComplete();
        }
        else if (scoreData.killedTimes > scoreData.enemyKilledTimes)
        {
            SubtaskStatusMgr.Inst.CalcSubtask_Duel(missionID, false);
            battleMgr.GameFailed();
        }
        else
        {
            SubtaskStatusMgr.Inst.CalcSubtask_Duel(missionID, false);
            battleMgr.GameFailed();
        }

        AddSubtaskReward();

        battleMgr.PostGameResult();
        // Disabling the component stops Update from polling the timeout.
        enabled = false;
    }
    void Surrender()
    {
        if (!isFighting)
        {
            return;
        }
        isFighting = false;
        CancelInvoke();
        StopAllCoroutines();
        SubtaskStatusMgr.Inst.CalcSubtask_Duel(missionID, false);
        battleMgr.GameFailed();

        AddSubtaskReward();

        battleMgr.PostGameResult();
        enabled = false;
    }

    private void RewardCraystal(int npcLev)
    {
        CrystalRewardParam param = DataMgrSingleton<CrystalRewardMgr>.Inst.DuelParam;
        int[] amountList = new int[param.Prob.Length];
        for (int i = 0; i < param.Prob.Length; i++)
        {
            float prob = param.Prob[i];
            // The base chance is multiplied by (npcLev + 10) before adjustment. Example: 0.01 at
            // NPC level 5 becomes 0.15.
            prob *= (npcLev + 10);
            prob = AdjustCrystalProb(prob, i);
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

    void RefreshScore()
    {
        // Sends the enemy's death count first and the player's death count second.
        Messenger<int, int>.Broadcast("RefreshFightScore", scoreData.enemyKilledTimes, scoreData.killedTimes);
    }

    #region 注销和注册委托
    void AddListener()
    {
        Messenger<string, string>.AddListener("ApplyResult", OnApplyResult);
        Messenger.AddListener("RequestRefreshDuelScore", RequestRefreshDuelScore);
        Messenger.AddListener("Surrender", Surrender);
    }
    void RemoveListener()
    {
        Messenger<string, string>.RemoveListener("ApplyResult", OnApplyResult);
        Messenger.RemoveListener("RequestRefreshDuelScore", RequestRefreshDuelScore);
        Messenger.RemoveListener("Surrender", Surrender);
    }
    #endregion
    #region 委托回调方法
    void OnApplyResult(string attackName, string antiName)
    {
        if (!isFighting)
        {
            return;
        }
        // antiName is the victim. Any victim other than the player plane is counted as an enemy
        // death and respawns as the NPC.
        if (antiName == scoreData.playerPlaneName)
        {
            scoreData.killedTimes++;
            Invoke("CreatePlayerPlane", 3);
            MonoSingleton<FadeControl>.inst.FadeoutThenFadein(2.5f);
        }
        else
        {
            scoreData.enemyKilledTimes++;
            Invoke("CreateNPC", 3);
        }

        // The attacker is checked separately from the victim. Only kills made by the player plane
        // earn exp, gold, crystals and the kill counter.
        if (attackName == scoreData.playerPlaneName)
        {
            scoreData.kills++;

            fightStatus.KillEnemyNum++;
            fightStatus.AddRewardExp(duelData.Exp);
            fightStatus.AddRewardGold(duelData.Gold);
            RewardCraystal(duelData.NpcLev);
            MonoSingleton<TextManager>.inst.ShowRewardInfo("xp", duelData.Exp);

            Messenger<int>.Broadcast("RefreshKills", scoreData.kills);
        }
        else if (attackName == npcObjName)
        {
            scoreData.enemyKills++;
        }
        // The score broadcast runs 0.1 s later rather than at once.
        Invoke("RefreshScore", 0.1f);
    }
    void RequestRefreshDuelScore()
    {
        Messenger<DuelScoreData, string>.Broadcast("RefreshDuelScore", scoreData, UserProfile.inst.UserAlias);
    }
    #endregion
}
