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
}
