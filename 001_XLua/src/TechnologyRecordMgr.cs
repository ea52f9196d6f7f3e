using System;
using System.Collections.Generic;
using MiniJSON;

/// <summary>
/// The technology levels the player has researched per plane (the profile's OwnerTechnology
/// record, JSON {plane: {technology: level}}); jsonStr keeps the record as given.
/// </summary>
public class TechnologyRecordMgr
{
    private static TechnologyRecordMgr _inst;

    private readonly Dictionary<string, Dictionary<string, int>> levels = new Dictionary<string, Dictionary<string, int>>();

    public string jsonStr = "{}";

    public static TechnologyRecordMgr Inst
    {
        get
        {
            if (_inst == null)
            {
                _inst = new TechnologyRecordMgr();
            }
            return _inst;
        }
    }

    public void LoadTechnologyRecord(string json)
    {
        levels.Clear();
        Dictionary<string, object> planes = Json.Deserialize(json) as Dictionary<string, object>;
        if (planes == null)
        {
            return;
        }
        jsonStr = json;
        foreach (KeyValuePair<string, object> plane in planes)
        {
            Dictionary<string, int> techs = new Dictionary<string, int>();
            foreach (KeyValuePair<string, object> tech in (Dictionary<string, object>)plane.Value)
            {
                techs[tech.Key] = Convert.ToInt32(tech.Value);
            }
            levels[plane.Key] = techs;
        }
    }

    /// <summary>
    /// Technology name to level for the plane; empty for a plane with none.
    /// </summary>
    public Dictionary<string, int> GetTechRecordDic(string planeName)
    {
        Dictionary<string, int> techs;
        return levels.TryGetValue(planeName, out techs) ? new Dictionary<string, int>(techs) : new Dictionary<string, int>();
    }
}
