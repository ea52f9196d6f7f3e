using UnityEngine;

/// <summary>
/// An enemy warship of a naval mission. Its prefab marks where its batteries stand with children
/// named CannonBattery and MissileBattery; Init mans each with a battery of the given grade, a
/// mission target.
/// </summary>
public class Warship : MonoBehaviour
{
    public string Code { get; private set; }

    public void Init(string code, int cannonBatteryLev, int missileBatteryLev)
    {
        Code = code;
        name = code;
        foreach (Transform mount in GetComponentsInChildren<Transform>())
        {
            if (mount.name == "CannonBattery")
            {
                CreateBattery(SpecificType.CannonBattery, cannonBatteryLev, mount);
            }
            else if (mount.name == "MissileBattery")
            {
                CreateBattery(SpecificType.MissileBattery, missileBatteryLev, mount);
            }
        }
    }

    private static void CreateBattery(SpecificType type, int grade, Transform mount)
    {
        UnitPos unitPos = new UnitPos();
        unitPos.specificType = type;
        unitPos.grade = grade;
        unitPos.isTarget = true;
        unitPos.camp = Camps.Red;
        unitPos.position = mount.position;
        unitPos.rotation = mount.rotation;
        GameObjectCreator.CreateUnit(unitPos);
    }
}
