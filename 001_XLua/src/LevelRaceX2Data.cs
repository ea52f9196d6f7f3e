using System.Collections.Generic;

/// <summary>
/// The levels of one score race class.
/// </summary>
public class LevelRaceX2Data
{
    private List<LevelRaceX2LevelData> levels;

    public LevelRaceX2Data(List<LevelRaceX2LevelData> levels)
    {
        this.levels = levels;
    }

    public LevelRaceX2LevelData GetLevelData(int level)
    {
        return levels.Find(l => l.level == level);
    }
}
