/*
 * Keeps a reputation score and a delivery counter, both loaded from a JSON record with "time" and
 * "value" keys. JSON that is not an object is ignored, and the fields keep their current values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

public class ReputationManager : Singleton<ReputationManager>
{
    //use this as reputation
    private XInt __reputationValue = new XInt(0);
    public int ReputationValue
    {
        get
        {
            // Only reads are clamped; writes are stored as given. A stored value of 150 reads back
            // as 100, and -5 reads back as 0.
            return Mathf.Clamp(__reputationValue.Value, 0, 100);
        }
        set
        {
            __reputationValue.Value = value;
        }
    }

    public int DeliverTime; //counter for delivery time

    public void LoadRecord(string json)
    {
        Dictionary<string, object> dict = Json.Deserialize(json) as Dictionary<string, object>;
        if (dict != null)
        {
            DeliverTime = Int32.Parse(dict["time"].ToString());
            ReputationValue = Int32.Parse(dict["value"].ToString());
        }
    }
}
