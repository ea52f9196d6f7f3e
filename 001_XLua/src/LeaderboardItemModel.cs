/// <summary>
/// An EZData context that declares no properties of its own.
/// </summary>
public class LeaderboardItemModel : EZData.Context
{
}
