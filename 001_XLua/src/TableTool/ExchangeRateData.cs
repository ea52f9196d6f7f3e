namespace TableTool
{
    /// <summary>
    /// One currency exchange of the store: fromAmount of fromType buys targetAmount of targetType; flag 1 marks a
    /// permanent sale rate.
    /// </summary>
    public class ExchangeRateData
    {
        public ExchangeRateID id;
        public int flag;
        public CostType fromType;
        public int fromAmount;
        public CostType targetType;
        public int targetAmount;

        public bool IsGoldToDarkCrystal
        {
            get { return fromType == CostType.gold && VL.Utils.IsCrystal(targetType); }
        }
    }
}
