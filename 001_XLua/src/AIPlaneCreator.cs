using UnityEngine;

/// <summary>
/// Makes an AI plane: its prefab (the plane named by unitCode, else the table's plane for its type and grade) at
/// the unit's place, registered on its side, with its action, AI stats and intelligence for the type and grade.
/// </summary>
public class AIPlaneCreator : GameObjectCreator, IUnitCreator
{
    public GameObject CreateUnit(UnitPos unitPos)
    {
        NpcPlaneAttrType attrType = GetAttrType(unitPos);
        AIPlaneAttr attr = DataMgrSingleton<AIPlaneAttrMgr>.Inst.GetAIPlaneAttr(attrType, unitPos.grade);
        string planeName = string.IsNullOrEmpty(unitPos.unitCode) ? attr.Plane : unitPos.unitCode;
        GameObject prefab = MonoSingleton<ResourcePool>.inst.LoadResource("Prefabs/AIFighterPrefabs/" + UnitCreatorFactory.GetRemotePrefabName(planeName)) as GameObject;
        if (prefab == null)
        {
            return null;
        }

        UnitManager unitManager = SpawnUnit(prefab, unitPos, UnitType.AIPlane, attr.Alias);
        AIControl aiControl = unitManager.GetComponent<AIControl>();
        aiControl.SetUnitAction(attrType, unitManager.unitAction, unitPos.grade, unitPos.specificType, planeName);
        aiControl.SetIntelligent(attrType, unitPos.grade);
        return unitManager.gameObject;
    }

    /// <summary>The attribute tables' type for the kind of plane; ordinary planes take the one the UnitPos names.</summary>
    static NpcPlaneAttrType GetAttrType(UnitPos unitPos)
    {
        switch (unitPos.specificType)
        {
            case SpecificType.BossPlanes:
                return NpcPlaneAttrType.Boss;
            case SpecificType.RobotPlanes:
                return NpcPlaneAttrType.PvpRobot;
            case SpecificType.LevelRacePlane:
                return NpcPlaneAttrType.LevelRace;
            case SpecificType.LevelRaceX2Plane:
                return NpcPlaneAttrType.LevelRaceX2;
            case SpecificType.AWEnemyPlane:
                return NpcPlaneAttrType.AWEnemy;
            case SpecificType.AWPartnerPlane:
                return NpcPlaneAttrType.AWPartner;
            default:
                return unitPos.planeAttrType;
        }
    }
}
