/*
 * Builds the runtime stats of a plane and of its air missile, ground missile and cannon. The
 * inputs are data tables, equipment, technology levels and premium flags. ConfigPlane is the entry
 * point: it wraps the equipment list and technology dictionary, hands the technology wrapper back
 * through its ref parameter, and fills each ref output with one Config method. Most stats follow
 * base × (1 + sum of fractional bonuses); a few add a bonus flat, or take a reciprocal to turn a
 * rate into a time. Premium flags raise armor regeneration or weapon damage, but only when their
 * table entry exists.
 */
using UnityEngine;
using System.Collections.Generic;
using VL;

public class PropertyCfg
{
    /// <summary>
    /// The four weapon and plane results are independent of each other, so their order here does
    /// not matter. Only the plane calculation uses equipment. The technology wrapper is created
    /// here, used by all four calculations, and also returned to the caller.
    /// </summary>
    public static void ConfigPlane(ref PlaneProperty planeProperty, ref MissileProperty missilePropertyToAir, ref MissileProperty missilePropertyToGround, ref CannonProperty cannonProperty,
                                    ref TechnologyParaWrapper tpWrapper, string planeName, string missileName, string missileGrName, string cannonName, List<string> equipList, Dictionary<string, int> technology, PremiumSnapshot premiumSnapshot)
    {
        var eaWrapper = new EquipmentAttrWrapper(equipList);
        tpWrapper = new TechnologyParaWrapper(technology);

        planeProperty = ConfigPlaneProperty(planeName, eaWrapper, tpWrapper, premiumSnapshot);
        missilePropertyToAir = ConfigMissilePropertyToAir(planeName, tpWrapper, missileName, premiumSnapshot);
        missilePropertyToGround = ConfigMissilePropertyToGround(planeName, tpWrapper, missileGrName, premiumSnapshot);
        cannonProperty = ConfigCannonProperty(planeName, tpWrapper, cannonName, premiumSnapshot);
    }

