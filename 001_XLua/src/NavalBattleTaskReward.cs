/// <summary>
/// What a naval subtask pays the first time it is passed.
/// </summary>
public class NavalBattleTaskReward
{
    public NavalBattleTaskRewardType rewardType;
    public int rewardAmount;
}
