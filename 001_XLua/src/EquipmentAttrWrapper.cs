/*
 * Loads the EquipmentAttr JSON table once into a static list shared by all instances. For the
 * given names, it sums each matching piece's per-parameter values into this instance's map.
 * GetEquipmentAttrValue returns that total, or 0 for a parameter no piece changes. A null name
 * list leaves every total at 0.
 */
using System.Collections.Generic;

/// <summary>
/// The bonuses of the equipment a player owns: each piece (by name, Config/EquipmentAttr) adds its values to plane
/// parameters.
/// </summary>
public class EquipmentAttrWrapper
{
    class EquipmentAttr
    {
        public string Name;
        public Dictionary<ParameterType, float> Attr = new Dictionary<ParameterType, float>();
    }

    private static List<EquipmentAttr> table;
    private Dictionary<ParameterType, float> values = new Dictionary<ParameterType, float>();

    public EquipmentAttrWrapper(List<string> equipments)
    {
        if (table == null)
        {
            table = ConfigDataHelper.ReadJson<List<EquipmentAttr>>("EquipmentAttr");
        }
        if (equipments == null)
        {
            return;
        }
        foreach (string name in equipments)
        {
            // Takes the first table entry with that name. Unknown names are skipped, and a name
            // listed twice adds its bonus twice.
            EquipmentAttr equipment = table.Find(e => e.Name == name);
            if (equipment == null)
            {
                continue;
            }
            foreach (KeyValuePair<ParameterType, float> attr in equipment.Attr)
            {
                // Reading the running total before adding lets pieces stack: two pieces of +5
                // armour give 10.
                values[attr.Key] = GetEquipmentAttrValue(attr.Key) + attr.Value;
            }
        }
    }

    public float GetEquipmentAttrValue(ParameterType type)
    {
        float value;
        return values.TryGetValue(type, out value) ? value : 0;
    }
}
