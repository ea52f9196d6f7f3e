/// <summary>
/// Empty class with no members; only its type is available.
/// </summary>
public class NewPlaneFlag
{
}
