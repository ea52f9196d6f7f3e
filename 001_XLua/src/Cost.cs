/// <summary>
/// A price: what it is paid in and how much.
/// </summary>
public class Cost
{
    public Cost(CostType costType, int costValue)
    {
        CostType = costType;
        CostValue = costValue;
    }

    public CostType CostType { get; private set; }
    public int CostValue { get; private set; }

    public override string ToString()
    {
        return CostValue + " " + CostType;
    }
}
