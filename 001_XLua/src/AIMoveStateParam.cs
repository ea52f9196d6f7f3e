using UnityEngine;

/// <summary>
/// One row of the AIMoveStateParam table. dirFlag: 1 left, 2 right; trend: 1 closing in, 2 opening; disFlag: the
/// distance band, 1 far, 2 mid, 3 near; rotFlag 1 bases the heading on the line from the target to the plane, else
/// on the target's heading; relFlag 1 takes rotAtBak behind the target and rotAtFwd before it (x pitch, y yaw).
/// The plane picks the row when its level is at least minLevel, its height at least minHeight and the target's
/// area (1..8 around the target) is in areas (empty: any).
/// </summary>
public class AIMoveStateParam
{
    public AIMoveStateType msType;
    public AIMoveStateType symStateType = AIMoveStateType.Null;
    public bool keepTrend;
    public int dirFlag;
    public int trend;
    public int disFlag;
    public int rotFlag;
    public int relFlag;
    public float speedScale = 1;
    public Vector3 rotAtBak;
    public Vector3 rotAtFwd;
    public float[] sustains;
    public int minLevel;
    public float minHeight;
    public int[] areas;
}
