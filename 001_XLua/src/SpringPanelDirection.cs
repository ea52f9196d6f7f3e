/// <summary>
/// Four directions for a spring panel, numbered 0 to 3 starting with Left.
/// </summary>
public enum SpringPanelDirection
{
	Left,
	Right,
	Up,
	Down
}
