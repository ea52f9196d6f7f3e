using UnityEngine;

/// <summary>
/// Makes a ground battery: its prefab (Prefabs/GroundPrefabs/ by unitCode, else by its kind) at the unit's place,
/// registered on its side, with its battery action armed for its grade.
/// </summary>
public class BatteryCreator : GameObjectCreator, IUnitCreator
{
    public GameObject CreateUnit(UnitPos unitPos)
    {
        string prefabName = string.IsNullOrEmpty(unitPos.unitCode) ? unitPos.specificType.ToString() : unitPos.unitCode;
        GameObject prefab = MonoSingleton<ResourcePool>.inst.LoadResource("Prefabs/GroundPrefabs/" + prefabName) as GameObject;
        if (prefab == null)
        {
            return null;
        }

        return SpawnUnit(prefab, unitPos, UnitType.AIGround, string.Empty).gameObject;
    }
}
