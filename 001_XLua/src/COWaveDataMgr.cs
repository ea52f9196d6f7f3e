/*
 * Reads the "coWaveData" XML. Kill elements fill a grade to [exp, gold] map. Each mission becomes
 * a COWaveData of two lists built in the same wave loop: per wave its npc (level, amount) items
 * and its [exp, gold] clear reward. Index i of both lists therefore refers to the same wave.
 * Lookups give null or 0 for unknown keys.
 */
using System.Collections.Generic;
using System.Xml.Linq;

/// <summary>
/// The cannon-only missions table ("coWaveData"): kill rewards per enemy grade, and per mission
/// its waves with their enemies and clear rewards.
/// </summary>
public class COWaveDataMgr : DataMgrSingleton<COWaveDataMgr>
{
    private Dictionary<int, COWaveData> missions = new Dictionary<int, COWaveData>();
    private Dictionary<int, int[]> killReward = new Dictionary<int, int[]>();

    protected override void LoadConfig()
    {
        XElement root = XDocument.Parse(ConfigDataHelper.ReadFileContent("coWaveData")).Root;
        foreach (XElement kill in root.Elements("kill"))
        {
            // A later kill element with the same grade overwrites the earlier one.
            killReward[int.Parse(kill.Attribute("grade").Value)] = new int[] { int.Parse(kill.Attribute("exp").Value), int.Parse(kill.Attribute("gold").Value) };
        }
        foreach (XElement mission in root.Elements("mission"))
        {
            List<List<NPCWaveItem>> npcList = new List<List<NPCWaveItem>>();
            List<int[]> waveReward = new List<int[]>();
            foreach (XElement wave in mission.Elements("wave"))
            {
                List<NPCWaveItem> items = new List<NPCWaveItem>();
                foreach (XElement npc in wave.Elements("npc"))
                {
                    items.Add(new NPCWaveItem(int.Parse(npc.Attribute("level").Value), int.Parse(npc.Attribute("amount").Value)));
                }
                // Both lists grow together once per wave, so they stay equal in length. A wave
                // without npc elements still gets an empty item list and a reward entry.
                npcList.Add(items);
                waveReward.Add(new int[] { int.Parse(wave.Attribute("exp").Value), int.Parse(wave.Attribute("gold").Value) });
            }
            // A duplicate mission id makes Add throw, ending the load.
            missions.Add(int.Parse(mission.Attribute("id").Value), new COWaveData(npcList, waveReward));
        }
    }

    public COWaveData GetCOWaveData(int missionID)
    {
        COWaveData data;
        missions.TryGetValue(missionID, out data);
        return data;
    }

    public int GetKillNpcExp(int grade)
    {
        int[] reward;
        // Index 0 is exp. A grade absent from the table gives 0.
        return killReward.TryGetValue(grade, out reward) ? reward[0] : 0;
    }

    public int GetKillNpcGold(int grade)
    {
        int[] reward;
        return killReward.TryGetValue(grade, out reward) ? reward[1] : 0;
    }
}
