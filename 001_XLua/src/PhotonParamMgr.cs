using System.Collections.Generic;
using MiniJSON;

/// <summary>
/// Online battle tuning from Config/photonParam: {"PlayLagMul": seconds per ms of ping,
/// "MissileDamageLocal": whether the shooter always judges missile hits, "SerializeViewGaps":
/// [[max ping in ms, gap in seconds], ...] in rising order, "RemoteDelaySeconds": how long a
/// remote plane may go without an update before it counts as delaying, "DelayPing": the ping in ms
/// over which this client's own link counts as lagging}.
/// </summary>
public class PhotonParamMgr : DataMgrSingleton<PhotonParamMgr>
{
    public float PlayLagMul;
    public bool MissileDamageLocal;
    public float RemoteDelaySeconds;
    public int DelayPing;
    public readonly List<KeyValuePair<int, float>> SerializeViewGaps = new List<KeyValuePair<int, float>>();

    protected override void LoadConfig()
    {
        Dictionary<string, object> d = Json.Deserialize(ConfigDataHelper.ReadFileContent("photonParam")) as Dictionary<string, object>;
        if (d == null)
        {
            MyDebug.Debug.LogError("photonParam is not a table");
            return;
        }
        PlayLagMul = System.Convert.ToSingle(d["PlayLagMul"]);
        MissileDamageLocal = (bool)d["MissileDamageLocal"];
        RemoteDelaySeconds = System.Convert.ToSingle(d["RemoteDelaySeconds"]);
        DelayPing = System.Convert.ToInt32(d["DelayPing"]);
        foreach (object o in (List<object>)d["SerializeViewGaps"])
        {
            List<object> pair = (List<object>)o;
            SerializeViewGaps.Add(new KeyValuePair<int, float>(System.Convert.ToInt32(pair[0]), System.Convert.ToSingle(pair[1])));
        }
    }
}
