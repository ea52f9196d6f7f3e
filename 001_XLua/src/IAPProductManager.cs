/*
 * Reads the "iapProduct" XML table into two lists: every product, and the diamond packs (not
 * monthly, diamond above zero) in table order. The monthly-card and config-key lookups both scan
 * the full list and return its first match, or null when nothing matches.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using TableTool;

/// <summary>
/// The store's products ("iapProduct" table): the diamond packs (in shop order), the monthly card, and the offers
/// other tables name by their config key.
/// </summary>
public class IAPProductManager : DataMgrSingleton<IAPProductManager>
{
    public List<IAPProduct> productOfIAP = new List<IAPProduct>();
    private readonly List<IAPProduct> all = new List<IAPProduct>();

    protected override void LoadConfig()
    {
        foreach (XElement e in XDocument.Parse(ConfigDataHelper.ReadFileContent("iapProduct")).Root.Elements("product"))
        {
            IAPProduct p = new IAPProduct
            {
                id = (string)e.Attribute("id"),
                productId = (string)e.Attribute("productId"),
                configKey = (string)e.Attribute("configKey"),
                price = (string)e.Attribute("price"),
                diamond = (int?)e.Attribute("diamond") ?? 0,
                monthly = (bool?)e.Attribute("monthly") ?? false
            };
            all.Add(p);
            // A monthly product never joins productOfIAP, even if it gives diamonds; a missing
            // diamond attribute counts as 0, so that product stays out too.
            if (!p.monthly && p.diamond > 0)
            {
                productOfIAP.Add(p);
            }
        }
    }

    public IAPProduct GetMonthlyProduct()
    {
        return all.Find(p => p.monthly);
    }

    public IAPProduct GetProductByProductConfigKey(string configKey)
    {
        return all.Find(p => p.configKey == configKey);
    }
}
