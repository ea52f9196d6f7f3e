/*
 * Plain data record for one premium item, filled field by field by PremiumDataMgr. costVal and
 * time are parallel lists, one entry per purchasable option.
 */
using System.Collections.Generic;

using MiniJSON;

/// <summary>
/// 增幅
/// </summary>
public class Premium
{
    public int id;
    public PremiumType type;
    public CostType costType;
    public List<int> costVal;
    public List<int> time;
    public float affect;

    public Premium()
    {
    }

    public override string ToString()
    {
        return string.Format("[Premium: id={0}, type={1}, costType={2}, costVal={3}, time={4}, affect={5}]", id, type, costType, Json.Serialize(costVal), Json.Serialize(time), affect);
    }
}
