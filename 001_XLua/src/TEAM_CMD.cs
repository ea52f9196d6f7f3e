/// <summary>
/// Team command codes, nine members numbered 0 to 8 starting with UPDATE_GROUP.
/// </summary>
public enum TEAM_CMD
{
	UPDATE_GROUP,
	UPDATE_PROFILE,
	DELETE_MSG,
	BATTLE,
	PROCESS_ERROR,
	PROCESS_INFO,
	FORBIDDEN_TEXT,
	JOIN,
	QUIT
}
