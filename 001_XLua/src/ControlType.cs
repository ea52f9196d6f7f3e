/// <summary>
/// Declares two values, ACCELERATION and JOYSTICK, numbered 0 and 1 by default.
/// </summary>
public enum ControlType
{
	ACCELERATION,
	JOYSTICK
}
