/// <summary>
/// The cannon and missile equipped when the snapshot was taken.
/// </summary>
public class WeaponSnapshot
{
    public string cannon;
    public string missile;
}
