/// <summary>
/// Buys store products. The store here is a stand-in with no billing service: every purchase comes back unpaid,
/// unless a test has set what it answers.
/// </summary>
public class IAPManager : Singleton<IAPManager>
{
    private bool storeAnswersPaid;

    /// <summary>
    /// For tests only: what the stand-in store answers to the next purchases.
    /// </summary>
    internal void SetStoreAnswer(bool paid)
    {
        storeAnswersPaid = paid;
    }

    /// <summary>
    /// Whether the store was paid.
    /// </summary>
    public bool PurchaseProduct(string productId, int quantity)
    {
        MyDebug.Debug.Log(string.Format("Store purchase {0} x{1}: {2}", productId, quantity, storeAnswersPaid ? "paid" : "not paid"));
        return storeAnswersPaid;
    }
}
