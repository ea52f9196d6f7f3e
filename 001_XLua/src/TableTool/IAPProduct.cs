namespace TableTool
{
    /// <summary>
    /// A store product: the game's id, the store's product id, the key other tables name it by, the shown price and
    /// the diamonds it gives.
    /// </summary>
    public class IAPProduct
    {
        public string id;
        public string productId;
        public string configKey;
        public string price;
        public int diamond;
        public bool monthly;
    }
}