    /// <summary>
    /// Every bonus in this method is a fraction looked up by ParameterType or TechParaType. pp
    /// supplies both the base value (GetBasicAttr) and a per-plane offset (GetOffsetAttrOrDefault).
    /// </summary>
    static PlaneProperty ConfigPlaneProperty(string planeName, EquipmentAttrWrapper eaWrapper, TechnologyParaWrapper tpWrapper, PremiumSnapshot premiumSnapshot)
    {
        PlaneProperty planeProperty = new PlaneProperty();
        var pp = DataMgrSingleton<PlaneParameterMgr>.Inst.GetPlaneParameter(planeName);
        var cfg = DataMgrSingleton<PlaneCommonAttr>.Inst;
        var etcParam = DataMgrSingleton<EtcParam>.Inst;

        // Agility adds equipment as a flat amount rather than a percentage, and it ignores
        // technology.
        planeProperty.rotateSpeed = pp.GetCombineAttr(ParameterType.agility) + eaWrapper.GetEquipmentAttrValue(ParameterType.agility);

        // Example: base armor 1000, equipment 0.1, technology 0.2 gives 1000 × 1.3 = 1300. HP
        // starts full at this value.
        planeProperty.OriginalHP = pp.GetCombineAttr(ParameterType.armor) * (1 + eaWrapper.GetEquipmentAttrValue(ParameterType.armor) + tpWrapper.GetAttrOrDefault(TechParaType.armor));
        planeProperty.HP = planeProperty.OriginalHP;
        planeProperty.normalSpeed = pp.GetBasicAttr(ParameterType.planeSpeed) * (1 + eaWrapper.GetEquipmentAttrValue(ParameterType.planeSpeed) + pp.GetOffsetAttrOrDefault(ParameterType.planeSpeed)
                                        + tpWrapper.GetAttrOrDefault(TechParaType.planeSpeed));
        // The speed range is derived from normalSpeed. With MaxSpeedParam 1.5 and normalSpeed 100,
        // maxSpeed is 150.
        planeProperty.maxSpeed = planeProperty.normalSpeed * etcParam.MaxSpeedParam;
        // The speed floor shrinks as the plane gets faster. For example, MinSpeedParam1 10 and
        // MinSpeedParam2 500 at normalSpeed 100 give 10 + 5 = 15.
        planeProperty.minSpeed = etcParam.MinSpeedParam1 + etcParam.MinSpeedParam2 / planeProperty.normalSpeed;
        planeProperty.nowSpeed = planeProperty.normalSpeed;

        planeProperty.energyAddPerSec = pp.GetBasicAttr(ParameterType.energyRegeneration) * (1 + eaWrapper.GetEquipmentAttrValue(ParameterType.energyRegeneration)
                                        + pp.GetOffsetAttrOrDefault(ParameterType.energyRegeneration));
        // The armor premium only adds to armorRecoverPerSec. Without it, the field keeps whatever
        // value a new PlaneProperty starts with.
        if (premiumSnapshot.armor)
        {
            var premium = DataMgrSingleton<PremiumDataMgr>.Inst.GetPremium(PremiumType.Armor);
            if (premium != null)
            {
                planeProperty.armorRecoverPerSec += premium.affect;
            }
        }

        planeProperty.lostSpeedSpeed = cfg.LostSpeedSpeed;
        planeProperty.damageReduce = pp.GetBasicAttr(ParameterType.reducedDamage) * (1 + tpWrapper.GetAttrOrDefault(TechParaType.reducedDamage) + eaWrapper.GetEquipmentAttrValue(ParameterType.reducedDamage)
                                        + pp.GetOffsetAttrOrDefault(ParameterType.reducedDamage));
        planeProperty.dfmStorageDistance = cfg.DfmDistance; 
        // Config values of zero or below are raised to 0.01.
        planeProperty.dfmStorageTime = Mathf.Max(cfg.DfmStorageEnergyTime, 0.01f);
        planeProperty.dfmFollowTime = pp.GetBasicAttr(ParameterType.dfmMaxTraceTime) * (1 + pp.GetOffsetAttrOrDefault(ParameterType.dfmMaxTraceTime));
        planeProperty.dfmFollowAngle = cfg.DfmTraceAnglePerSecond;
        // The technology fraction scales the common angle bonus. For example, 10 with technology
        // 0.5 gives 10 + 5 = 15.
        planeProperty.dfmMissileAngleAdd = cfg.DfmMissileAngleAdd+ tpWrapper.GetAttrOrDefault(TechParaType.dfmMissileTraceAngle) * cfg.DfmMissileAngleAdd;
        planeProperty.flameTracerAmount = (int)cfg.FlameTracerAmount;
        planeProperty.flameTracerColdTime = cfg.FlameTracerColdTime;
        // Equipment is added flat after the percentage bonuses. For example, base 100 with
        // technology 0.1, offset 0.1 and equipment 20 gives 100 × 1.2 + 20 = 140. Energy starts
        // full.
        planeProperty.maxEnergy = pp.GetBasicAttr(ParameterType.totalEnergy) * (1 + tpWrapper.GetAttrOrDefault(TechParaType.totalEnergy) + pp.GetOffsetAttrOrDefault(ParameterType.totalEnergy))
                                + eaWrapper.GetEquipmentAttrValue(ParameterType.totalEnergy);
        planeProperty.nowEnergy = planeProperty.maxEnergy;
        // Here the technology value is added flat after the offset scaling instead of inside the
        // multiplier.
        planeProperty.motionConsumeReduce = pp.GetBasicAttr(ParameterType.motionConsumption) * (1 + pp.GetOffsetAttrOrDefault(ParameterType.motionConsumption)) + tpWrapper.GetAttrOrDefault(TechParaType.motionConsumption);
        // These three interference stats come only from technology and have no plane base value.
        planeProperty.antiInterference = tpWrapper.GetAttrOrDefault(TechParaType.o_DZGR);
        planeProperty.interferLockDistance = tpWrapper.GetAttrOrDefault(TechParaType.o_missileLockRange);
        planeProperty.interferMissileAngle = tpWrapper.GetAttrOrDefault(TechParaType.o_missileTraceAngle);

        return planeProperty;
    }

