/// <summary>
/// Kinds of reward a naval subtask grants, parsed by name from the table.
/// </summary>
public enum NavalBattleTaskRewardType
{
    exp,
    gold,
    powerCrystal,
    powerFragment,
    powerShard
}
