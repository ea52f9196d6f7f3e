using System.Collections.Generic;

/// <summary>
/// The values all planes share (Config/PlaneCommonAttr): the base plane parameters the per-plane offsets add to,
/// cannon and missile constants, aerobatic energy costs, DFM and flare settings.
/// </summary>
public class PlaneCommonAttr : DataMgrSingleton<PlaneCommonAttr>
{
    public float Agility;
    public float Armor;
    public float CannonDamage;
    public float MissileDamage;
    public float MissileLockSpeed;
    public float MissileLockRange;
    public float ReducedDamage;
    public float MissileTraceAngle;
    public float ReloadMissileTime;
    public float CriticalStrike;
    public float CannonOverheatThreshold;
    public float EnergyRegeneration;
    public float PlaneSpeed;
    public float CannonSpeed;
    public float CannonCoolingTime;
    public float CannonRange;
    public float CannonPrecision;
    public float DfmMaxTraceTime;
    /// <summary>Chance of a cannon shell to add its pierce damage.</summary>
    public float CannonPierceRate;
    /// <summary>Cannon shells per second.</summary>
    public float CannonFrequency;
    public float ClimboutConsumption;
    public float BackRollConsumption;
    public float HoriRollConsumption;
    public float LostSpeedSpeed;
    public float DfmDistance;
    public float DfmStorageEnergyTime;
    public float DfmTraceAnglePerSecond;
    public float DfmMissileAngleAdd;
    public float FlameTracerAmount;
    public float FlameTracerColdTime;
    public float MissileColliderSize;
    /// <summary>Missile collider size in the game modes that differ from MissileColliderSize.</summary>
    public Dictionary<GameModes, float> MissileColliderSizeByMode = new Dictionary<GameModes, float>();

    protected override void LoadConfig()
    {
        ConfigDataHelper.ReadJsonInto(this, "PlaneCommonAttr");
    }

    public float GetMissileColliderSize(GameModes mode)
    {
        float size;
        return MissileColliderSizeByMode.TryGetValue(mode, out size) ? size : MissileColliderSize;
    }
}
