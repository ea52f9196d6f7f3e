using System.Collections.Generic;

/// <summary>
/// One survival wave: its enemies, how far from the player they appear, the exp and gold paid
/// when it is cleared, and the crystals (Diamond) paid the first time it is beaten.
/// </summary>
public class SurvivalWaveData
{
    public SurvivalWaveData(int exp, int gold, int diamond, float distance, List<NPCWaveItem> waveItemList)
    {
        Exp = exp;
        Gold = gold;
        Diamond = diamond;
        Distance = distance;
        WaveItemList = waveItemList;
    }

    public int Exp { get; private set; }
    public int Gold { get; private set; }
    public int Diamond { get; private set; }
    public float Distance { get; private set; }
    public List<NPCWaveItem> WaveItemList { get; private set; }
}
