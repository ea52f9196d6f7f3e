/*
 * Reads the online robot JSON once into area parameter records, kept in file order, plus pools of
 * robot names and avatars. Lookups pick an area either by VS points or by area number, both
 * relying on the list rising, and robots draw a random name and avatar from the pools.
 */
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

/// <summary>
/// The PvP areas and robot settings of Config/onlineRobotPara:
/// {"areas": [{"area", "lowArea", "highArea", "lowRobotMedal", "highRobotMedal", "planeList",
/// "probList", "lowCannon", "highCannon", "lowMissile", "highMissile", "lowExp", "highExp",
/// "robotGrade"}, ...], "names": [...], "avatars": [...]}, areas in rising order.
/// </summary>
public class OnlineRobotParaMgr : DataMgrSingleton<OnlineRobotParaMgr>
{
    private readonly List<OnlineRobotPara> areas = new List<OnlineRobotPara>();
    private readonly List<string> names = new List<string>();
    private readonly List<string> avatars = new List<string>();

    protected override void LoadConfig()
    {
        Dictionary<string, object> root = Json.Deserialize(ConfigDataHelper.ReadFileContent("onlineRobotPara")) as Dictionary<string, object>;
        // A file that is not a JSON object is logged and leaves all three lists empty.
        if (root == null)
        {
            MyDebug.Debug.LogError("onlineRobotPara is not a table");
            return;
        }
        // Every key read below must be present, or the dictionary lookup throws.
        foreach (object o in (List<object>)root["areas"])
        {
            Dictionary<string, object> d = (Dictionary<string, object>)o;
            OnlineRobotPara p = new OnlineRobotPara();
            p.area = Number(d, "area");
            p.lowArea = Number(d, "lowArea");
            p.highArea = Number(d, "highArea");
            p.lowRobotMedal = Number(d, "lowRobotMedal");
            p.highRobotMedal = Number(d, "highRobotMedal");
            p.lowCannon = Number(d, "lowCannon");
            p.highCannon = Number(d, "highCannon");
            p.lowMissile = Number(d, "lowMissile");
            p.highMissile = Number(d, "highMissile");
            p.lowExp = Number(d, "lowExp");
            p.highExp = Number(d, "highExp");
            p.robotGrade = Number(d, "robotGrade");
            foreach (object plane in (List<object>)d["planeList"])
            {
                p.planeList.Add(plane.ToString());
            }
            foreach (object prob in (List<object>)d["probList"])
            {
                p.probList.Add(System.Convert.ToInt32(prob));
            }
            areas.Add(p);
        }
        foreach (object n in (List<object>)root["names"])
        {
            names.Add(n.ToString());
        }
        foreach (object a in (List<object>)root["avatars"])
        {
            avatars.Add(a.ToString());
        }
    }

    private static int Number(Dictionary<string, object> d, string key)
    {
        return System.Convert.ToInt32(d[key]);
    }

    public int MaxArea
    {
        // Area number of the last entry, or 1 when no areas loaded.
        get { return areas.Count > 0 ? areas[areas.Count - 1].area : 1; }
    }

    /// <summary>
    /// The area of these VS points; below the first area gives the first, above the last the last.
    /// </summary>
    public OnlineRobotPara GetOnlineRobotParaWithMedal(int medal)
    {
        // First area whose highRobotMedal is at least medal: with highs 100 and 300, medal 150
        // gives the second, and 500 falls through to the last.
        foreach (OnlineRobotPara p in areas)
        {
            if (medal <= p.highRobotMedal)
            {
                return p;
            }
        }
        return areas[areas.Count - 1];
    }

    /// <summary>
    /// The area of this number, clamped to the areas there are.
    /// </summary>
    public OnlineRobotPara GetOnlineRobotPara(int area)
    {
        // Starts at the first area and keeps the last one whose number is not above the request:
        // with areas 1, 2, 3, a request of 5 gives 3 and 0 gives 1.
        OnlineRobotPara found = areas[0];
        foreach (OnlineRobotPara p in areas)
        {
            if (p.area <= area)
            {
                found = p;
            }
        }
        return found;
    }

    public string GetRandomRobotName()
    {
        // Unity's integer Random.Range excludes its upper bound, so any index 0..Count-1 can come
        // out.
        return names[Random.Range(0, names.Count)];
    }

    public string GetRandomRobotAvatar()
    {
        // Same choice over avatars; the pool needs at least one entry.
        return avatars[Random.Range(0, avatars.Count)];
    }
}
