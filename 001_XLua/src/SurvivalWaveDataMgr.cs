/*
 * Loads the survival XML once into kill experience per enemy grade and a list of waves in file
 * order; waves are then read by 1-based number and kill exp by grade.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using System.Globalization;

/// <summary>
/// The survival table ("survivalWaveData"): kill exp per enemy grade and the waves in order.
/// </summary>
public class SurvivalWaveDataMgr : DataMgrSingleton<SurvivalWaveDataMgr>
{
    private List<SurvivalWaveData> waves = new List<SurvivalWaveData>();
    private Dictionary<int, int> killExp = new Dictionary<int, int>();

    protected override void LoadConfig()
    {
        XElement root = XDocument.Parse(ConfigDataHelper.ReadFileContent("survivalWaveData")).Root;
        foreach (XElement kill in root.Elements("kill"))
        {
            // A repeated grade keeps the last value.
            killExp[int.Parse(kill.Attribute("grade").Value)] = int.Parse(kill.Attribute("exp").Value);
        }
        foreach (XElement wave in root.Elements("wave"))
        {
            List<NPCWaveItem> items = new List<NPCWaveItem>();
            foreach (XElement npc in wave.Elements("npc"))
            {
                // Each npc element becomes one NPCWaveItem from its level and amount.
                items.Add(new NPCWaveItem(int.Parse(npc.Attribute("level").Value), int.Parse(npc.Attribute("amount").Value)));
            }
            // distance is parsed with invariant culture; the integer attributes must all be
            // present.
            waves.Add(new SurvivalWaveData(int.Parse(wave.Attribute("exp").Value), int.Parse(wave.Attribute("gold").Value),
                int.Parse(wave.Attribute("diamond").Value), float.Parse(wave.Attribute("distance").Value, CultureInfo.InvariantCulture), items));
        }
    }

    public int MaxWave
    {
        get { return waves.Count; }
    }

    /// <summary>
    /// Waves count from 1.
    /// </summary>
    public SurvivalWaveData GetWaveData(int wave)
    {
        // Wave 1 is the first entry; 0 or anything above MaxWave throws
        // ArgumentOutOfRangeException.
        return waves[wave - 1];
    }

    public int GetKillExp(int grade)
    {
        int exp;
        // Grades not in the table give 0 exp.
        return killExp.TryGetValue(grade, out exp) ? exp : 0;
    }
}
