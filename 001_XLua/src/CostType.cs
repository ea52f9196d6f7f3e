/// <summary>
/// What a price is paid in; the names are the ones the config tables use.
/// </summary>
public enum CostType
{
    none,
    gold,
    diamond
}
