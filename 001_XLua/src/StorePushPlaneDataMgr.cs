using System.Collections.Generic;
using System.Xml.Linq;
using TableTool;

/// <summary>
/// The offers of the planes the store pushes ("storePushPlane" table: the plane, its gift, price and dates).
/// </summary>
public class StorePushPlaneDataMgr : DataMgrSingleton<StorePushPlaneDataMgr>
{
    private readonly Dictionary<string, StorePushPlaneData> offers = new Dictionary<string, StorePushPlaneData>();

    /// <summary>
    /// The offers in table order.
    /// </summary>
    public readonly List<StorePushPlaneData> Offers = new List<StorePushPlaneData>();

    protected override void LoadConfig()
    {
        foreach (XElement e in XDocument.Parse(ConfigDataHelper.ReadFileContent("storePushPlane")).Root.Elements("plane"))
        {
            StorePushPlaneData d = new StorePushPlaneData
            {
                plane = (string)e.Attribute("name"),
                gift = (string)e.Attribute("gift"),
                priceInfo = (string)e.Attribute("priceInfo"),
                start = FestivalShopAddDataMgr.ParseDate(e.Attribute("start")),
                end = FestivalShopAddDataMgr.ParseDate(e.Attribute("end"))
            };
            offers[d.plane] = d;
            Offers.Add(d);
        }
    }

    public StorePushPlaneData GetStorePushPlaneDataByPlane(string plane)
    {
        StorePushPlaneData d;
        return offers.TryGetValue(plane, out d) ? d : null;
    }
}
