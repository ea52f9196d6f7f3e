using System.Collections.Generic;

/// <summary>
/// One cannon-only mission: per wave the enemies (level and amount) and the exp and gold paid
/// when the wave is cleared.
/// </summary>
public class COWaveData
{
    private List<List<NPCWaveItem>> npcList;
    private List<int[]> waveReward;

    public COWaveData(List<List<NPCWaveItem>> npcList, List<int[]> waveReward)
    {
        this.npcList = npcList;
        this.waveReward = waveReward;
    }

    public int MaxWave
    {
        get { return npcList.Count; }
    }

    /// <summary>
    /// Waves count from 1.
    /// </summary>
    public List<NPCWaveItem> GetNpcList(int wave)
    {
        return npcList[wave - 1];
    }

    public int GetWaveExp(int wave)
    {
        return waveReward[wave - 1][0];
    }

    public int GetWaveGold(int wave)
    {
        return waveReward[wave - 1][1];
    }
}
