/// <summary>
/// The player's team as the chat uses it: its id (the profile's TeamId, 0 when in none), name and avatar, and
/// the player's title in it. The team page fills name, avatar and title from the server's team data.
/// </summary>
public class TeamManager : Singleton<TeamManager>
{
    public int TeamId
    {
        get { return UserProfile.inst.TeamId; }
    }

    public bool IsInTeam
    {
        get { return TeamId > 0; }
    }

    public string TeamName { get; set; }

    public string TeamAvatar { get; set; }

    public TeamTitleEnum TeamTitle { get; set; }
}
