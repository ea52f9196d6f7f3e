/// <summary>
/// Team operation codes, CREATE through KICK, numbered 0 to 8 in declared order.
/// </summary>
public enum TEAM_OPERATION
{
	CREATE,
	EDIT,
	JOIN,
	REFUSE,
	AGREE,
	DEMOTION,
	PEMOTION,
	LEFT,
	KICK
}
