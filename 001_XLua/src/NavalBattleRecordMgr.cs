/*
 * Keeps, in one lazily created instance, which naval subtasks the player has passed: LoadRecord
 * replaces the saved record, and the battle adds subtask ids to per-battle lists that
 * ClearPassedSubtaskInBattlefield empties. Level queries walk a level from NavalBattleDataMgr and
 * check each subtask number against the record, and optionally against this battle's list.
 */
using System.Collections.Generic;
using MiniJSON;

/// <summary>
/// The naval subtasks the player has ever passed (from the profile's TaskWarship record, JSON
/// {"&lt;mission&gt;": {"&lt;level&gt;": [subtask, ...]}}), and those passed in this battle. A
/// mission is played at its first level not yet fully passed.
/// </summary>
public class NavalBattleRecordMgr
{
    private static NavalBattleRecordMgr _inst;

    /// <summary>
    /// Key is "mission/level" as written in the JSON, e.g. "3/2"; value is the subtask numbers
    /// passed there.
    /// </summary>
    private Dictionary<string, List<int>> passed = new Dictionary<string, List<int>>();
    /// <summary>
    /// Holds bare subtask numbers, with no mission or level attached.
    /// </summary>
    private List<int> passedInBattlefield = new List<int>();
    private List<int> newPassedInBattlefield = new List<int>();

    public static NavalBattleRecordMgr Inst
    {
        get
        {
            if (_inst == null)
            {
                _inst = new NavalBattleRecordMgr();
            }
            return _inst;
        }
    }

    public void LoadRecord(string json)
    {
        // Cleared first, so a record that is not a JSON object leaves nothing passed.
        passed.Clear();
        Dictionary<string, object> missions = Json.Deserialize(json) as Dictionary<string, object>;
        if (missions == null)
        {
            return;
        }
        foreach (KeyValuePair<string, object> mission in missions)
        {
            // Each mission value must be an object and each level value a list, or the casts
            // throw.
            foreach (KeyValuePair<string, object> level in (Dictionary<string, object>)mission.Value)
            {
                List<int> subtasks = new List<int>();
                foreach (object id in (List<object>)level.Value)
                {
                    subtasks.Add(System.Convert.ToInt32(id));
                }
                passed[mission.Key + "/" + level.Key] = subtasks;
            }
        }
    }

    public bool IsTaskPassed(int missionID, int level, int subtaskID)
    {
        List<int> subtasks;
        // False when the level has no entry at all.
        return passed.TryGetValue(missionID + "/" + level, out subtasks) && subtasks.Contains(subtaskID);
    }

    public int GetMissionLevel(int missionID)
    {
        NavalBattleBean bean = DataMgrSingleton<NavalBattleDataMgr>.Inst.GetNavalBattleBean(missionID);
        // Returns the first level, from 1, with a subtask missing from the saved record; the last
        // level is never tested and is returned once all earlier ones pass. E.g. with 3 levels and
        // only level 1 done, this gives 2. The mission must exist, as a null bean throws here.
        for (int level = 1; level < bean.LevelCnt; level++)
        {
            if (!IsLevelPassed(bean.GetLevelBean(level), missionID, false))
            {
                return level;
            }
        }
        return bean.LevelCnt;
    }

    /// <summary>
    /// Every subtask of the level passed, before or in this battle.
    /// </summary>
    public bool IsMissionLevelPassedIncludeThisBout(int missionID, int level)
    {
        return IsLevelPassed(DataMgrSingleton<NavalBattleDataMgr>.Inst.GetNavalBattleBean(missionID).GetLevelBean(level), missionID, true);
    }

    private bool IsLevelPassed(NavalBattleLevelBean levelBean, int missionID, bool includeThisBout)
    {
        // Subtask numbers run 1..SubtaskCnt, matching the numbering NavalBattleDataMgr gives while
        // loading.
        for (int id = 1; id <= levelBean.SubtaskCnt; id++)
        {
            if (!IsTaskPassed(missionID, levelBean.level, id) && !(includeThisBout && passedInBattlefield.Contains(id)))
            {
                return false;
            }
        }
        return true;
    }

    public void ClearPassedSubtaskInBattlefield()
    {
        // Clears only the per-battle lists; the saved record in passed stays.
        passedInBattlefield.Clear();
        newPassedInBattlefield.Clear();
    }

    public void AddPassedSubtaskInBattlefield(int subtaskID)
    {
        passedInBattlefield.Add(subtaskID);
    }

    /// <summary>
    /// A subtask passed for the first time ever.
    /// </summary>
    public void AddNewPassedSubtaskInBattlefield(int subtaskID)
    {
        newPassedInBattlefield.Add(subtaskID);
    }
}
