/*
 * Lazily created singleton that scores a finished mission's career subtasks. Each mode entry point
 * sets the mode and mission id, rebuilds the status list from CareerTaskMgr's task for that pair,
 * and stores the inputs the mode supplies. It then evaluates subtasks in order and stops at the
 * first failure, so the completed ones form a prefix of the list. The completed count is compared
 * with the stored star count to flag newly earned subtasks, then recorded. Reward getters read the
 * list afterwards, so they reflect the last evaluation.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class SubtaskStatusMgr
{
    #region 单件

    private SubtaskStatusMgr() { }
    private static SubtaskStatusMgr _inst = null;

    public static SubtaskStatusMgr Inst
    {
        get
        {
            if (_inst == null)
            {
                _inst = new SubtaskStatusMgr();
            }
            return _inst;
        }
    }
    #endregion

    /// <summary>
    /// Inputs persist between calls: the arena mode never sets victory or hit rate, and other modes
    /// never set rank, so those fields keep an earlier call's value or the default.
    /// </summary>
    private bool victory;

    private int killEnemyNum;

    private int rank;

    private float cannonHitRate;

    private CareerTask careerTask;

    private GameModes gameMode;

    private int missionID;

    private List<SubtaskStatus> subtaskStatusList = new List<SubtaskStatus>();

    public List<SubtaskStatus> SubtaskStatusList
    {
        get { return subtaskStatusList; }
    }
    
    #region 决斗模式

    public void CalcSubtask_Duel(int duelID, bool victory)
    {
        gameMode = GameModes.DUEL;
        missionID = duelID;

        InitSubtaskStatusList();
        // Kill count is read from FightStatusDataMgr here, whereas the arena mode takes it as a
        // parameter.
        killEnemyNum = MonoSingleton<FightStatusDataMgr>.inst.KillEnemyNum;
        this.victory = victory;

        CalcSetSubtask();
    }

    #endregion

    #region boss战

    public void CalSubtask_Boss(int bossID, bool victory)
    {
        gameMode = GameModes.BOSS;
        missionID = bossID;

        InitSubtaskStatusList();
        killEnemyNum = MonoSingleton<FightStatusDataMgr>.inst.KillEnemyNum;
        this.victory = victory;

        CalcSetSubtask();
    }
    #endregion
    #region 炮弹游戏
    /// <summary>
    /// 先锋炮弹子任务计算
    /// </summary>
    /// <param name="missionID">任务ID</param>
    /// <param name="cannonHitRate">炮弹命中率</param>
    /// <param name="victory">是否胜利</param>
    public void CalSubtask_CannonOnly(int missionID, float cannonHitRate, bool victory)
    {
        gameMode = GameModes.CANNON_ONLY;
        this.missionID = missionID;

        InitSubtaskStatusList();
        killEnemyNum = MonoSingleton<FightStatusDataMgr>.inst.KillEnemyNum;
        this.victory = victory;
        this.cannonHitRate = cannonHitRate;

        CalcSetSubtask();
    }

    #endregion
    #region 角斗场
    /// <summary>
    /// Sets rank and kill count from the caller and leaves victory and hit rate untouched.
    /// </summary>
    public void CalSubtask_Scuffle(int missionID,int rank, int killEnemyNum)
    {
        gameMode = GameModes.SCUFFLE;
        this.missionID = missionID;

        InitSubtaskStatusList();
        this.killEnemyNum = killEnemyNum;
        this.rank = rank;

        CalcSetSubtask();
    }

    #endregion
    

    /// <summary>
    /// 根据subTaskType 获得符合条件的subTaskStatus ，并初始化
    /// </summary>
    private void InitSubtaskStatusList()
    {
        CareerTask careerTask = DataMgrSingleton<CareerTaskMgr>.Inst.GetCareerTask(gameMode, missionID);
        // A fresh list replaces the old one, so lists obtained earlier from SubtaskStatusList keep
        // the previous results.
        this.subtaskStatusList = new List<SubtaskStatus>();
        foreach (CareerSubtask subTask in careerTask.TaskList)
        {
            this.subtaskStatusList.Add(new SubtaskStatus(subTask));
        }
    }

    /// <summary>
    /// 计算任务结果
    /// </summary>
    private void CalcSetSubtask()
    {
        if (subtaskStatusList == null)
            return ;

        int newCompletedTaskNum = 0;
        foreach (SubtaskStatus subTask in this.subtaskStatusList)
        {
            bool taskCompleted = false;
            // A subtask type with no case here leaves taskCompleted false and ends the scan.
            switch (subTask.SubTask.TaskType)
            {
                case CareerSubtaskType.Victory:
                    if (victory)
                    {
                        taskCompleted = true;
                    }
                    break;
                case CareerSubtaskType.HpLimit:
                    if (MonoBehaviourSingleton<GameInfo>.inst.Player != null)
                    {
                        UnitManager unitManager = MonoBehaviourSingleton<GameInfo>.inst.Player.GetComponent<UnitManager>();
                        if (unitManager != null)
                        {
                            float playerHpRate = unitManager.GetHpRate();

                            // TaskArg is a percentage here: an arg of 80 needs an HP rate of at
                            // least 0.8.
                            if (playerHpRate >= subTask.SubTask.TaskArg * 0.01f)
                            {
                                taskCompleted = true;
                            }
                        }
                    }
                    break;
                case CareerSubtaskType.KillNum:
                    if (killEnemyNum >= subTask.SubTask.TaskArg)
                    {
                        taskCompleted = true;
                    }
                    break;
                case CareerSubtaskType.TimeLimit:
                    // Passes when the elapsed fight time is at most the limit.
                    if (FightTimeMgr.Inst.GameTime <= subTask.SubTask.TaskArg)
                    {
                        taskCompleted = true;
                    }
                    break;
                case CareerSubtaskType.HitRate:
                    // The hit rate is a fraction scaled to percent: 0.75 becomes 75 and meets an
                    // arg of 75.
                    if (cannonHitRate * 100.0f >= subTask.SubTask.TaskArg)
                    {
                        taskCompleted = true;
                    }
                    break;
                case CareerSubtaskType.Rank:
                    // A lower rank is better: rank 2 meets an arg of 3.
                    if (rank <= subTask.SubTask.TaskArg)
                    {
                        taskCompleted = true;
                    }
                    break;
            }

            if (taskCompleted == true)
            {
                subTask.SetCompleted(taskCompleted);
                newCompletedTaskNum++;
            }
            else
            {
                // Stops at the first failed subtask even if later ones would pass; results of
                // pass, fail, pass give a count of 1.
                break;
            }
        }

        // The stored star count marks the index where newly earned stars begin.
        int oldCompletedTaskNum = CareerRecordMgr.Inst.GetStarNum(gameMode,missionID);

        // With 1 star stored and 3 completed now, indices 1 and 2 are flagged new and index 0 is
        // not.
        for (int i = 0; i < subtaskStatusList.Count; i++)
        {
            if (subtaskStatusList[i].Completed == true && i >= oldCompletedTaskNum)
            {
                subtaskStatusList[i].SetIsNew(true);
            }
        }

        // RecordStarNum keeps the stored count when it is higher than this one.
        CareerRecordMgr.Inst.RecordStarNum(gameMode, missionID, newCompletedTaskNum);
    }

    /// <summary>
    /// Returns the status at that index, or null when the index is outside the list.
    /// </summary>
    public SubtaskStatus GetSubtaskStatus(int taskIdx)
    {
        return this.subtaskStatusList.Where((item, idx) => { return idx == taskIdx; }).FirstOrDefault();
    }

    /// <summary>
    /// Sums over all completed subtasks, including previously earned ones, while the crystal
    /// getters pay only for newly flagged ones.
    /// </summary>
    public int GetRewardExp()
    {
        int exp = 0;

        foreach (SubtaskStatus subtask in this.subtaskStatusList)
        {
            if (subtask.Completed)
            {
                exp += subtask.SubTask.RewardExp;
            }
        }

        return exp;
    }

    public int GetRewardGold()
    {
        int gold = 0;

        foreach (SubtaskStatus subtask in this.subtaskStatusList)
        {
            if (subtask.Completed)
            {
                gold += subtask.SubTask.RewardGold;
            }
        }

        return gold;
    }
    /// <summary>
    /// The three crystal getters read indices 0, 1 and 2 and pay RewardCrystal only when that
    /// subtask is flagged new; a shorter list throws ArgumentOutOfRangeException.
    /// </summary>
    public int GetRewardPowerFragment()
    {
        int crystal = 0;
        if (subtaskStatusList[0].IsNew == true)
        {
            crystal = subtaskStatusList[0].SubTask.RewardCrystal;             
        }
       
        return crystal;
    }
    public int GetRewardPowerShard()
    {
        int crystal = 0;
        if (subtaskStatusList[1].IsNew == true)
        {
            crystal = subtaskStatusList[1].SubTask.RewardCrystal;
        }
      
        return crystal;
    }
    public int GetRewardPowerCrystal()
    {
        int crystal = 0;
        if (subtaskStatusList[2].IsNew == true)
        {
            crystal = subtaskStatusList[2].SubTask.RewardCrystal;
        }       
        return crystal;
    }
}
