/// <summary>The missile mounts under each wing: air missile, ground missile; Max is their number.</summary>
public enum MissileSideEnum
{
    AirMissile,
    GroundMissile,
    Max
}
