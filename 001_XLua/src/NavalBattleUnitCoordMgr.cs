/*
 * Loads every child element of the coordinate table into a map from id to position and rotation,
 * and hands them out by id.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using UnityEngine;
using System.Globalization;

/// <summary>
/// The naval battlefield's places ("navalBattleUnitCoord"): id, position "x,y,z" and facing as
/// Euler angles "x,y,z".
/// </summary>
public class NavalBattleUnitCoordMgr : DataMgrSingleton<NavalBattleUnitCoordMgr>
{
    private Dictionary<int, NavalBattleUnitCoord> coords = new Dictionary<int, NavalBattleUnitCoord>();

    protected override void LoadConfig()
    {
        foreach (XElement c in XDocument.Parse(ConfigDataHelper.ReadFileContent("navalBattleUnitCoord")).Root.Elements())
        {
            NavalBattleUnitCoord coord = new NavalBattleUnitCoord();
            coord.position = ParseVector(c.Attribute("position").Value);
            // The rotation attribute holds Euler degrees, turned into a quaternion once at load.
            coord.rotation = Quaternion.Euler(ParseVector(c.Attribute("rotation").Value));
            // A repeated id replaces the earlier coordinate.
            coords[int.Parse(c.Attribute("id").Value)] = coord;
        }
    }

    private static Vector3 ParseVector(string text)
    {
        // Needs at least three comma-separated parts, each read with invariant culture; extra
        // parts are ignored.
        string[] v = text.Split(',');
        return new Vector3(float.Parse(v[0], CultureInfo.InvariantCulture), float.Parse(v[1], CultureInfo.InvariantCulture), float.Parse(v[2], CultureInfo.InvariantCulture));
    }

    public NavalBattleUnitCoord GetCoord(int coordID)
    {
        NavalBattleUnitCoord coord;
        // Unknown ids give the type's default value.
        coords.TryGetValue(coordID, out coord);
        return coord;
    }
}
