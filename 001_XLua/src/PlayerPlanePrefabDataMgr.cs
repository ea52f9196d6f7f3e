using System.Collections.Generic;

/// <summary>
/// Which prefabs a player plane is built from (Config/PlayerPlanePrefabData): the fighter model of each plane, and
/// where the model of a missile hung on it lies ({0} the plane's model, {1} the missile).
/// </summary>
public class PlayerPlanePrefabDataMgr : DataMgrSingleton<PlayerPlanePrefabDataMgr>
{
    public Dictionary<string, string> PlanePrefabs = new Dictionary<string, string>();
    public string MissilePrefabPath = "Prefabs/MissilePrefabs/{1}";

    protected override void LoadConfig()
    {
        ConfigDataHelper.ReadJsonInto(this, "PlayerPlanePrefabData");
    }

    /// <summary>The plane's model prefab under Prefabs/FighterPrefabs; a plane not in the table uses its own name.</summary>
    public string GetPlanePrefabName(string planeName)
    {
        string prefab;
        return PlanePrefabs.TryGetValue(planeName, out prefab) ? prefab : planeName;
    }

    public string GetMissilPrefabPathWithPlaneName(string planeName, string missileName)
    {
        return string.Format(MissilePrefabPath, GetPlanePrefabName(planeName), missileName);
    }
}
