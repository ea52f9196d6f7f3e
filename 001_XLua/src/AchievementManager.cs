using System;
using System.Collections.Generic;
using MiniJSON;

/// <summary>
/// The player's progress on each achievement (the profile's Achievements record, JSON {id: progress}).
/// </summary>
public class AchievementManager : Singleton<AchievementManager>
{
    private readonly Dictionary<string, int> progress = new Dictionary<string, int>();

    public void LoadAchievements(string json)
    {
        progress.Clear();
        Dictionary<string, object> record = Json.Deserialize(json) as Dictionary<string, object>;
        if (record != null)
        {
            foreach (KeyValuePair<string, object> achievement in record)
            {
                progress[achievement.Key] = Convert.ToInt32(achievement.Value);
            }
        }
    }
}
