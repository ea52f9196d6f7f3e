/*
 * Parses the XML naval battle table once, in LoadConfig, into three lookups: warship prefab and
 * code by warship id, mission beans by mission id, and subtask rewards by a
 * "mission/level/subtask" string key. Levels and subtasks carry no id in the file; they are
 * numbered from 1 in document order while parsing, and those numbers form the reward key, so
 * GetNavalBattleRewardBean must be called with the same positions. Every attribute read must exist
 * and parse, or loading throws.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Globalization;

/// <summary>
/// The naval missions table ("navalBattleData"): the warships (prefab and unit code), and per
/// mission its levels and their subtasks, each with its rewards. Coordinate and warship lists are
/// comma-separated ids.
/// </summary>
public class NavalBattleDataMgr : DataMgrSingleton<NavalBattleDataMgr>
{
    /// <summary>
    /// Keyed by the mission's id attribute; a repeated id replaces the earlier mission.
    /// </summary>
    private Dictionary<int, NavalBattleBean> missions = new Dictionary<int, NavalBattleBean>();
    /// <summary>
    /// Key is mission id, level number and subtask number joined by '/', e.g. mission 3, level 2,
    /// subtask 1 gives "3/2/1".
    /// </summary>
    private Dictionary<string, NavalBattleRewardBean> rewards = new Dictionary<string, NavalBattleRewardBean>();
    /// <summary>
    /// Each value holds two entries: index 0 the prefab attribute, index 1 the code attribute.
    /// </summary>
    private Dictionary<int, string[]> warships = new Dictionary<int, string[]>();

    protected override void LoadConfig()
    {
        XElement root = XDocument.Parse(ConfigDataHelper.ReadFileContent("navalBattleData")).Root;
        foreach (XElement w in root.Elements("warship"))
        {
            warships[GetInt(w, "id")] = new string[] { w.Attribute("prefab").Value, w.Attribute("code").Value };
        }
        foreach (XElement m in root.Elements("mission"))
        {
            NavalBattleBean bean = new NavalBattleBean();
            bean.id = GetInt(m, "id");
            foreach (XElement l in m.Elements("level"))
            {
                NavalBattleLevelBean levelBean = new NavalBattleLevelBean();
                // Numbered as bean.LevelCnt plus one, read before this level is added to
                // bean.levelList.
                levelBean.level = bean.LevelCnt + 1;
                // Enum.Parse here is case-sensitive and throws on a name PlaneCategory doesn't
                // define.
                levelBean.planeCategory = (PlaneCategory)Enum.Parse(typeof(PlaneCategory), l.Attribute("planeCategory").Value);
                foreach (XElement s in l.Elements("subtask"))
                {
                    NavalBattleSubtaskBean sub = new NavalBattleSubtaskBean();
                    // Subtask numbering restarts for every level, taken from levelBean.SubtaskCnt
                    // before this subtask is added.
                    sub.id = levelBean.SubtaskCnt + 1;
                    sub.taskType = (NavalBattleSubtaskType)Enum.Parse(typeof(NavalBattleSubtaskType), s.Attribute("taskType").Value);
                    // Invariant culture, so the decimal point is always '.' whatever the device
                    // locale.
                    sub.taskArg = float.Parse(s.Attribute("taskArg").Value, CultureInfo.InvariantCulture);
                    sub.playerCoordList = GetList(s, "playerCoord");
                    sub.enemyPlaneCoordList = GetList(s, "enemyPlaneCoord");
                    sub.enemyWarshipList = GetList(s, "warships");
                    sub.enemyWarshipCoordList = GetList(s, "warshipCoords");
                    sub.enemyPlaneModel = s.Attribute("enemyPlaneModel").Value;
                    sub.enemyPlaneAmt = GetInt(s, "enemyPlaneAmt");
                    sub.enemyPlaneLev = GetInt(s, "enemyPlaneLev");
                    sub.enemyCannonBatteryLev = GetInt(s, "cannonBatteryLev");
                    sub.enemyMissileBatteryLev = GetInt(s, "missileBatteryLev");
                    levelBean.subtaskList.Add(sub);

                    XElement r = s.Element("reward");
                    NavalBattleRewardBean reward = new NavalBattleRewardBean();
                    reward.majorReward = new NavalBattleTaskReward();
                    reward.majorReward.rewardType = (NavalBattleTaskRewardType)Enum.Parse(typeof(NavalBattleTaskRewardType), r.Attribute("type").Value);
                    reward.majorReward.rewardAmount = GetInt(r, "amount");
                    reward.npcPlaneExp = GetInt(r, "npcPlaneExp");
                    reward.npcPlaneGold = GetInt(r, "npcPlaneGold");
                    reward.cannonBatteryExp = GetInt(r, "cannonBatteryExp");
                    reward.cannonBatteryGold = GetInt(r, "cannonBatteryGold");
                    reward.missileBatteryExp = GetInt(r, "missileBatteryExp");
                    reward.missileBatteryGold = GetInt(r, "missileBatteryGold");
                    // Each subtask must have a reward child; the key uses the numbers just
                    // assigned, so a repeated mission id overwrites the same keys.
                    rewards[bean.id + "/" + levelBean.level + "/" + sub.id] = reward;
                }
                bean.levelList.Add(levelBean);
            }
            missions[bean.id] = bean;
        }
    }

    private static int GetInt(XElement e, string name)
    {
        return int.Parse(e.Attribute(name).Value);
    }

    private static List<int> GetList(XElement e, string name)
    {
        List<int> list = new List<int>();
        // Empty pieces are dropped, so an empty attribute gives an empty list and "4,,5" gives [4,
        // 5]; any non-integer piece throws.
        foreach (string id in e.Attribute(name).Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
        {
            list.Add(int.Parse(id));
        }
        return list;
    }

    public NavalBattleBean GetNavalBattleBean(int missionID)
    {
        NavalBattleBean bean;
        // An unknown mission id returns null instead of throwing.
        missions.TryGetValue(missionID, out bean);
        return bean;
    }

    public NavalBattleRewardBean GetNavalBattleRewardBean(int missionID, int level, int subtaskID)
    {
        NavalBattleRewardBean reward;
        // Builds the same "mission/level/subtask" key LoadConfig stored; null when absent.
        rewards.TryGetValue(missionID + "/" + level + "/" + subtaskID, out reward);
        return reward;
    }

    public string GetWarshipPrefabName(int warshipID)
    {
        // The indexer throws KeyNotFoundException for a warship id not in the table.
        return warships[warshipID][0];
    }

    public string GetWarshipCode(int warshipID)
    {
        return warships[warshipID][1];
    }
}
