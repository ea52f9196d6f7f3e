using UnityEngine;

/// <summary>
/// Team titles numbered 0 to 4, from TITLE_NULL up to TITLE_COMMANDER.
/// </summary>
public enum TeamTitleEnum
{
	TITLE_NULL,
	TITLE_TEAMMATE,
	TITLE_OFFICER,
	TITLE_DEPUTYCOMMANDER,
	TITLE_COMMANDER
}
