/// <summary>
/// The store's currency exchanges, as the exchange rate table names them.
/// </summary>
public enum ExchangeRateID
{
    e4 = 4,
    e5 = 5,
    e6 = 6
}
