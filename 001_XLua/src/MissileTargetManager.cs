using UnityEngine;

/// <summary>Makes a unit a missile target: which missiles can lock it, and how far its jamming reaches.</summary>
public class MissileTargetManager : MonoBehaviour
{
    public TargetType targetType = TargetType.AIR;
    public float interferLockDistance;

    /// <summary>A missile for AIR locks air units, one for GROUND ground units, one for BOTH any.</summary>
    public bool CanBeLockedBy(TargetType missileTargetType)
    {
        return missileTargetType == TargetType.BOTH || targetType == TargetType.BOTH || missileTargetType == targetType;
    }
}
