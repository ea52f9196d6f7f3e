using System;
using System.Collections.Generic;
using MiniJSON;

/// <summary>
/// The premiums the player has bought and the server time each runs until (the profile's Premiums
/// record, JSON {premium type: end time}); jsonStr keeps the record as given.
/// </summary>
public class PremiumRecordMgr
{
    private static PremiumRecordMgr _inst;

    private readonly Dictionary<PremiumType, double> endTimes = new Dictionary<PremiumType, double>();

    public string jsonStr = "{}";

    public PremiumSnapshot Snapshot { get; private set; }

    public static PremiumRecordMgr Inst
    {
        get
        {
            if (_inst == null)
            {
                _inst = new PremiumRecordMgr();
                _inst.Snapshot = new PremiumSnapshot();
            }
            return _inst;
        }
    }

    public void LoadPremiumRecord(string json)
    {
        endTimes.Clear();
        Dictionary<string, object> record = Json.Deserialize(json) as Dictionary<string, object>;
        if (record == null)
        {
            return;
        }
        jsonStr = json;
        foreach (KeyValuePair<string, object> premium in record)
        {
            endTimes[(PremiumType)Enum.Parse(typeof(PremiumType), premium.Key)] = Convert.ToDouble(premium.Value);
        }
    }

    private bool IsActive(PremiumType type)
    {
        double end;
        return endTimes.TryGetValue(type, out end) && end > MonoBehaviourSingleton<TimeManager>.inst.ServerTime;
    }

    public void TakeSnapshoot()
    {
        Snapshot = new PremiumSnapshot { attack = IsActive(PremiumType.Attack), armor = IsActive(PremiumType.Armor) };
    }
}
