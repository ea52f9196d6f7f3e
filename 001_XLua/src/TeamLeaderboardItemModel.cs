/// <summary>
/// One row of the team leaderboard.
/// </summary>
public class TeamLeaderboardItemModel : EZData.Context
{
}
