/// <summary>
/// Lists four engagement modes; NONE is zero, so it is the enum's default value.
/// </summary>
public enum IAPEngagementType
{
	NONE = 0,
	OVERLAY = 1,
	END_CARD = 2,
	AUTOMATIC = 3
}
