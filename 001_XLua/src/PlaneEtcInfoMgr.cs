using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

/// <summary>
/// The planes PvP robots may fly, from Config/planeEtcInfo: [{"Name": plane}, ...].
/// </summary>
public class PlaneEtcInfoMgr : DataMgrSingleton<PlaneEtcInfoMgr>
{
    private readonly Dictionary<string, PlaneEtcInfo> infos = new Dictionary<string, PlaneEtcInfo>();

    protected override void LoadConfig()
    {
        List<object> list = Json.Deserialize(ConfigDataHelper.ReadFileContent("planeEtcInfo")) as List<object>;
        if (list == null)
        {
            MyDebug.Debug.LogError("planeEtcInfo is not a list");
            return;
        }
        foreach (object o in list)
        {
            PlaneEtcInfo info = new PlaneEtcInfo();
            info.Name = ((Dictionary<string, object>)o)["Name"].ToString();
            infos[info.Name] = info;
        }
    }

    public PlaneEtcInfo GetPlaneEtcInfo(string name)
    {
        PlaneEtcInfo info;
        return infos.TryGetValue(name, out info) ? info : null;
    }

    /// <summary>
    /// Draws count planes from planes, each with the weight at the same place in probs; a plane is
    /// drawn again only when every known one has been. Planes this table lacks are never drawn.
    /// </summary>
    public List<PlaneEtcInfo> GetPlaneEtcInfoList(List<string> planes, List<int> probs, int count)
    {
        List<PlaneEtcInfo> result = new List<PlaneEtcInfo>();
        List<int> left = new List<int>();
        while (result.Count < count)
        {
            if (left.Count == 0)
            {
                for (int i = 0; i < planes.Count; i++)
                {
                    if (GetPlaneEtcInfo(planes[i]) != null && probs[i] > 0)
                    {
                        left.Add(i);
                    }
                }
                if (left.Count == 0)
                {
                    MyDebug.Debug.LogError("No known plane to draw from " + string.Join(",", planes.ToArray()));
                    return result;
                }
            }
            int total = 0;
            foreach (int i in left)
            {
                total += probs[i];
            }
            int roll = Random.Range(0, total);
            foreach (int i in left)
            {
                roll -= probs[i];
                if (roll < 0)
                {
                    result.Add(GetPlaneEtcInfo(planes[i]));
                    left.Remove(i);
                    break;
                }
            }
        }
        return result;
    }
}
