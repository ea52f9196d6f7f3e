using System;
using System.Collections.Generic;
using MiniJSON;

/// <summary>
/// The monthly card (the profile's Monthly record, JSON {"days": days of reward left, "received":
/// whether today's reward is taken}).
/// </summary>
public class MonthlyManager : Singleton<MonthlyManager>
{
    private bool received = true;

    public int LeftReceiveDays { get; private set; }

    public bool CanReceviceMonthlyReward
    {
        get { return LeftReceiveDays > 0 && !received; }
    }

    /// <summary>
    /// A new card can be bought once the last one has no days left.
    /// </summary>
    public bool CanBuyMonthly
    {
        get { return LeftReceiveDays <= 0; }
    }

    public void Init(string json)
    {
        Dictionary<string, object> record = Json.Deserialize(json) as Dictionary<string, object>;
        LeftReceiveDays = record == null ? 0 : Convert.ToInt32(record["days"]);
        received = record == null || (bool)record["received"];
    }
}
