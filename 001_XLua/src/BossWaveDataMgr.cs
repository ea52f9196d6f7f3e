/*
 * Parses the "bossWaveData" XML into two dictionaries. Each kill element maps a grade to an [exp,
 * gold] pair. Each mission element becomes a BossWaveData built from the boss plane id, boss exp,
 * boss gold and its ordered wave (level, amount) items. The getters read these maps and give null
 * or 0 for unknown keys.
 */
using System.Collections.Generic;
using System.Xml.Linq;

/// <summary>
/// The boss missions table ("bossWaveData"): kill rewards per ordinary enemy grade, and per
/// mission its waves (level and amount) and the boss.
/// </summary>
public class BossWaveDataMgr : DataMgrSingleton<BossWaveDataMgr>
{
    private Dictionary<int, BossWaveData> missions = new Dictionary<int, BossWaveData>();
    private Dictionary<int, int[]> killReward = new Dictionary<int, int[]>();

    protected override void LoadConfig()
    {
        XElement root = XDocument.Parse(ConfigDataHelper.ReadFileContent("bossWaveData")).Root;
        foreach (XElement kill in root.Elements("kill"))
        {
            // With indexer assignment, a repeated grade keeps the last kill element. Index 0 holds
            // exp and index 1 gold, as the two getters read them.
            killReward[int.Parse(kill.Attribute("grade").Value)] = new int[] { int.Parse(kill.Attribute("exp").Value), int.Parse(kill.Attribute("gold").Value) };
        }
        foreach (XElement mission in root.Elements("mission"))
        {
            List<NPCWaveItem> waves = new List<NPCWaveItem>();
            foreach (XElement wave in mission.Elements("wave"))
            {
                waves.Add(new NPCWaveItem(int.Parse(wave.Attribute("level").Value), int.Parse(wave.Attribute("amount").Value)));
            }
            // Add throws on a duplicate mission id, unlike the grade map. A missing attribute
            // (null from Attribute) or non-numeric text also throws and stops the load.
            missions.Add(int.Parse(mission.Attribute("id").Value), new BossWaveData(int.Parse(mission.Attribute("bossPlaneID").Value),
                int.Parse(mission.Attribute("bossExp").Value), int.Parse(mission.Attribute("bossGold").Value), waves));
        }
    }

    public BossWaveData GetBossWaveData(int missionID)
    {
        BossWaveData data;
        // An unknown id leaves data null, so callers get null rather than an exception.
        missions.TryGetValue(missionID, out data);
        return data;
    }

    public int GetKillOrdinaryNpcExp(int grade)
    {
        int[] reward;
        return killReward.TryGetValue(grade, out reward) ? reward[0] : 0;
    }

    public int GetKillOrdinaryNpcGold(int grade)
    {
        int[] reward;
        return killReward.TryGetValue(grade, out reward) ? reward[1] : 0;
    }
}
