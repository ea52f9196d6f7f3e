using System;
using System.Collections.Generic;
using MiniJSON;

/// <summary>
/// The player's progress in the double level race (the profile's TaskLevelRaceX2 record, JSON
/// {"level": current level}).
/// </summary>
public class LevelRaceX2RecordMgr
{
    private static LevelRaceX2RecordMgr _inst;

    private int level = 1;

    public static LevelRaceX2RecordMgr Inst
    {
        get
        {
            if (_inst == null)
            {
                _inst = new LevelRaceX2RecordMgr();
            }
            return _inst;
        }
    }

    public void LoadRecord(string json)
    {
        Dictionary<string, object> record = Json.Deserialize(json) as Dictionary<string, object>;
        level = record == null ? 1 : Convert.ToInt32(record["level"]);
    }

    /// <summary>
    /// The current level is won: the race goes on to its next level, if the class has one.
    /// </summary>
    public void CompletedLevelRace(LevelRaceType type)
    {
        LevelRaceX2Data data = DataMgrSingleton<LevelRaceX2DataMgr>.Inst.GetLevelRaceX2Data(type);
        if (data != null && data.GetLevelData(level + 1) != null)
        {
            level++;
        }
    }
}
