using System.Collections.Generic;

/// <summary>
/// One boss mission: its ordinary waves (the last also brings the boss) and the boss's grade and
/// rewards.
/// </summary>
public class BossWaveData
{
    private List<NPCWaveItem> waveList;

    public BossWaveData(int bossPlaneID, int bossExp, int bossGold, List<NPCWaveItem> waveList)
    {
        BossPlaneID = bossPlaneID;
        BossExp = bossExp;
        BossGold = bossGold;
        this.waveList = waveList;
    }

    public int BossPlaneID { get; private set; }
    public int BossExp { get; private set; }
    public int BossGold { get; private set; }

    public int MaxWave
    {
        get { return waveList.Count; }
    }

    /// <summary>
    /// Waves count from 1.
    /// </summary>
    public NPCWaveItem GetNPCWaveItem(int wave)
    {
        return waveList[wave - 1];
    }
}