    /// <summary>
    /// Shares its formulas with ConfigMissilePropertyToGround. The only differences are the target
    /// type and the record manager that supplies the remaining count.
    /// </summary>
    public static MissileProperty ConfigMissilePropertyToAir(string planeName, TechnologyParaWrapper tpWrapper, string missileName, PremiumSnapshot premiumSnapshot)
    {
        MissileProperty missileProperty = new MissileProperty();
        WeaponAttr weaponAttr = DataMgrSingleton<WeaponAttrMgr>.Inst.GetWeaponAttr(missileName);
        PlaneParameter pp = DataMgrSingleton<PlaneParameterMgr>.Inst.GetPlaneParameter(planeName);
        var cfg = DataMgrSingleton<PlaneCommonAttr>.Inst;

        missileProperty.targetType = TargetType.AIR;

        missileProperty.name = weaponAttr.Code;

        // The plane offset adds flat to the weapon's damage before technology scales the sum. For
        // example, (100 + 20) × 1.1 = 132, and an attack premium of 0.1 then raises it to 145.2.
        missileProperty.damage = (weaponAttr.GetAttrValueOrDefault(WeaponEffectAttr.missileDamage) + pp.GetOffsetAttrOrDefault(ParameterType.missileDamage)) * (1 + tpWrapper.GetAttrOrDefault(TechParaType.missileDamage));
        if (premiumSnapshot.attack)
        {
            var premium = DataMgrSingleton<PremiumDataMgr>.Inst.GetPremium(PremiumType.Attack);
            if (premium != null)
            {
                missileProperty.damage += missileProperty.damage * premium.affect;
            }
        }
        missileProperty.limitRotateAngle1 = weaponAttr.GetAttrValueOrDefault(WeaponEffectAttr.missileTraceAngle) * (1 + pp.GetOffsetAttrOrDefault(ParameterType.missileTraceAngle) + tpWrapper.GetAttrOrDefault(TechParaType.missileTraceAngle));
        float missileLockRange = weaponAttr.GetAttrValueOrDefault(WeaponEffectAttr.missileLockRange);
        // A weapon with no lock range of its own (value 0) falls back to the shared config range.
        missileLockRange = missileLockRange == 0 ? cfg.MissileLockRange : missileLockRange;
        missileProperty.lockDistance = missileLockRange * (1 + pp.GetOffsetAttrOrDefault(ParameterType.missileLockRange) + tpWrapper.GetAttrOrDefault(TechParaType.missileLockRange));
        // The PvP scale is applied after all bonuses, so it multiplies the already-boosted
        // distance.
        missileProperty.lockDistance = ModifyMissileLockDisByGameMode(missileProperty.lockDistance);
        missileProperty.missileBurnDamage = weaponAttr.GetAttrValueOrDefault(WeaponEffectAttr.missileBurnDamage);
        // The table stores a lock speed, and its reciprocal is the time in seconds. For example,
        // base 0.5 × (1 + 0.25) = 0.625, which gives 1.6 seconds. The reload time at the next line
        // works the same way.
        missileProperty.lockTime = 1 / (pp.GetBasicAttr(ParameterType.missileLockSpeed) * (1 + tpWrapper.GetAttrOrDefault(TechParaType.missileLockSpeed) + pp.GetOffsetAttrOrDefault(ParameterType.missileLockSpeed)));
        missileProperty.reloadTime = 1 / (pp.GetBasicAttr(ParameterType.reloadMissileTime) * (1 + tpWrapper.GetAttrOrDefault(TechParaType.reloadMissileTime) + pp.GetOffsetAttrOrDefault(ParameterType.reloadMissileTime)));
        // The crit chance is the plain sum of base, offset and technology, with no multiplier.
        missileProperty.x2DamageProbability = pp.GetBasicAttr(ParameterType.criticalStrike) + pp.GetOffsetAttrOrDefault(ParameterType.criticalStrike) + tpWrapper.GetAttrOrDefault(TechParaType.criticalStrike);
        var weaponParam = DataMgrSingleton<WeaponAttrMgr>.Inst.GetWeaponParam(missileName);
        missileProperty.speed = weaponParam.GetAttrValueOrDefault(WeaponEffectAttr.speed);
        // The collider size depends only on the current game mode, not on the missile.
        missileProperty.colliderSize = cfg.GetMissileColliderSize(BeforeGameInfo.inst.GameMode);

        // These are fixed values the tables do not set: one lock target, two hard points (one on
        // each side), and a 7-second lifetime.
        missileProperty.canLockCount = 1;
        missileProperty.maxHangCount = 2;
        missileProperty.liveTime = 7;
        // The count is the ammunition remaining after consumption, as reported by the missile
        // record manager.
        missileProperty.count = MissileRecordMgr.Inst.GetAmountLeftWithConsume(missileName);
        missileProperty.leftHangCount = 1;
        missileProperty.rightHangCount = 1;
        missileProperty.maxRotateAngle = DataMgrSingleton<WeaponAttrMgr>.Inst.GetMissileMaxTraceAngle(missileName);
        return missileProperty;
    }

