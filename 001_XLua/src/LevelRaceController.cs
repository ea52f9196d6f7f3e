/*
 * Runs a level race. The player has three lives, each flown in one of up to three chosen planes,
 * against the NPC grades listed in raceData.PlaneList. At most NpcLimit NPCs are alive at once,
 * and each kill tops the field up again. The battle is won when the list is used up and every NPC
 * is dead. It is lost on timeout, on losing the last life, or on surrender, and the static Passed
 * records the outcome.
 */
using UnityEngine;


/// 等级赛战斗控制器
public class LevelRaceController : BaseMissionController
{
    private LevelRaceData raceData;
    private static XInt __passed = new XInt();
    /// 战斗执行结果。
    /// 1成功；0失败；-1流局（适合等级赛的胜利条件目前有两种：
    /// ① 全歼
    /// ② 胜利等级列表中的所有飞机。跑完为止。
    /// 当前是①。
    /// 此设计向后兼容。）
    public static int Passed
    {
        get { return __passed.Value; }
        private set { __passed.Value = value; }
    }

    private XInt __life = new XInt();
    /// 飞机命
    private int life
    {
        get { return __life.Value; }
        set { __life.Value = value; }
    }
    private XInt __activePlaneIdx = new XInt();
    /// 激活的飞机序号
    private int activePlaneIdx
    {
        get { return __activePlaneIdx.Value; }
        set { __activePlaneIdx.Value = value; }
    }

    /// 已经创建的NPC数
    private int createdNPCNum;
    /// 现存的NPC数
    private int existNPCNum;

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
        createdNPCNum = 0;
        existNPCNum = 0;
        activePlaneIdx = 0;
        // Three lives match the three plane indexes, 0 to 2, that GetCurrentActivePlane handles.
        life = 3;

        base.MissionStart();
        Passed = 0;
        raceData = DataMgrSingleton<LevelRaceDataMgr>.Inst.GetLevelRaceData(MonoSingleton<BeforeGameInfo>.inst.levelRaceType, missionID);
        CreatePlayerPlane();

        // 创建敌机
        Invoke("CreateNPC", FirstWaveWaitTime + InfoTotalTime + WaveStartDelayTime);

