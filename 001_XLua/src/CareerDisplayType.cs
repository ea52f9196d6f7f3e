/// <summary>
/// How a career entry is shown; no entry names a kind yet.
/// </summary>
public enum CareerDisplayType
{
}
