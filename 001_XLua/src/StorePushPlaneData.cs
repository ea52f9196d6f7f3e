namespace TableTool
{
    /// <summary>
    /// The offer of a plane the store pushes: its gift ("diamond:50,gold:1000") and price ("gold:N", "diamond:N" or
    /// "iap:&lt;product config key&gt;").
    /// </summary>
    public class StorePushPlaneData
    {
        public string plane;
        public string gift;
        public string priceInfo;
    }
}
