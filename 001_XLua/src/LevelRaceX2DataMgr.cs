/*
 * Reads the "levelRaceX2Data" XML. Each race element's type attribute becomes a LevelRaceType, and
 * its level elements, kept in file order rather than sorted by id, become LevelRaceX2LevelData
 * items wrapped in one LevelRaceX2Data. Lookups by type return null when the file has no such
 * race. Any missing attribute or unparsable number throws and stops the load.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Globalization;

/// <summary>
/// The score race table ("levelRaceX2Data"): per race class its levels.
/// </summary>
public class LevelRaceX2DataMgr : DataMgrSingleton<LevelRaceX2DataMgr>
{
    private Dictionary<LevelRaceType, LevelRaceX2Data> races = new Dictionary<LevelRaceType, LevelRaceX2Data>();

    protected override void LoadConfig()
    {
        foreach (XElement race in XDocument.Parse(ConfigDataHelper.ReadFileContent("levelRaceX2Data")).Root.Elements("race"))
        {
            List<LevelRaceX2LevelData> levels = new List<LevelRaceX2LevelData>();
            foreach (XElement l in race.Elements("level"))
            {
                LevelRaceX2LevelData data = new LevelRaceX2LevelData();
                data.level = int.Parse(l.Attribute("id").Value);
                // The invariant culture makes "1.5" parse the same on every device locale. Under a
                // comma-decimal locale it would otherwise fail or be misread.
                data.time = float.Parse(l.Attribute("time").Value, CultureInfo.InvariantCulture);
                data.minSI = float.Parse(l.Attribute("minSI").Value, CultureInfo.InvariantCulture);
                data.maxSI = float.Parse(l.Attribute("maxSI").Value, CultureInfo.InvariantCulture);
                data.scoreProb = float.Parse(l.Attribute("scoreProb").Value, CultureInfo.InvariantCulture);
                data.aiAmt = int.Parse(l.Attribute("aiAmt").Value);
                data.aiLev = int.Parse(l.Attribute("aiLev").Value);
                data.aiMaxScore = int.Parse(l.Attribute("aiMaxScore").Value);
                data.aiExp = int.Parse(l.Attribute("aiExp").Value);
                data.targetScore = int.Parse(l.Attribute("targetScore").Value);
                levels.Add(data);
            }
            // A repeated type overwrites the earlier race. The name must match A, B, S or X with
            // the same case, or Enum.Parse throws.
            races[(LevelRaceType)Enum.Parse(typeof(LevelRaceType), race.Attribute("type").Value)] = new LevelRaceX2Data(levels);
        }
    }

    public LevelRaceX2Data GetLevelRaceX2Data(LevelRaceType type)
    {
        LevelRaceX2Data data;
        races.TryGetValue(type, out data);
        return data;
    }
}
