/*
 * A lazily created singleton holding the names loaded by LoadEquipmentRecord. Each load replaces
 * the previous list. GetOwnedEquipmentList hands out a copy, so callers cannot change the stored
 * list.
 */
using System.Collections.Generic;
using MiniJSON;

/// <summary>
/// The equipment the player owns (the profile's OwnerEquipment record, a JSON list of names).
/// </summary>
public class EquipmentRecordMgr
{
    private static EquipmentRecordMgr _inst;

    private readonly List<string> owned = new List<string>();

    public static EquipmentRecordMgr Inst
    {
        get
        {
            if (_inst == null)
            {
                _inst = new EquipmentRecordMgr();
            }
            return _inst;
        }
    }

    public void LoadEquipmentRecord(string json)
    {
        owned.Clear();
        // JSON that is not an array leaves the list empty. An element that is not a string makes
        // the cast throw partway through the load.
        List<object> list = Json.Deserialize(json) as List<object>;
        if (list != null)
        {
            foreach (object name in list)
            {
                owned.Add((string)name);
            }
        }
    }

    public List<string> GetOwnedEquipmentList()
    {
        return new List<string>(owned);
    }
}