    /// <summary>
    /// Mirrors the air version, but targets GROUND and reads its remaining count from
    /// MissileGrRecordMgr.
    /// </summary>
    public static MissileProperty ConfigMissilePropertyToGround(string planeName, TechnologyParaWrapper tpWrapper, string missileGrName, PremiumSnapshot premiumSnapshot)
    {
        MissileProperty missileProperty = new MissileProperty();
        WeaponAttr weaponAttr = DataMgrSingleton<WeaponAttrMgr>.Inst.GetWeaponAttr(missileGrName);
        PlaneParameter pp = DataMgrSingleton<PlaneParameterMgr>.Inst.GetPlaneParameter(planeName);
        var cfg = DataMgrSingleton<PlaneCommonAttr>.Inst;

        missileProperty.targetType = TargetType.GROUND;

        missileProperty.name = weaponAttr.Code;

        missileProperty.damage = (weaponAttr.GetAttrValueOrDefault(WeaponEffectAttr.missileDamage) + pp.GetOffsetAttrOrDefault(ParameterType.missileDamage)) * (1 + tpWrapper.GetAttrOrDefault(TechParaType.missileDamage));
        if (premiumSnapshot.attack)
        {
            var premium = DataMgrSingleton<PremiumDataMgr>.Inst.GetPremium(PremiumType.Attack);
            if (premium != null)
            {
                missileProperty.damage += missileProperty.damage * premium.affect;
            }
        }
        missileProperty.limitRotateAngle1 = weaponAttr.GetAttrValueOrDefault(WeaponEffectAttr.missileTraceAngle) * (1 + pp.GetOffsetAttrOrDefault(ParameterType.missileTraceAngle) + tpWrapper.GetAttrOrDefault(TechParaType.missileTraceAngle));
        float missileLockRange = weaponAttr.GetAttrValueOrDefault(WeaponEffectAttr.missileLockRange);
        missileLockRange = missileLockRange == 0 ? cfg.MissileLockRange : missileLockRange;
        missileProperty.lockDistance = missileLockRange * (1 + pp.GetOffsetAttrOrDefault(ParameterType.missileLockRange) + tpWrapper.GetAttrOrDefault(TechParaType.missileLockRange));
        missileProperty.lockDistance = ModifyMissileLockDisByGameMode(missileProperty.lockDistance);
        missileProperty.missileBurnDamage = weaponAttr.GetAttrValueOrDefault(WeaponEffectAttr.missileBurnDamage);
        missileProperty.lockTime = 1 / (pp.GetBasicAttr(ParameterType.missileLockSpeed) * (1 + tpWrapper.GetAttrOrDefault(TechParaType.missileLockSpeed) + pp.GetOffsetAttrOrDefault(ParameterType.missileLockSpeed)));
        missileProperty.reloadTime = 1 / (pp.GetBasicAttr(ParameterType.reloadMissileTime) * (1 + tpWrapper.GetAttrOrDefault(TechParaType.reloadMissileTime) + pp.GetOffsetAttrOrDefault(ParameterType.reloadMissileTime)));
        missileProperty.x2DamageProbability = pp.GetBasicAttr(ParameterType.criticalStrike) + pp.GetOffsetAttrOrDefault(ParameterType.criticalStrike) + tpWrapper.GetAttrOrDefault(TechParaType.criticalStrike);
        var weaponParam = DataMgrSingleton<WeaponAttrMgr>.Inst.GetWeaponParam(missileGrName);
        missileProperty.speed = weaponParam.GetAttrValueOrDefault(WeaponEffectAttr.speed);
        missileProperty.colliderSize = cfg.GetMissileColliderSize(BeforeGameInfo.inst.GameMode);

        missileProperty.canLockCount = 1;
        missileProperty.maxHangCount = 2;
        missileProperty.liveTime = 7;
        missileProperty.count = MissileGrRecordMgr.Inst.GetAmountLeftWithConsume(missileGrName);
        missileProperty.leftHangCount = 1;
        missileProperty.rightHangCount = 1;
        missileProperty.maxRotateAngle = DataMgrSingleton<WeaponAttrMgr>.Inst.GetMissileMaxTraceAngle(missileGrName);
        return missileProperty;
    }

