using UnityEngine;

/// <summary>
/// A place in the naval battlefield: position and facing.
/// </summary>
public class NavalBattleUnitCoord
{
    public Vector3 position;
    public Quaternion rotation;
}
