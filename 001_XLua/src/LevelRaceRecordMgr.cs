using System;
using System.Collections.Generic;
using MiniJSON;

/// <summary>
/// The player's progress in each level race class (the profile's TaskClassA/B/S/X records, JSON
/// {"level": current level, "planes": [chosen plane, ...]}) and this week's races (WeekInfo, JSON
/// {"week": n}).
/// </summary>
public class LevelRaceRecordMgr
{
    private static LevelRaceRecordMgr _inst;

    private readonly Dictionary<LevelRaceType, int> levels = new Dictionary<LevelRaceType, int>();
    private readonly Dictionary<LevelRaceType, List<string>> planes = new Dictionary<LevelRaceType, List<string>>();
    private readonly Dictionary<LevelRaceType, int> lastLevelWins = new Dictionary<LevelRaceType, int>();
    private int week;

    public static LevelRaceRecordMgr Inst
    {
        get
        {
            if (_inst == null)
            {
                _inst = new LevelRaceRecordMgr();
            }
            return _inst;
        }
    }

    public void LoadRecord(LevelRaceType type, string json)
    {
        levels[type] = 1;
        planes[type] = new List<string>();
        lastLevelWins.Remove(type);
        Dictionary<string, object> record = Json.Deserialize(json) as Dictionary<string, object>;
        if (record == null)
        {
            return;
        }
        levels[type] = Convert.ToInt32(record["level"]);
        foreach (object plane in (List<object>)record["planes"])
        {
            planes[type].Add((string)plane);
        }
    }

    public void LoadWeekInfo(string json)
    {
        Dictionary<string, object> info = Json.Deserialize(json) as Dictionary<string, object>;
        week = info == null ? 0 : Convert.ToInt32(info["week"]);
    }

    public int GetCurLevel(LevelRaceType type)
    {
        int level;
        return levels.TryGetValue(type, out level) ? level : 1;
    }

    /// <summary>
    /// The race of the current level is won: the class goes on to its next level; at its last
    /// level it stays there, and the wins there are counted.
    /// </summary>
    public void CompletedLevelRace(LevelRaceType type)
    {
        int level = GetCurLevel(type);
        if (DataMgrSingleton<LevelRaceDataMgr>.Inst.GetLevelRaceData(type, level + 1) != null)
        {
            levels[type] = level + 1;
        }
        else
        {
            int wins;
            lastLevelWins.TryGetValue(type, out wins);
            lastLevelWins[type] = wins + 1;
        }
    }

    /// <summary>
    /// The level is the class's last one and was won before the latest win.
    /// </summary>
    public bool IsRepeatLastLevel(LevelRaceType type, int level)
    {
        int wins;
        lastLevelWins.TryGetValue(type, out wins);
        return DataMgrSingleton<LevelRaceDataMgr>.Inst.GetLevelRaceData(type, level + 1) == null && wins > 1;
    }

    /// <summary>
    /// The plane chosen for the slot; empty when none is.
    /// </summary>
    public string GetChoosePlane(LevelRaceType type, int index)
    {
        List<string> chosen;
        return planes.TryGetValue(type, out chosen) && index < chosen.Count ? chosen[index] : string.Empty;
    }

    private List<LevelRaceDiff> aiDifficulties;

    /// <summary>
    /// The AI difficulty for the player's current level in the race class: the table's row of the mode and class
    /// with the highest level not above it (none: no bonus).
    /// </summary>
    public LevelRaceDiff GetAiDifficult(GameModes mode, LevelRaceType type)
    {
        if (aiDifficulties == null)
        {
            aiDifficulties = ConfigDataHelper.ReadJson<List<LevelRaceDiff>>("levelRaceDiff");
        }
        int level = GetCurLevel(type);
        LevelRaceDiff found = new LevelRaceDiff();
        foreach (LevelRaceDiff diff in aiDifficulties)
        {
            if (diff.Mode == mode && diff.RaceType == type && diff.Level <= level && diff.Level >= found.Level)
            {
                found = diff;
            }
        }
        return found;
    }
}
