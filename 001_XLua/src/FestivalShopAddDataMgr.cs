using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;

/// <summary>
/// Holiday bonuses of the store ("festivalShopAdd" table): while a holiday runs (by the server's clock), each diamond
/// pack gives extra diamonds, by the pack's place in the shop.
/// </summary>
public class FestivalShopAddDataMgr : DataMgrSingleton<FestivalShopAddDataMgr>
{
    public class FestivalShopAddCfgItem
    {
        public string holidayName = string.Empty;
        public double start;
        public double end;
        public List<int> diamondAdd = new List<int>();
    }

    private readonly List<FestivalShopAddCfgItem> holidays = new List<FestivalShopAddCfgItem>();

    protected override void LoadConfig()
    {
        foreach (XElement e in XDocument.Parse(ConfigDataHelper.ReadFileContent("festivalShopAdd")).Root.Elements("holiday"))
        {
            FestivalShopAddCfgItem item = new FestivalShopAddCfgItem
            {
                holidayName = (string)e.Attribute("name"),
                start = ParseDate(e.Attribute("start")),
                end = ParseDate(e.Attribute("end"))
            };
            foreach (string add in ((string)e.Attribute("diamondAdd") ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                item.diamondAdd.Add(int.Parse(add));
            }
            holidays.Add(item);
        }
    }

    /// <summary>
    /// A date of a festival table ("yyyy-MM-dd" or "yyyy-MM-dd HH:mm", UTC) in Unix seconds.
    /// </summary>
    internal static double ParseDate(XAttribute date)
    {
        DateTime d = DateTime.Parse((string)date, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
        return (d - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
    }

    private FestivalShopAddCfgItem Current()
    {
        double now = MonoBehaviourSingleton<TimeManager>.inst.ServerTime;
        return holidays.Find(h => h.start <= now && now < h.end);
    }

    public bool HasShopAddition()
    {
        return Current() != null;
    }

    public string GetCurrentHolidayName()
    {
        FestivalShopAddCfgItem item = Current();
        return item == null ? string.Empty : item.holidayName;
    }

    /// <summary>
    /// The running holiday's bonuses; none (an empty list) when no holiday runs.
    /// </summary>
    public FestivalShopAddCfgItem GetShopAddition()
    {
        return Current() ?? new FestivalShopAddCfgItem();
    }
}
