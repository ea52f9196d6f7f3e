/// <summary>
/// Four sides where a popup message dialog can be placed, Left through Bottom, numbered 0 to 3.
/// </summary>
public enum PopMsgDialogDirection
{
	Left,
	Right,
	Top,
	Bottom
}
