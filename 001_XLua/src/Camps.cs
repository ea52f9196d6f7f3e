/// <summary>
/// Sides a unit belongs to. MissileManager damages a unit only when its camp differs from the
/// missile's.
/// </summary>
public enum Camps
{
    NULL,
    Red,
    Blue,
    ALLIANCE
}
