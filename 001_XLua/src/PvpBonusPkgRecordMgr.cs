using System;
using System.Collections.Generic;
using MiniJSON;

/// <summary>
/// The PVP supply package (the profile's PvpBonusPkg record, JSON {"current": wins so far,
/// "target": wins needed, "state": PvpBonusPkgState name, "resetTime": server time of the reset}).
/// </summary>
public class PvpBonusPkgRecordMgr : Singleton<PvpBonusPkgRecordMgr>
{
    private double resetTime;

    public int Current { get; private set; }

    public int Target { get; private set; }

    public PvpBonusPkgState GetCurrentBonusState { get; private set; }

    /// <summary>
    /// Seconds until the package resets.
    /// </summary>
    public double ResetInTime
    {
        get { return Math.Max(0, resetTime - MonoBehaviourSingleton<TimeManager>.inst.ServerTime); }
    }

    public void LoadRecord(string json)
    {
        Dictionary<string, object> record = Json.Deserialize(json) as Dictionary<string, object>;
        if (record == null)
        {
            return;
        }
        Current = Convert.ToInt32(record["current"]);
        Target = Convert.ToInt32(record["target"]);
        GetCurrentBonusState = (PvpBonusPkgState)Enum.Parse(typeof(PvpBonusPkgState), (string)record["state"]);
        resetTime = Convert.ToDouble(record["resetTime"]);
    }
}
