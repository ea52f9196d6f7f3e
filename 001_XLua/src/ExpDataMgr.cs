using System;
using System.Collections.Generic;
using MiniJSON;

/// <summary>
/// The experience table (config "expData", a JSON list): entry n is the total experience at which
/// level n + 1 starts; the last entry starts the top level.
/// </summary>
public class ExpDataMgr : DataMgrSingleton<ExpDataMgr>
{
    private readonly List<int> levelStart = new List<int>();

    protected override void LoadConfig()
    {
        levelStart.Clear();
        foreach (object exp in (List<object>)Json.Deserialize(ConfigDataHelper.ReadFileContent("expData")))
        {
            levelStart.Add(Convert.ToInt32(exp));
        }
    }

    public int GetLevel(int exp)
    {
        int level = 1;
        while (level < levelStart.Count && exp >= levelStart[level])
        {
            level++;
        }
        return level;
    }

    /// <summary>
    /// How far the experience has come through its level, 0 to 1; 1 at the top level.
    /// </summary>
    public float CalcLevelProgress(int exp)
    {
        int level = GetLevel(exp);
        if (level >= levelStart.Count)
        {
            return 1f;
        }
        return (float)(exp - levelStart[level - 1]) / (levelStart[level] - levelStart[level - 1]);
    }
}
