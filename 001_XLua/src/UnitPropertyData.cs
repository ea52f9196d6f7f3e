/*
 * Groups arrays of AAGunData, SamData, BuildingData and VipPlaneData assets into one
 * ScriptableObject.
 */
using UnityEngine;

public class UnitPropertyData : ScriptableObject
{
    public AAGunData[] AAGunDatas;
    public SamData[] SamDatas;
    public BuildingData[] BuildingDatas;
    public VipPlaneData[] VipPlaneDatas;
}
