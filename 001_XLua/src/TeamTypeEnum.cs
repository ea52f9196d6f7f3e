using UnityEngine;

/// <summary>
/// Team join policies numbered 0 to 2: allow, verify or closed.
/// </summary>
public enum TeamTypeEnum
{
	TeamType_Allow,
	TeamType_Verify,
	TeamType_Closed
}
