/*
 * Parses the rate elements of the "exchangeRate" XML into ExchangeRateData values keyed by their
 * ExchangeRateID. GetExchangeRateData returns null for an id without a row.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using TableTool;

/// <summary>
/// The store's currency exchanges ("exchangeRate" table), by id.
/// </summary>
public class ExchangeRateMgr : DataMgrSingleton<ExchangeRateMgr>
{
    private readonly Dictionary<ExchangeRateID, ExchangeRateData> rates = new Dictionary<ExchangeRateID, ExchangeRateData>();

    protected override void LoadConfig()
    {
        foreach (XElement e in XDocument.Parse(ConfigDataHelper.ReadFileContent("exchangeRate")).Root.Elements("rate"))
        {
            ExchangeRateData d = new ExchangeRateData
            {
                id = (ExchangeRateID)Enum.Parse(typeof(ExchangeRateID), (string)e.Attribute("id")),
                flag = (int?)e.Attribute("flag") ?? 0,
                fromType = (CostType)Enum.Parse(typeof(CostType), (string)e.Attribute("fromType")),
                fromAmount = (int)e.Attribute("fromAmount"),
                targetType = (CostType)Enum.Parse(typeof(CostType), (string)e.Attribute("targetType")),
                targetAmount = (int)e.Attribute("targetAmount")
            };
            // A repeated id keeps the last rate element.
            rates[d.id] = d;
        }
    }

    public ExchangeRateData GetExchangeRateData(ExchangeRateID id)
    {
        ExchangeRateData d;
        return rates.TryGetValue(id, out d) ? d : null;
    }
}
