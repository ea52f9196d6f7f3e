namespace TableTool
{
    /// <summary>
    /// The offer of a plane the store pushes: its gift ("diamond:50,gold:1000"), price ("gold:N", "diamond:N" or
    /// "iap:&lt;product config key&gt;") and when it runs (Unix seconds).
    /// </summary>
    public class StorePushPlaneData
    {
        public string plane;
        public string gift;
        public string priceInfo;
        public double start;
        public double end;
    }
}