    /// <summary>
    /// Unlike the missiles, the cannon's lock range, crit chance and reload time take no part in
    /// the calculation. Its timing comes from the cooling, overheat and frequency values.
    /// </summary>
    public static CannonProperty ConfigCannonProperty(string planeName, TechnologyParaWrapper tpWrapper, string cannonName, PremiumSnapshot premiumSnapshot)
    {
        CannonProperty cannonProperty = new CannonProperty();
        WeaponAttr weaponAttr = DataMgrSingleton<WeaponAttrMgr>.Inst.GetWeaponAttr(cannonName);
        PlaneParameter pp = DataMgrSingleton<PlaneParameterMgr>.Inst.GetPlaneParameter(planeName);
        var cfg = DataMgrSingleton<PlaneCommonAttr>.Inst;

        // The plane offset adds to the weapon's base damage, then technology scales the sum. An
        // attack premium adds its fraction on top.
        cannonProperty.damage = (pp.GetOffsetAttrOrDefault(ParameterType.cannonDamage) + weaponAttr.GetAttrValueOrDefault(WeaponEffectAttr.cannonDamage)) * (1 + tpWrapper.GetAttrOrDefault(TechParaType.cannonDamage));
        if (premiumSnapshot.attack)
        {
            var premium = DataMgrSingleton<PremiumDataMgr>.Inst.GetPremium(PremiumType.Attack);
            if(premium != null)
            {
                cannonProperty.damage += cannonProperty.damage * premium.affect;
            }
        }
        // colliderSize is derived from the cannonPrecision attribute and scaled only by the plane
        // offset.
        cannonProperty.colliderSize = weaponAttr.GetAttrValueOrDefault(WeaponEffectAttr.cannonPrecision) * (1 + pp.GetOffsetAttrOrDefault(ParameterType.cannonPrecision));

        cannonProperty.hotTime = weaponAttr.GetAttrValueOrDefault(WeaponEffectAttr.cannonOverheatThreshold) * (1 + pp.GetOffsetAttrOrDefault(ParameterType.cannonOverheatThreshold));

        cannonProperty.cannonPierceDamage = weaponAttr.GetAttrValueOrDefault(WeaponEffectAttr.cannonPierceDamage);

        // Bonuses are subtracted here because they shorten cooling. For example, base 2 with
        // technology 0.3 and offset 0.8 gives 2 × (−0.1) = −0.2, and the following check clamps
        // that to 0.
        cannonProperty.coldTime = pp.GetBasicAttr(ParameterType.cannonCoolingTime) * (1 - tpWrapper.GetAttrOrDefault(TechParaType.cannonCoolingTime) - pp.GetOffsetAttrOrDefault(ParameterType.cannonCoolingTime));
        if (cannonProperty.coldTime < 0)
        {
            cannonProperty.coldTime = 0;
        }

        cannonProperty.distance = pp.GetBasicAttr(ParameterType.cannonRange) * (1 + tpWrapper.GetAttrOrDefault(TechParaType.cannonRange) + pp.GetOffsetAttrOrDefault(ParameterType.cannonRange));

        var weaponParam = DataMgrSingleton<WeaponAttrMgr>.Inst.GetWeaponParam(cannonName);
        var cannonSpeed = weaponParam.GetAttrValueOrDefault(WeaponEffectAttr.speed);
        // Projectile speed is scaled only by technology, not by any plane offset.
        cannonSpeed = cannonSpeed * (1 + tpWrapper.GetAttrOrDefault(TechParaType.cannonSpeed));
        cannonProperty.speed = cannonSpeed;

        cannonProperty.name = weaponAttr.Code;
        cannonProperty.count = CannonRecordMgr.Inst.GetAmountLeftWithConsume(cannonName);
        // Converts shots per second into seconds between shots. For example, a frequency of 10
        // gives 0.1.
        cannonProperty.sparkInterval = 1f / cfg.CannonFrequency;
        return cannonProperty;
    }

    /// <summary>
    /// Returns the distance unchanged when there is no BeforeGameInfo instance or the mode is not
    /// PvP. In PvP, 1000 with a scale of 0.8 becomes 800.
    /// </summary>
    static float ModifyMissileLockDisByGameMode(float sourceDis)
    {
        var ret = sourceDis;
        if (BeforeGameInfo.inst != null)
        {
            if (BeforeGameInfo.inst.PvpMode)
            {
                ret *= DataMgrSingleton<GameEtcCfgMgr>.Inst.PvpMissileLockDisScale;
            }
        }
        return ret;
    }
}
