/// <summary>
/// A naval subtask's kind. The letter sets the clock: A has none, B is a count-up the player
/// must survive, C a countdown that fails the mission when it runs out. The digit sets the goal:
/// 1 destroy the enemy planes and ships, 2 the batteries, 3 both.
/// </summary>
public enum NavalBattleSubtaskType
{
    A1,
    A2,
    A3,
    B1,
    B2,
    B3,
    C1,
    C2,
    C3
}
