using System.Collections.Generic;
using System.Xml.Linq;

/// <summary>
/// When the store offers the monthly card to everyone ("festivalMonthly" table: sale windows by the server's clock).
/// </summary>
public class FestivalMonthlyDataMgr : DataMgrSingleton<FestivalMonthlyDataMgr>
{
    private readonly List<double[]> windows = new List<double[]>();

    protected override void LoadConfig()
    {
        foreach (XElement e in XDocument.Parse(ConfigDataHelper.ReadFileContent("festivalMonthly")).Root.Elements("window"))
        {
            windows.Add(new[] { FestivalShopAddDataMgr.ParseDate(e.Attribute("start")), FestivalShopAddDataMgr.ParseDate(e.Attribute("end")) });
        }
    }

    private double[] Current()
    {
        double now = MonoBehaviourSingleton<TimeManager>.inst.ServerTime;
        return windows.Find(w => w[0] <= now && now < w[1]);
    }

    public bool MonthlyVisible()
    {
        return Current() != null;
    }

    /// <summary>
    /// Seconds until the running sale ends; 0 when none runs.
    /// </summary>
    public double GetLeftTime()
    {
        double[] w = Current();
        return w == null ? 0 : w[1] - MonoBehaviourSingleton<TimeManager>.inst.ServerTime;
    }
}
