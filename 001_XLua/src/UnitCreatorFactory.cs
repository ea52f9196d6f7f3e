using System.Collections.Generic;

/// <summary>The unit creator for each kind of unit, and the AI prefab that shows a remote player's plane.</summary>
public class UnitCreatorFactory : Singleton<UnitCreatorFactory>
{
    private readonly IUnitCreator planeCreator = new AIPlaneCreator();
    private readonly IUnitCreator batteryCreator = new BatteryCreator();

    /// <summary>The prefab under Prefabs/AIFighterPrefabs that shows the plane (named after it).</summary>
    public static string GetRemotePrefabName(string planeName)
    {
        return planeName;
    }

    /// <summary>The creator for the kind; null for the player, who is made by GameObjectCreator.CreatePlayerPlane.</summary>
    public IUnitCreator GetCreator(SpecificType specificType)
    {
        switch (specificType)
        {
            case SpecificType.Player:
                return null;
            case SpecificType.CannonBattery:
            case SpecificType.MissileBattery:
                return batteryCreator;
            default:
                return planeCreator;
        }
    }
}
