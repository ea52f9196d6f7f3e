/*
 * Builds one plane's combat stats from config tables. AssemblyPlane wraps the equipment list and
 * technology levels, then calls one builder each for the airframe, the air missile, the ground
 * missile and the cannon; every builder reads the shared plane parameters and common attributes.
 * Most stats follow base × (1 + equipment + plane offset + technology), with some terms left out
 * for some stats. Lock and reload times are reciprocals of rate stats. A premium flagged in the
 * snapshot, if configured, adds armour regeneration or scales damage, and missile lock range is
 * scaled for PvP.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// 把各种零件数据组装到飞机上去的工具
/// </summary>
public class Assembly
{
    /// <summary>
    /// All five ref arguments are overwritten; their incoming values are never read. tpWrapper is
    /// also handed back so the caller gets the technology wrapper built from the dictionary.
    /// </summary>
    public static void AssemblyPlane(
        ref PlaneProperty planeProperty,
        ref MissileProperty missilePropertyToAir, ref MissileProperty missilePropertyToGround,
        ref CannonProperty cannonProperty,
        ref TechnologyParaWrapper tpWrapper,
        string planeName,
        string missileName, string missileGrName, string cannonName,
        List<string> equipList,
        Dictionary<string, int> technology,
        PremiumSnapshot premiumSnapshot)
    {
        EquipmentAttrWrapper eaWrapper = new EquipmentAttrWrapper(equipList);
        // Must be built before the four builders below, which all receive it.
        tpWrapper = new TechnologyParaWrapper(technology);

        // Only the airframe uses equipment attributes; the weapon builders take technology and
        // plane offsets only.
        planeProperty = AssemblyPlaneAvionic(planeName, eaWrapper, tpWrapper, premiumSnapshot);
        missilePropertyToAir = AssemblyMissilePropertyToAir(planeName, tpWrapper, missileName, premiumSnapshot);
        missilePropertyToGround = AssemblyMissilePropertyToGround(planeName, tpWrapper, missileGrName, premiumSnapshot);
        cannonProperty = AssemblyCannonProperty(planeName, tpWrapper, cannonName, premiumSnapshot);
    }

    //航电组装
    private static PlaneProperty AssemblyPlaneAvionic(
        string planeName, EquipmentAttrWrapper eaWrapper, TechnologyParaWrapper tpWrapper, PremiumSnapshot premiumSnapshot)
    {
        PlaneProperty planeProperty = new PlaneProperty();

        //基础数据
        PlaneParameter pparam = DataMgrSingleton<PlaneParameterMgr>.Inst.GetPlaneParameter(planeName);
        PlaneCommonAttr pcAttr = DataMgrSingleton<PlaneCommonAttr>.Inst;

        //机动性
        planeProperty.rotateSpeed = pparam.GetCombineAttr(ParameterType.agility) + eaWrapper.GetEquipmentAttrValue(ParameterType.agility);

        //装甲
        planeProperty.OriginalHP = 
            pparam.GetCombineAttr(ParameterType.armor) * 
            (1 + eaWrapper.GetEquipmentAttrValue(ParameterType.armor) + 
            tpWrapper.GetAttrOrDefault(TechParaType.armor));
        // Current HP starts full. Armour uses the combined attribute and has no plane-offset term,
        // unlike speed.
        planeProperty.HP = planeProperty.OriginalHP;

        //航速
        planeProperty.normalSpeed =
            pparam.GetBasicAttr(ParameterType.planeSpeed) *
            (1 + eaWrapper.GetEquipmentAttrValue(ParameterType.planeSpeed) + 
                 pparam.GetOffsetAttrOrDefault(ParameterType.planeSpeed) + 
                 tpWrapper.GetAttrOrDefault(TechParaType.planeSpeed));
        //增加最高航速上限和最低航速下限
        if (DataMgrSingleton<EtcParam>.Inst.speedFormula2)
        {
            // Example: normalSpeed 200 gives maxSpeed 360 and minSpeed 60 + 3600 / 200 = 78.
            planeProperty.maxSpeed = planeProperty.normalSpeed * 1.8f;
            planeProperty.minSpeed = 60 + 60 * 60 / planeProperty.normalSpeed;
        }
        else
        {
            // The spread grows with the square of speed. Example: normalSpeed 200 with both ratios
            // 400 gives maxSpeed 300 and minSpeed 100.
            planeProperty.maxSpeed = planeProperty.normalSpeed
                + planeProperty.normalSpeed * planeProperty.normalSpeed / DataMgrSingleton<GameEtcCfgMgr>.Inst.PlayerPlaneMaxSpeedRatio;
            planeProperty.minSpeed = planeProperty.normalSpeed
                - planeProperty.normalSpeed * planeProperty.normalSpeed / DataMgrSingleton<GameEtcCfgMgr>.Inst.PlayerPlaneMinSpeedRatio;

        }
        // The plane starts at normal speed, and nowEnergy likewise starts at maxEnergy.
        planeProperty.nowSpeed = planeProperty.normalSpeed;

        //能量回复
        planeProperty.energyAddPerSec =
            pparam.GetBasicAttr(ParameterType.energyRegeneration) *
            (1 + eaWrapper.GetEquipmentAttrValue(ParameterType.energyRegeneration) + 
            pparam.GetOffsetAttrOrDefault(ParameterType.energyRegeneration));
        //补给成功 - 护甲恢复.
        if(premiumSnapshot.armor)
        {
            Premium p = DataMgrSingleton<PremiumDataMgr>.Inst.GetPremium(PremiumType.Armor);
            if (p != null)//通过配置表去遍历
            {
                // Adds the premium's affect to whatever armorRecoverPerSec the new PlaneProperty
                // holds. Nothing here sets it otherwise, so without the premium it keeps that
                // value.
                planeProperty.armorRecoverPerSec += p.affect;
            }
            
        }

        //减速飘移速度
        planeProperty.lostSpeedSpeed = pcAttr.LostSpeedSpeed;

        //伤害衰减
        planeProperty.damageReduce =
            pparam.GetBasicAttr(ParameterType.reducedDamage) *
            (1 + tpWrapper.GetAttrOrDefault(TechParaType.reducedDamage) +
                 eaWrapper.GetEquipmentAttrValue(ParameterType.reducedDamage) +
                 pparam.GetOffsetAttrOrDefault(ParameterType.reducedDamage));

        //诱导炸弹锁定距离
        planeProperty.dfmStorageDistance = pcAttr.DfmDistance;
        // Keeps the storage time at 0.01 or more even when the config gives zero or a negative
        // value.
        planeProperty.dfmStorageTime = Mathf.Max(pcAttr.DfmStorageEnergyTime, 0.01f);
        planeProperty.dfmFollowTime = 
            pparam.GetBasicAttr(ParameterType.dfmMaxTraceTime) * 
            (1 + pparam.GetOffsetAttrOrDefault(ParameterType.dfmMaxTraceTime));//诱导炸弹最大跟踪时间
        planeProperty.dfmFollowAngle = 
            pcAttr.DfmTraceAnglePerSecond;//诱导炸弹跟踪角度.
        // Equivalent to DfmMissileAngleAdd × (1 + technology bonus). Example: 10 with a bonus of
        // 0.5 gives 15.
        planeProperty.dfmMissileAngleAdd =
            pcAttr.DfmMissileAngleAdd + 
            tpWrapper.GetAttrOrDefault(TechParaType.dfmMissileTraceAngle) * pcAttr.DfmMissileAngleAdd;

        //热感诱饵数量、冷却时间
        planeProperty.flameTracerAmount = (int)pcAttr.FlameTracerAmount;
        planeProperty.flameTracerColdTime = pcAttr.FlameTracerColdTime;

        //能量值上限, 体力
        planeProperty.maxEnergy =
            pparam.GetBasicAttr(ParameterType.totalEnergy) *
            (1 + tpWrapper.GetAttrOrDefault(TechParaType.totalEnergy) +
                 pparam.GetOffsetAttrOrDefault(ParameterType.totalEnergy));
        planeProperty.nowEnergy = planeProperty.maxEnergy;

        //动作消耗百分比，这里用正数，实际状态是负数
        planeProperty.motionConsumeReduce = 
            pparam.GetBasicAttr(ParameterType.motionConsumption) *
            (1 + pparam.GetOffsetAttrOrDefault(ParameterType.motionConsumption)) +
            tpWrapper.GetAttrOrDefault(TechParaType.motionConsumption);


        //防干扰装置
        planeProperty.antiInterference = tpWrapper.GetAttrOrDefault(TechParaType.o_DZGR);
        // These three anti-interference values come only from technology; with no matching
        // technology they take the wrapper's default.
        planeProperty.interferLockDistance = tpWrapper.GetAttrOrDefault(TechParaType.o_missileLockRange);
        planeProperty.interferMissileAngle = tpWrapper.GetAttrOrDefault(TechParaType.o_missileTraceAngle);

        //狙击
        planeProperty.sniperEnable = false;
        // Sniping and auto-aim are always switched off by this builder.
        planeProperty.sniperAngle = 0;
        
        //自瞄
        planeProperty.autoCannonEnable = false;
        planeProperty.autoCannonDistance = 0;

        return planeProperty;
    }

    //导弹组装(对空)
    public static MissileProperty AssemblyMissilePropertyToAir(string planeName, TechnologyParaWrapper tpWrapper, string missileName, PremiumSnapshot premiumSnapshot)
    {
        // Lock range falls back to a common default and is PvP-scaled. lockTime and reloadTime are
        // 1 / (rate × (1 + technology + offset)); for example, rate 0.5 with a bonus of 0.2 gives
        // 1 / 0.6 ≈ 1.67 s. A zero divisor yields float infinity, not an exception. Crit chance is
        // a plain sum, not multiplied.
        MissileProperty missileProperty = new MissileProperty();

        //基础数据
        WeaponAttr wattr = DataMgrSingleton<WeaponAttrMgr>.Inst.GetWeaponAttr(missileName);
        PlaneParameter pparam = DataMgrSingleton<PlaneParameterMgr>.Inst.GetPlaneParameter(planeName);
        PlaneCommonAttr pcAttr = DataMgrSingleton<PlaneCommonAttr>.Inst;
        
        //目标对象
        missileProperty.targetType = TargetType.AIR;

        //名称
        missileProperty.name = wattr.Code;

        //伤害点
        missileProperty.damage = (wattr.GetAttrValueOrDefault(WeaponEffectAttr.missileDamage) +
                pparam.GetOffsetAttrOrDefault(ParameterType.missileDamage)) * 
                (1 + tpWrapper.GetAttrOrDefault(TechParaType.missileDamage));
        //补给成功 - 增加飞机攻击力
        if (premiumSnapshot.attack)
        {
            Premium p = DataMgrSingleton<PremiumDataMgr>.Inst.GetPremium(PremiumType.Attack);
            if (p != null)// 通过配置表去遍历
            {
                // Scales damage already including technology. Example: 100 with affect 0.2 becomes
                // 120. The flag alone is not enough; the premium must also exist in the config.
                missileProperty.damage += missileProperty.damage * p.affect;
            }
        }

        //锁定视角
        missileProperty.limitRotateAngle1 =
            wattr.GetAttrValueOrDefault(WeaponEffectAttr.missileTraceAngle) *
            (1 + pparam.GetOffsetAttrOrDefault(ParameterType.missileTraceAngle) + 
                 tpWrapper.GetAttrOrDefault(TechParaType.missileTraceAngle));

        //锁定距离
        float lockRange = wattr.GetAttrValueOrDefault(WeaponEffectAttr.missileLockRange);
        // A weapon lock range of exactly 0 is read as unset and replaced by the common
        // MissileLockRange.
        lockRange = lockRange == 0 ? pcAttr.MissileLockRange : lockRange;
        // Example: range 1000 with offset 0.1 and technology 0.2 gives 1300, before the PvP scale.
        missileProperty.lockDistance = lockRange *
                (1 + pparam.GetOffsetAttrOrDefault(ParameterType.missileLockRange) + 
                     tpWrapper.GetAttrOrDefault(TechParaType.missileLockRange));
        //根据玩法调整锁定距离
        missileProperty.lockDistance = ModifyMissileLockDisByGameMode(missileProperty.lockDistance);

        //附加燃烧伤害
        missileProperty.missileBurnDamage = wattr.GetAttrValueOrDefault(WeaponEffectAttr.missileBurnDamage);

        //锁定时长
        missileProperty.lockTime =
            1 /
            (pparam.GetBasicAttr(ParameterType.missileLockSpeed) *
                (1 + tpWrapper.GetAttrOrDefault(TechParaType.missileLockSpeed) +
                     pparam.GetOffsetAttrOrDefault(ParameterType.missileLockSpeed)));

        //换弹时间
        missileProperty.reloadTime =
            1 /
            (pparam.GetBasicAttr(ParameterType.reloadMissileTime) *
                (1 + tpWrapper.GetAttrOrDefault(TechParaType.reloadMissileTime) +
                     pparam.GetOffsetAttrOrDefault(ParameterType.reloadMissileTime)));

        //暴击(双倍伤害)
        missileProperty.x2DamageProbability = 
                pparam.GetBasicAttr(ParameterType.criticalStrike) +
                pparam.GetOffsetAttrOrDefault(ParameterType.criticalStrike) + 
                tpWrapper.GetAttrOrDefault(TechParaType.criticalStrike);

        //magicNumber
        WeaponParam paramSpeed = 
                DataMgrSingleton<WeaponAttrMgr>.Inst.GetWeaponParam(missileName);
        // Speed comes from the weapon parameter table, not the attribute table used above.
        missileProperty.speed = paramSpeed.GetAttrValueOrDefault(WeaponEffectAttr.speed);

        //ColliderSize
        missileProperty.colliderSize = pcAttr.GetMissileColliderSize(MonoSingleton<BeforeGameInfo>.inst.gameMode);

        //暂时写死
        missileProperty.canLockCount = 1;
        // One missile hangs on each side, so the two hang counts below add up to maxHangCount.
        missileProperty.maxHangCount = 2;
        missileProperty.liveTime = 7f;

        //数量
        missileProperty.count = MissileRecordMgr.Inst.GetAmountLeft(missileName);

        missileProperty.leftHangCount = 1;
        missileProperty.rightHangCount = 1;

        //随追率
        missileProperty.maxRotateAngle = DataMgrSingleton<WeaponAttrMgr>.Inst.GetMissileMaxTraceAngle(missileName);
        return missileProperty;
    }

    //导弹组装(对地)
    public static MissileProperty AssemblyMissilePropertyToGround(string planeName, TechnologyParaWrapper tpWrapper, string missileGrName, PremiumSnapshot premiumSnapshot)
    {
        // Mirrors the air builder step for step. The only differences are TargetType.GROUND, the
        // ground missile name, and the remaining count taken from MissileGrRecordMgr.
        MissileProperty missileProperty = new MissileProperty();

        //基础数据
        WeaponAttr wattr = DataMgrSingleton<WeaponAttrMgr>.Inst.GetWeaponAttr(missileGrName);
        PlaneParameter pparam = DataMgrSingleton<PlaneParameterMgr>.Inst.GetPlaneParameter(planeName);
        PlaneCommonAttr pcAttr = DataMgrSingleton<PlaneCommonAttr>.Inst;

        //目标对象
        missileProperty.targetType = TargetType.GROUND;

        //名称
        missileProperty.name = wattr.Code;

        //伤害点
        missileProperty.damage = (wattr.GetAttrValueOrDefault(WeaponEffectAttr.missileDamage) +
                pparam.GetOffsetAttrOrDefault(ParameterType.missileDamage)) * 
                (1 + tpWrapper.GetAttrOrDefault(TechParaType.missileDamage));
        //补给成功 - 增加飞机攻击力
        if (premiumSnapshot.attack)
        {
            Premium p = DataMgrSingleton<PremiumDataMgr>.Inst.GetPremium(PremiumType.Attack);
            if (p != null)// 通过配置表去遍历
            {
                // Same attack premium as the air missile: damage grows by its affect fraction
                // after the technology multiplier.
                missileProperty.damage += missileProperty.damage * p.affect;
            }
        }

        //锁定视角
        missileProperty.limitRotateAngle1 =
            wattr.GetAttrValueOrDefault(WeaponEffectAttr.missileTraceAngle) *
            (1 + pparam.GetOffsetAttrOrDefault(ParameterType.missileTraceAngle) + 
                 tpWrapper.GetAttrOrDefault(TechParaType.missileTraceAngle));

        //锁定距离
        float lockRange = wattr.GetAttrValueOrDefault(WeaponEffectAttr.missileLockRange);
        lockRange = lockRange == 0 ? pcAttr.MissileLockRange : lockRange;
        // Same fallback and formula as the air missile, followed by the PvP scale below.
        missileProperty.lockDistance = lockRange *
                (1 + pparam.GetOffsetAttrOrDefault(ParameterType.missileLockRange) + 
                    tpWrapper.GetAttrOrDefault(TechParaType.missileLockRange));
        //根据玩法调整锁定距离
        missileProperty.lockDistance = ModifyMissileLockDisByGameMode(missileProperty.lockDistance);

        //附加燃烧伤害
        missileProperty.missileBurnDamage = wattr.GetAttrValueOrDefault(WeaponEffectAttr.missileBurnDamage);

        //锁定时长
        missileProperty.lockTime =
            1 /
            (pparam.GetBasicAttr(ParameterType.missileLockSpeed) *
                (1 + tpWrapper.GetAttrOrDefault(TechParaType.missileLockSpeed) +
                     pparam.GetOffsetAttrOrDefault(ParameterType.missileLockSpeed)));

        //换弹时间
        missileProperty.reloadTime =
            1 /
            (pparam.GetBasicAttr(ParameterType.reloadMissileTime) *
                (1 + tpWrapper.GetAttrOrDefault(TechParaType.reloadMissileTime) +
                     pparam.GetOffsetAttrOrDefault(ParameterType.reloadMissileTime)));

        //暴击(双倍伤害)
        missileProperty.x2DamageProbability = 
                pparam.GetBasicAttr(ParameterType.criticalStrike) +
                pparam.GetOffsetAttrOrDefault(ParameterType.criticalStrike) + 
                tpWrapper.GetAttrOrDefault(TechParaType.criticalStrike);

        //magicNumber
        WeaponParam paramSpeed = 
                DataMgrSingleton<WeaponAttrMgr>.Inst.GetWeaponParam(missileGrName);
        missileProperty.speed = paramSpeed.GetAttrValueOrDefault(WeaponEffectAttr.speed);

        //ColliderSize
        missileProperty.colliderSize = pcAttr.GetMissileColliderSize(MonoSingleton<BeforeGameInfo>.inst.gameMode);

        //暂时写死
        missileProperty.canLockCount = 1;
        missileProperty.maxHangCount = 2;
        missileProperty.liveTime = 7f;

        //数量
        missileProperty.count = MissileGrRecordMgr.Inst.GetAmountLeft(missileGrName);

        missileProperty.leftHangCount = 1;
        missileProperty.rightHangCount = 1;

        //随追率
        missileProperty.maxRotateAngle = DataMgrSingleton<WeaponAttrMgr>.Inst.GetMissileMaxTraceAngle(missileGrName);
        return missileProperty;
    }

    //机炮组装
    public static CannonProperty AssemblyCannonProperty(
            string planeName,TechnologyParaWrapper tpWrapper, string cannonName, PremiumSnapshot premiumSnapshot)
    {
        // Damage adds the plane's flat offset to the weapon base before the technology multiplier.
        // Precision and overheat scale the weapon value by plane offset only. Range and cooldown
        // use plane base values.
        CannonProperty cannonProperty = new CannonProperty();

        //基础数据
        WeaponAttr wattr = DataMgrSingleton<WeaponAttrMgr>.Inst.GetWeaponAttr(cannonName);
        PlaneParameter pparam = DataMgrSingleton<PlaneParameterMgr>.Inst.GetPlaneParameter(planeName);
        PlaneCommonAttr pcAttr = DataMgrSingleton<PlaneCommonAttr>.Inst;

        //伤害
        cannonProperty.damage = (pparam.GetOffsetAttrOrDefault(ParameterType.cannonDamage) +
                wattr.GetAttrValueOrDefault(WeaponEffectAttr.cannonDamage)) *
            (1 + tpWrapper.GetAttrOrDefault(TechParaType.cannonDamage));

        //补给成功 - 增加飞机攻击力
        if (premiumSnapshot.attack)
        {
            Premium p = DataMgrSingleton<PremiumDataMgr>.Inst.GetPremium(PremiumType.Attack);
            if (p != null)// 通过配置表去遍历
            {
                // Example: cannon damage 40 with affect 0.25 becomes 50.
                cannonProperty.damage += cannonProperty.damage * p.affect;
            }
        }

        //fuzzyCannon
        cannonProperty.colliderSize =
                wattr.GetAttrValueOrDefault(WeaponEffectAttr.cannonPrecision) *
                (1 + pparam.GetOffsetAttrOrDefault(ParameterType.cannonPrecision));

        //hotTime
        cannonProperty.hotTime = wattr.GetAttrValueOrDefault(WeaponEffectAttr.cannonOverheatThreshold) *
                (1 + pparam.GetOffsetAttrOrDefault(ParameterType.cannonOverheatThreshold));

        //穿透伤害
        cannonProperty.cannonPierceDamage = wattr.GetAttrValueOrDefault(WeaponEffectAttr.cannonPierceDamage);

        //冷却时间
        cannonProperty.coldTime =
                pparam.GetBasicAttr(ParameterType.cannonCoolingTime) *
                (1 - tpWrapper.GetAttrOrDefault(TechParaType.cannonCoolingTime) -
                     pparam.GetOffsetAttrOrDefault(ParameterType.cannonCoolingTime));
        // Cooldown subtracts bonuses, so a combined bonus above 1 turns it negative; it is clamped
        // to 0 here. Example: base 2 with bonuses 0.3 and 0.1 gives 1.2; with bonuses 0.8 and 0.4
        // it gives -0.4, clamped to 0.
        if (cannonProperty.coldTime < 0.0f)
        {
            cannonProperty.coldTime = 0.0f;
        }

        //距离
        cannonProperty.distance =
                pparam.GetBasicAttr(ParameterType.cannonRange) *
                (1 + tpWrapper.GetAttrOrDefault(TechParaType.cannonRange) +
                     pparam.GetOffsetAttrOrDefault(ParameterType.cannonRange));

        //speed
        WeaponParam paramSpeed =
                DataMgrSingleton<WeaponAttrMgr>.Inst.GetWeaponParam(cannonName);
        float basicSpeed = paramSpeed.GetAttrValueOrDefault(WeaponEffectAttr.speed);
        // Only technology boosts bullet speed; there is no plane-offset term.
        cannonProperty.speed = basicSpeed  * 
                (1 + tpWrapper.GetAttrOrDefault(TechParaType.cannonSpeed));

        //名字.
        cannonProperty.name = wattr.Code;

        //数量.
        cannonProperty.count = CannonRecordMgr.Inst.GetAmountLeft(cannonName);

        //机炮射速
        cannonProperty.sparkInterval = 1.0f / pcAttr.CannonFrequency;

        // sparkInterval above is seconds per shot. Example: CannonFrequency 10 gives 0.1 s; a
        // frequency of 0 gives infinity.
        return cannonProperty;
    }

    /// <summary>
    /// 根据游戏玩法， 调整锁定距离.
    /// </summary>
    /// <param name="sourceDis"></param>
    /// <returns></returns>
    private static float ModifyMissileLockDisByGameMode(float sourceDis)
    {
        // Returns the input unchanged unless the scale below applies.
        float targetDis = sourceDis;

        // The scale applies only when a BeforeGameInfo instance exists and reports a PvP game.
        if (MonoSingleton<BeforeGameInfo>.inst != null 
            && MonoSingleton<BeforeGameInfo>.inst.PvpMode 
        )
        {
            // Example: 1300 with PvpMissileLockDisScale 0.8 gives 1040.
            targetDis *= DataMgrSingleton<GameEtcCfgMgr>.Inst.PvpMissileLockDisScale;
        }

        return targetDis;
    }


}
