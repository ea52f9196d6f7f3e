using System;
using System.Collections.Generic;
using MiniJSON;

/// <summary>
/// The planes the player owns (the profile's OwnerPlanes record, a JSON list of plane names), and
/// those on trial or hired until a server time (TestPlanes, HirePlanes: JSON objects of plane name
/// to end time).
/// </summary>
public class PlaneRecordMgr : Singleton<PlaneRecordMgr>
{
    private readonly List<string> ownerPlanes = new List<string>();
    private readonly Dictionary<string, double> testPlanes = new Dictionary<string, double>();
    private readonly Dictionary<string, double> hirePlanes = new Dictionary<string, double>();
    private readonly string[] pvpPlanes = new string[3];

    /// <summary>
    /// The three planes taken into a PvP fight. A slot not set holds the owned plane at its place,
    /// going round the owned planes when there are fewer than three.
    /// </summary>
    public string Plane1
    {
        get { return PvpPlane(0); }
        set { pvpPlanes[0] = value; }
    }

    public string Plane2
    {
        get { return PvpPlane(1); }
        set { pvpPlanes[1] = value; }
    }

    public string Plane3
    {
        get { return PvpPlane(2); }
        set { pvpPlanes[2] = value; }
    }

    private string PvpPlane(int slot)
    {
        if (!string.IsNullOrEmpty(pvpPlanes[slot]))
        {
            return pvpPlanes[slot];
        }
        return ownerPlanes.Count > 0 ? ownerPlanes[slot % ownerPlanes.Count] : string.Empty;
    }

    public void LoadOwnerPlanes(string json)
    {
        ownerPlanes.Clear();
        List<object> planes = Json.Deserialize(json) as List<object>;
        if (planes != null)
        {
            foreach (object plane in planes)
            {
                ownerPlanes.Add((string)plane);
            }
        }
    }

    public void LoadTestPlanes(string json)
    {
        LoadTimed(json, testPlanes);
    }

    public void LoadHirePlanes(string json)
    {
        LoadTimed(json, hirePlanes);
    }

    private static void LoadTimed(string json, Dictionary<string, double> into)
    {
        into.Clear();
        Dictionary<string, object> planes = Json.Deserialize(json) as Dictionary<string, object>;
        if (planes != null)
        {
            foreach (KeyValuePair<string, object> plane in planes)
            {
                into[plane.Key] = Convert.ToDouble(plane.Value);
            }
        }
    }

    private string currentPlane;

    /// <summary>
    /// The plane the player flies into battle; the first owned plane until one is chosen.
    /// </summary>
    public string CurrentPlane
    {
        get { return currentPlane ?? (ownerPlanes.Count > 0 ? ownerPlanes[0] : null); }
        set { currentPlane = value; }
    }

    public List<string> GetOwnerPlanes()
    {
        return new List<string>(ownerPlanes);
    }
}
