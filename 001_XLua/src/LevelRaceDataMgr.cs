using System;
using System.Collections.Generic;
using System.Xml.Linq;

/// <summary>
/// The level race table ("levelRaceData"): per race class and level, the rewards, the time, how
/// many enemies fly at once and the grades of all enemies in the order they come.
/// </summary>
public class LevelRaceDataMgr : DataMgrSingleton<LevelRaceDataMgr>
{
    private List<LevelRaceData> dataList = new List<LevelRaceData>();

    protected override void LoadConfig()
    {
        foreach (XElement race in XDocument.Parse(ConfigDataHelper.ReadFileContent("levelRaceData")).Root.Elements())
        {
            List<int> planeList = new List<int>();
            foreach (string grade in race.Attribute("planes").Value.Split(','))
            {
                planeList.Add(int.Parse(grade));
            }
            dataList.Add(new LevelRaceData((LevelRaceType)Enum.Parse(typeof(LevelRaceType), race.Attribute("type").Value), Get(race, "level"),
                Get(race, "exp"), Get(race, "diamond"), Get(race, "gold"), Get(race, "powerFragment"), Get(race, "powerShard"),
                Get(race, "powerCrystal"), Get(race, "repeatGold"), Get(race, "npcLimit"), Get(race, "time"), planeList));
        }
    }

    private static int Get(XElement element, string name)
    {
        return int.Parse(element.Attribute(name).Value);
    }

    public LevelRaceData GetLevelRaceData(LevelRaceType type, int level)
    {
        return dataList.Find(d => d.RaceType == type && d.Level == level);
    }
}
