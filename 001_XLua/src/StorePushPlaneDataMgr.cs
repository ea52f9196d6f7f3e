using System.Collections.Generic;
using System.Xml.Linq;
using TableTool;

/// <summary>
/// The offers of the planes the store pushes ("storePushPlane" table), by plane.
/// </summary>
public class StorePushPlaneDataMgr : DataMgrSingleton<StorePushPlaneDataMgr>
{
    private readonly Dictionary<string, StorePushPlaneData> offers = new Dictionary<string, StorePushPlaneData>();

    protected override void LoadConfig()
    {
        foreach (XElement e in XDocument.Parse(ConfigDataHelper.ReadFileContent("storePushPlane")).Root.Elements("plane"))
        {
            StorePushPlaneData d = new StorePushPlaneData
            {
                plane = (string)e.Attribute("name"),
                gift = (string)e.Attribute("gift"),
                priceInfo = (string)e.Attribute("priceInfo")
            };
            offers[d.plane] = d;
        }
    }

    public StorePushPlaneData GetStorePushPlaneDataByPlane(string plane)
    {
        StorePushPlaneData d;
        return offers.TryGetValue(plane, out d) ? d : null;
    }
}