        // The race length comes from raceData.Time, and Update checks FightTimeMgr for timeout
        // every frame.
        FightTimeMgr.Inst.Timing(raceData.Time);
    }

    void CreatePlayerPlane()
    {
        string activePlane = GetCurrentActivePlane();
        PlayerInfo playerInfo = new PlayerInfo(activePlane, NpcBirthPointMgr.GetPlayerDefaultBirthPos(), Quaternion.identity);
        GameObjectCreator.CreatePlayerPlane(ref playerInfo, true);
        playerPlaneAction = MonoBehaviourSingleton<GameInfo>.inst.Player.GetComponent<PlayerPlaneAction>();
        // The index is raised after the plane is created, so the next respawn uses the next chosen
        // plane.
        activePlaneIdx++;
    }

    private string GetCurrentActivePlane()
    {
        if (activePlaneIdx == 0)
        {
            return LevelRaceRecordMgr.Inst.GetChoosePlane(raceData.RaceType, 0);
        }
        else if (activePlaneIdx == 1)
        {
            return LevelRaceRecordMgr.Inst.GetChoosePlane(raceData.RaceType, 1);
        }
        else if (activePlaneIdx == 2)
        {
            return LevelRaceRecordMgr.Inst.GetChoosePlane(raceData.RaceType, 2);
        }
        // Any index past 2 is logged and falls back to the first chosen plane.
        MyDebug.Debug.LogError("invalid activePlaneIdx >>>" + activePlaneIdx);
        return LevelRaceRecordMgr.Inst.GetChoosePlane(raceData.RaceType, 0);
    }

    void CreateNPC()
    {
        // 创建敌机
        while (createdNPCNum < raceData.PlaneList.Count)
        {
            // Spawning stops once NpcLimit NPCs are alive; the rest are created from
            // OnAIDestroyByMission as kills free slots.
            if (existNPCNum >= raceData.NpcLimit)
            {
                break;
            }
            UnitPos unitPos = new UnitPos();
            unitPos.specificType = SpecificType.LevelRacePlane;
            unitPos.grade = raceData.PlaneList[createdNPCNum];
            unitPos.isTarget = true;
            unitPos.camp = Camps.Red;
            // The closest and second-closest birth points alternate: the 1st, 3rd, 5th… NPCs use
            // the closest, and the 2nd, 4th… use the second closest, each with a random offset of
            // up to 150.
            if ((createdNPCNum + 1) % 2 != 0)
            {
                unitPos.position = NpcBirthPointMgr.GetClosetPostion(MonoBehaviourSingleton<GameInfo>.inst.PlayerPosition, 2000) + Random.onUnitSphere * 150;
            }
            else
            {
                unitPos.position = NpcBirthPointMgr.GetSecondClosetPostion(MonoBehaviourSingleton<GameInfo>.inst.PlayerPosition, 2000) + Random.onUnitSphere * 150;
            }
            unitPos.rotation = Quaternion.LookRotation(MonoBehaviourSingleton<GameInfo>.inst.PlayerPosition - unitPos.position);
            GameObjectCreator.CreateUnit(unitPos);
            createdNPCNum++;
            existNPCNum++;
        }
    }

    // 超时，战斗失败。
    void Timeout()
    {
        Defeated();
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
        // 获取经验
        int exp = raceData.Exp;
        fightStatus.AddRewardExp(exp);
        // The live count drops before the refill, so CreateNPC sees the slot that just opened.
        existNPCNum--;
        MonoSingleton<TextManager>.inst.ShowRewardInfo("xp", exp);
        if (createdNPCNum < raceData.PlaneList.Count)
        {
            CreateNPC();
        }
        // Because the refill runs first, the live count (with a positive NpcLimit) only reaches
        // zero when no entries of PlaneList remain to spawn.
        if (existNPCNum <= 0)
        {
            Win();
        }
    }

    void OnAIDestroy()
    {
    }

    void OnPlayerDestroy()
    {
        if (!isFighting)
        {
            return;
        }
        // Starting at 3, the first two deaths respawn the player after 3 s with a fade, and the
        // third death fails the race.
        life--;
        if (life <= 0)
        {
            Defeated();
        }
        else
        {
            Invoke("CreatePlayerPlane", 3.0f);
            MonoSingleton<FadeControl>.inst.FadeoutThenFadein(2.5f);
        }
    }
    void OnSurrender()
    {
        Defeated();
    }
    /// <summary>
    /// 战斗胜利
    /// </summary>
    void Win()
    {
        if (!isFighting)
        {
            return;
        }

        // The race record is updated before the current level is read, so the repeat-gold check
        // sees the level after this completion.
        Passed = 1;
        LevelRaceRecordMgr.Inst.CompletedLevelRace(MonoSingleton<BeforeGameInfo>.inst.levelRaceType);
        int curLevel = LevelRaceRecordMgr.Inst.GetCurLevel(MonoSingleton<BeforeGameInfo>.inst.levelRaceType);
        if (LevelRaceRecordMgr.Inst.IsRepeatLastLevel(MonoSingleton<BeforeGameInfo>.inst.levelRaceType, curLevel))
        {
            fightStatus.AddRewardGold(raceData.RepeatGold);
        }
        isFighting = false;
        CancelInvoke();
        StopAllCoroutines();
        battleMgr.MissionComplete();
        battleMgr.PostGameResult();
    }
    /// <summary>
    /// 战斗失败
    /// </summary>
    void Defeated()
    {
        if (!isFighting)
        {
            return;
        }
        // Setting isFighting, cancelling invokes and stopping coroutines first means no pending
        // respawn or spawn runs after the result is posted.
        isFighting = false;
        CancelInvoke();
        StopAllCoroutines();
        battleMgr.GameFailed();
        battleMgr.PostGameResult();
    }
    #endregion
}
