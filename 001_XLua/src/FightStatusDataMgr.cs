/// <summary>
/// What the player earned in this battle: kills, gold, exp and crystals, and in survival the
/// best wave reached. It belongs to the battle scene, so each battle starts from zero.
/// </summary>
public class FightStatusDataMgr : MonoSingleton<FightStatusDataMgr>
{
    public int KillEnemyNum { get; set; }
    public int RewardGold { get; private set; }
    public int RewardExp { get; private set; }
    public int RewardPowerCrystal { get; private set; }
    public int RewardPowerFragment { get; private set; }
    public int RewardPowerShard { get; private set; }
    public int MaxWave { get; private set; }
    public int SurvialExtraCrystal { get; private set; }
    public int SurvialNewGetCrystalWave { get; set; }

    public void AddRewardGold(int gold)
    {
        RewardGold += gold;
    }

    public void AddRewardExp(int exp)
    {
        RewardExp += exp;
    }

    public void AddRewardPowerCrystal(int amount)
    {
        RewardPowerCrystal += amount;
    }

    public void AddRewardPowerFragment(int amount)
    {
        RewardPowerFragment += amount;
    }

    public void AddRewardPowerShard(int amount)
    {
        RewardPowerShard += amount;
    }

    public void AddSurvialExtraCrystal(int amount)
    {
        SurvialExtraCrystal += amount;
    }

    public void SetMaxWave(int wave)
    {
        MaxWave = wave;
    }

    public override string ToString()
    {
        return string.Format("kills {0}, gold {1}, exp {2}, fragment {3}, shard {4}, crystal {5}", KillEnemyNum, RewardGold, RewardExp,
            RewardPowerFragment, RewardPowerShard, RewardPowerCrystal);
    }
}
