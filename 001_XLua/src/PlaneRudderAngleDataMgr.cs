/*
 * Loads rudder-angle settings from the "planeRudderAngle" JSON: a global speedDownEffect flag and,
 * per plane name, the raw JSON objects for its four control surfaces. LoadConfig clears and
 * rebuilds the table each time, so it holds only the latest load.
 */
using MiniJSON;
using System.Collections.Generic;

public class PlaneRudderAngleDataMgr : DataMgrSingleton<PlaneRudderAngleDataMgr>
{
    public bool speedDownEffect;
    public Dictionary<string, Dictionary<string, Dictionary<string, object>>> planeAngles =
        new Dictionary<string, Dictionary<string, Dictionary<string, object>>>();

    public PlaneRudderAngleDataMgr()
    {
    }

    protected override void LoadConfig()
    {
        LoadRudderAngle();
    }

    void LoadRudderAngle()
    {
        planeAngles.Clear();

        string content = ConfigDataHelper.ReadFileContent("planeRudderAngle");
        Dictionary<string, object> jsonData = Json.Deserialize(content) as Dictionary<string, object>;
        // The value is converted with ToString before bool.Parse, which accepts "True" or "true";
        // a missing key throws.
        speedDownEffect = bool.Parse(jsonData["speedDownEffect"].ToString());
        Dictionary<string, object> planes = jsonData["planeRudderAngle"] as Dictionary<string, object>;
        foreach (var plane in planes)
        {
            Dictionary<string, object> dictAngle = plane.Value as Dictionary<string, object>;
            // Each plane must have all four surface keys or the lookup throws. An entry that is
            // not a JSON object is stored as null through the "as" cast.
            Dictionary<string, object> q_tail = dictAngle["QTail"] as Dictionary<string, object>;
            Dictionary<string, object> tail = dictAngle["Tail"] as Dictionary<string, object>;
            Dictionary<string, object> v_tail = dictAngle["VTail"] as Dictionary<string, object>;
            Dictionary<string, object> wing = dictAngle["Wing"] as Dictionary<string, object>;
            planeAngles.Add(plane.Key, new Dictionary<string, Dictionary<string, object>>()
            {
                {"QTail",q_tail},
                {"Tail",tail},
                {"VTail",v_tail},
                {"Wing",wing}
            });
        }
    }
}
