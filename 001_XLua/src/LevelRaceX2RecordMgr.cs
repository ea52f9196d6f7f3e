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
}
