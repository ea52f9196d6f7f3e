using UnityEngine;

/// <summary>
/// Makes the planes of a naval mission: the player's wingmen on the player's side, and the enemy
/// planes, which are mission targets.
/// </summary>
public class NavalBattleNpcPlaneCreator : Singleton<NavalBattleNpcPlaneCreator>
{
    /// <summary>
    /// Wingmen fly at the partner table's first grade.
    /// </summary>
    public GameObject CreatePartner(string planeID, Vector3 position, Quaternion rotation)
    {
        return Create(SpecificType.AWPartnerPlane, planeID, 1, false, MonoBehaviourSingleton<GameInfo>.inst.camp, position, rotation);
    }

    public GameObject CreateEnemyNpc(string planeModel, int grade, Vector3 position, Quaternion rotation)
    {
        return Create(SpecificType.AWEnemyPlane, planeModel, grade, true, Camps.Red, position, rotation);
    }

    private static GameObject Create(SpecificType type, string plane, int grade, bool isTarget, Camps camp, Vector3 position, Quaternion rotation)
    {
        UnitPos unitPos = new UnitPos();
        unitPos.specificType = type;
        unitPos.unitCode = plane;
        unitPos.grade = grade;
        unitPos.isTarget = isTarget;
        unitPos.camp = camp;
        unitPos.position = position;
        unitPos.rotation = rotation;
        return GameObjectCreator.CreateUnit(unitPos);
    }
}
