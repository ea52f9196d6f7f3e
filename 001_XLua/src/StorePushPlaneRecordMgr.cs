using System.Collections.Generic;

/// <summary>
/// The planes the store has pushed on offer that the player bought (the profile's PSPPSuc value
/// names one each time such a purchase succeeds).
/// </summary>
public class StorePushPlaneRecordMgr
{
    private static StorePushPlaneRecordMgr _inst;

    private readonly List<string> purchased = new List<string>();

    public static StorePushPlaneRecordMgr Inst
    {
        get
        {
            if (_inst == null)
            {
                _inst = new StorePushPlaneRecordMgr();
            }
            return _inst;
        }
    }

    public void OnPurchaseStorePlaneSuccess(string plane)
    {
        if (!purchased.Contains(plane))
        {
            purchased.Add(plane);
        }
    }

    /// <summary>
    /// The plane on offer now: the first of the store-push table whose offer runs (by the server's clock) and that
    /// the player has not bought; null when none.
    /// </summary>
    public string GetCurrentPushPlane()
    {
        TableTool.StorePushPlaneData offer = OpenOffer();
        return offer == null ? null : offer.plane;
    }

    /// <summary>
    /// Seconds the current offer stays open; below zero when none is open.
    /// </summary>
    public double GetOpenSustainSeconds()
    {
        TableTool.StorePushPlaneData offer = OpenOffer();
        return offer == null ? -1 : offer.end - MonoBehaviourSingleton<TimeManager>.inst.ServerTime;
    }

    private TableTool.StorePushPlaneData OpenOffer()
    {
        double now = MonoBehaviourSingleton<TimeManager>.inst.ServerTime;
        foreach (TableTool.StorePushPlaneData offer in DataMgrSingleton<StorePushPlaneDataMgr>.Inst.Offers)
        {
            if (!purchased.Contains(offer.plane) && offer.start <= now && now < offer.end)
            {
                return offer;
            }
        }
        return null;
    }
}
