/*
 * Holds gift configuration parsed from the giftData file and decides whether gifts A and B are
 * visible. Init reads start and expiry times for both gifts from a dictionary. Each visibility
 * property checks the server time against that gift's window. A gift is hidden once the user's
 * receive time falls inside the same window.
 */
using System.Collections.Generic;
public class GiftDataManager : DataMgrSingleton<GiftDataManager>
{
    public Dictionary<string, object> GiftData = new Dictionary<string, object>();

    protected override void LoadConfig()
    {
        string content = ConfigDataHelper.ReadFileContent("giftData");

        // GiftData becomes null if the content is not a JSON object.
        GiftData = MiniJSON.Json.Deserialize(content) as Dictionary<string, object>;
    }

    private double GiftAStartTime
    {
        get;
        set;
    }

    private double GiftBStartTime
    {
        get;
        set;
    }

    private double GiftAExpireTime
    {
        get;
        set;
    }

    private double GiftBExpireTime
    {
        get;
        set;
    }

    /// <summary>
    /// Does nothing unless obj is a string-keyed dictionary. A missing key or an unparsable value
    /// throws, and times assigned before it stay set.
    /// </summary>
    public void Init(object obj)
    {
        Dictionary<string, object> data = obj as Dictionary<string, object>;
        if (data != null)
        {
            GiftAStartTime = double.Parse(data["GiftAStartTime"].ToString());
            GiftBStartTime = double.Parse(data["GiftBStartTime"].ToString());
            GiftAExpireTime = double.Parse(data["GiftAExpireTime"].ToString());
            GiftBExpireTime = double.Parse(data["GiftBExpireTime"].ToString());
        }
    }

    public bool GiftAVisible
    {
        get
        {
            if (MonoBehaviourSingleton<TimeManager>.inst.ServerTime <= GiftAExpireTime && MonoBehaviourSingleton<TimeManager>.inst.ServerTime >= GiftAStartTime)
            {
                // A receive time inside the current window means the gift was already claimed
                // here; a receive time from an earlier window shows the gift again.
                if (UserProfile.inst.ReceiveGiftATime >= GiftAStartTime && UserProfile.inst.ReceiveGiftATime <= GiftAExpireTime)
                {
                    return false;
                }
                return true;
            }
            return false;
        }
    }

    public bool GiftBVisible
    {
        get
        {
            if (MonoBehaviourSingleton<TimeManager>.inst.ServerTime <= GiftBExpireTime && MonoBehaviourSingleton<TimeManager>.inst.ServerTime >= GiftBStartTime)
            {
                if (UserProfile.inst.ReceiveGiftBTime >= GiftBStartTime && UserProfile.inst.ReceiveGiftBTime <= GiftBExpireTime)
                {
                    return false;
                }
                return true;
            }
            return false;
        }
    }
}
