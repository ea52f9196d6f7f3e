/*
 * Parses a JSON map of plane name to an "x,y,z" string into Vector3 sizes once, and GetSize
 * answers zero for a null or unknown name.
 */
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;
using System.Globalization;

/// <summary>
/// Model size of each plane, from config "PlaneSize": {"&lt;plane name&gt;": "x,y,z", ...}. A plane
/// with no entry has size zero.
/// </summary>
public class PlaneSizeMgr : DataMgrSingleton<PlaneSizeMgr>
{
    private readonly Dictionary<string, Vector3> sizes = new Dictionary<string, Vector3>();

    protected override void LoadConfig()
    {
        Dictionary<string, object> dict = Json.Deserialize(ConfigDataHelper.ReadFileContent("PlaneSize")) as Dictionary<string, object>;
        // A file that is not a JSON object leaves every size at zero.
        if (dict == null)
        {
            return;
        }
        foreach (KeyValuePair<string, object> pair in dict)
        {
            // Each value is stringified then split and needs three numbers, read with invariant
            // culture; fewer throw.
            string[] parts = pair.Value.ToString().Split(',');
            sizes[pair.Key] = new Vector3(float.Parse(parts[0], CultureInfo.InvariantCulture), float.Parse(parts[1], CultureInfo.InvariantCulture), float.Parse(parts[2], CultureInfo.InvariantCulture));
        }
    }

    public Vector3 GetSize(string planeName)
    {
        Vector3 size;
        // Null is checked first because Dictionary throws on a null key.
        if (planeName != null && sizes.TryGetValue(planeName, out size))
        {
            return size;
        }
        return Vector3.zero;
    }
}
