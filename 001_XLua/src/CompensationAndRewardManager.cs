using System;
using System.Collections.Generic;
using MiniJSON;

/// <summary>
/// Compensation and rewards the server holds for the player (the profile's CompensationAndReward
/// record, a JSON list of {"type": cost type, "amount": n}).
/// </summary>
public class CompensationAndRewardManager : Singleton<CompensationAndRewardManager>
{
    private readonly List<Cost> rewards = new List<Cost>();

    public void LoadRecord(string json)
    {
        rewards.Clear();
        List<object> list = Json.Deserialize(json) as List<object>;
        if (list == null)
        {
            return;
        }
        foreach (object item in list)
        {
            Dictionary<string, object> reward = (Dictionary<string, object>)item;
            rewards.Add(new Cost((CostType)Enum.Parse(typeof(CostType), (string)reward["type"]), Convert.ToInt32(reward["amount"])));
        }
    }
}
