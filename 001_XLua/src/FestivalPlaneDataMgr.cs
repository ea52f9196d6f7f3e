using System;
using System.Collections.Generic;
using System.Xml.Linq;

/// <summary>
/// The plane a festival sells in the store ("festivalPlane" table): on sale from start to end, at its holiday price
/// from holidayStart to holidayEnd; prices are "&lt;cost type&gt;:&lt;amount&gt;".
/// </summary>
public class FestivalPlaneDataMgr : DataMgrSingleton<FestivalPlaneDataMgr>
{
    private class FestivalPlane
    {
        public string plane;
        public double start, end, holidayStart, holidayEnd;
        public Cost price, holidayPrice;
    }

    private readonly List<FestivalPlane> planes = new List<FestivalPlane>();

    protected override void LoadConfig()
    {
        foreach (XElement e in XDocument.Parse(ConfigDataHelper.ReadFileContent("festivalPlane")).Root.Elements("plane"))
        {
            planes.Add(new FestivalPlane
            {
                plane = (string)e.Attribute("name"),
                start = FestivalShopAddDataMgr.ParseDate(e.Attribute("start")),
                end = FestivalShopAddDataMgr.ParseDate(e.Attribute("end")),
                holidayStart = FestivalShopAddDataMgr.ParseDate(e.Attribute("holidayStart")),
                holidayEnd = FestivalShopAddDataMgr.ParseDate(e.Attribute("holidayEnd")),
                price = ParseCost((string)e.Attribute("price")),
                holidayPrice = ParseCost((string)e.Attribute("holidayPrice"))
            });
        }
    }

    private static Cost ParseCost(string text)
    {
        string[] kv = text.Split(':');
        return new Cost((CostType)Enum.Parse(typeof(CostType), kv[0]), int.Parse(kv[1]));
    }

    private static double Now
    {
        get { return MonoBehaviourSingleton<TimeManager>.inst.ServerTime; }
    }

    private FestivalPlane Current()
    {
        double now = Now;
        return planes.Find(p => p.start <= now && now < p.end);
    }

    /// <summary>
    /// The plane on sale now; null when none.
    /// </summary>
    public string GetActivePlaneInFestival()
    {
        FestivalPlane p = Current();
        return p == null ? null : p.plane;
    }

    /// <summary>
    /// The price now, whether it is the holiday price, and the seconds that price lasts.
    /// </summary>
    public Cost GetPlaneCost(out int leftTime, out bool inHoliday)
    {
        FestivalPlane p = Current();
        double now = Now;
        inHoliday = p != null && p.holidayStart <= now && now < p.holidayEnd;
        if (p == null)
        {
            leftTime = 0;
            return null;
        }
        leftTime = (int)((inHoliday ? p.holidayEnd : p.end) - now);
        return inHoliday ? p.holidayPrice : p.price;
    }
}
