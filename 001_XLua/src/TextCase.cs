/// <summary>
/// Text casing modes; None is 0 and therefore the default.
/// </summary>
public enum TextCase
{
	None,
	UpperCase,
	LowerCase,
	TitleCase
}
