/// <summary>
/// Speed power states: normal, speed up, speed down, and one adjusting state following each.
/// </summary>
public enum PowerState
{
	Normal,
	SpeedUp,
	SpeedDown,
	AdjustFromSpeedUp,
	AdjustFromSpeedDown
}
