using System;
using System.Collections.Generic;
using MiniJSON;

/// <summary>
/// The daily login bonus (the profile's DailyBonus record, JSON {"days": days in a row, "received":
/// whether today's bonus is taken}).
/// </summary>
public class BonusRecordMgr
{
    private static BonusRecordMgr _inst;

    private int days;
    private bool received = true;

    public static BonusRecordMgr Inst
    {
        get
        {
            if (_inst == null)
            {
                _inst = new BonusRecordMgr();
            }
            return _inst;
        }
    }

    public bool CanReceiveDailyBonus
    {
        get { return !received; }
    }

    public void LoadDailyRecordData(string json)
    {
        Dictionary<string, object> record = Json.Deserialize(json) as Dictionary<string, object>;
        days = record == null ? 0 : Convert.ToInt32(record["days"]);
        received = record == null || (bool)record["received"];
    }
}
