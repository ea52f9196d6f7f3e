/// <summary>
/// The rewards of one naval subtask: its major reward, and exp and gold per enemy plane, cannon
/// battery and missile battery the player destroys.
/// </summary>
public class NavalBattleRewardBean
{
    public NavalBattleTaskReward majorReward;
    public int npcPlaneExp;
    public int npcPlaneGold;
    public int cannonBatteryExp;
    public int cannonBatteryGold;
    public int missileBatteryExp;
    public int missileBatteryGold;

    public NavalBattleTaskReward GetMajorReward()
    {
        return majorReward;
    }
}
