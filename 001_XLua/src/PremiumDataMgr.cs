/*
 * Builds the premium item list from the "premiumDataExt" JSON and looks items up by id or by type.
 * Each top-level key is a numeric id whose object supplies type, costType, comma-separated costVal
 * and time lists, and an affect value.
 */
using System.Collections.Generic;
using System;

using MiniJSON;

/// <summary>
/// 增幅数据
/// </summary>
public class PremiumDataMgr : DataMgrSingleton<PremiumDataMgr>
{
    private List<Premium> premiumList = new List<Premium>();

    public PremiumDataMgr()
    {
    }

    public List<Premium> PremiumList
    {
        get
        {
            return premiumList;
        }
    }

    protected override void LoadConfig()
    {
        premiumList.Clear();

        string content = ConfigDataHelper.ReadFileContent("premiumDataExt");
        Dictionary<string, object> jsonData = Json.Deserialize(content) as Dictionary<string, object>;
        // If the content is not a JSON object, the list stays empty rather than throwing.
        if (jsonData != null)
        {
            foreach (var item in jsonData)
            {
                Premium tempPremium = new Premium();
                tempPremium.id = int.Parse(item.Key);

                Dictionary<string, object> tempDict = item.Value as Dictionary<string, object>;
                tempPremium.type = (PremiumType)Enum.Parse(typeof(PremiumType), tempDict["type"].ToString());
                tempPremium.costType = (CostType)Enum.Parse(typeof(CostType), tempDict["costType"].ToString());

                // For example, costVal "100,250" and time "1,7" give [100, 250] and [1, 7].
                string[] tempVals = tempDict["costVal"].ToString().Split(',');
                string[] tempTimes = tempDict["time"].ToString().Split(',');
                List<int> tempCostValues = new List<int>(tempVals.Length);
                List<int> tempTimeValues = new List<int>(tempTimes.Length);
                // The loop counts by costVal entries and reads time at the same index, so time
                // needs at least as many entries as costVal; any extra time entries are dropped.
                for (int i = 0; i < tempVals.Length; i++)
                {
                    tempCostValues.Add(int.Parse(tempVals[i]));
                    tempTimeValues.Add(int.Parse(tempTimes[i]));
                }
                tempPremium.costVal = tempCostValues;

                tempPremium.time = tempTimeValues;

                // Shares the plane parser, so "20%" gives 0.2 and "0.2" gives 0.2.
                tempPremium.affect = PlaneParameterMgr.ParseFloat(tempDict["affect"].ToString());

                premiumList.Add(tempPremium);
            }
        }
    }

    /// <summary>
    /// Returns the type of the first item with this id, or PremiumType.None when no item matches.
    /// </summary>
    public PremiumType GetPremiumType(int _premiumID)
    {
        PremiumType premiumType = PremiumType.None;
        foreach (Premium _premium in premiumList)
        {
            if (_premium.id == _premiumID)
            {
                premiumType = _premium.type;
                break;
            }
        }
        return premiumType;
    }

    /// <summary>
    /// Returns the first item in list order with this type, or null; later items with the same type
    /// are never returned.
    /// </summary>
    public Premium GetPremium(PremiumType _pType)
    {
        Premium premium = null;
        foreach (Premium _premium in premiumList)
        {
            if (_premium.type == _pType)
            {
                premium = _premium;
                break;
            }
        }
        return premium;
    }

    /// <summary>
    /// Returns the first item with this id, or null when none matches.
    /// </summary>
    public Premium GetPremium(int _pID)
    {
        Premium premium = null;
        foreach (Premium _premium in premiumList)
        {
            if (_premium.id == _pID)
            {
                premium = _premium;
                break;
            }
        }
        return premium;
    }
}
