using UnityEngine;

/// <summary>Mounts the battle effects on a player plane: engine flame, air flow and wing-tip trails (placeholders).</summary>
public static class AppearanceControl
{
    /// <summary>The plane's engine flame (Prefabs/OhterPrefabs/Engine_&lt;plane&gt;) on the model's "Engine" mount.</summary>
    public static void EquipEngineInBattlefield(string planeName, Transform model)
    {
        Mount("Prefabs/OhterPrefabs/Engine_" + planeName, model.Find("Engine"));
    }

    public static void EquipAirFlow(Transform plane)
    {
        Mount("Prefabs/OhterPrefabs/AirFlow", plane);
    }

    /// <summary>Trails on the model's wing tips "TL" and "TR".</summary>
    public static void EquipTrail(Transform model)
    {
        Mount("Prefabs/OhterPrefabs/Trail", model.Find("TL"));
        Mount("Prefabs/OhterPrefabs/Trail", model.Find("TR"));
    }

    static void Mount(string path, Transform parent)
    {
        if (parent == null || Resources.Load(path) == null)
        {
            return;
        }
        GameObject effect = (GameObject)Object.Instantiate(MonoSingleton<ResourcePool>.inst.LoadResource(path));
        effect.transform.parent = parent;
        effect.transform.localPosition = Vector3.zero;
        effect.transform.localRotation = Quaternion.identity;
    }
}
