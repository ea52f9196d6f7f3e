using UnityEngine;

/// <summary>
/// Three participant kinds numbered 0 to 2; an unset value is realyPerson.
/// </summary>
public enum PersonType
{
	realyPerson,
	virtualPerson,
	AI
}
