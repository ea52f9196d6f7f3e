/// <summary>
/// Two twist modes: Standard is 0 and the default, Pivot is 1.
/// </summary>
public enum TwistMethod
{
	Standard,
	Pivot
}
