/*
 * Turns a GameObject into a unit. InitUnitManager attaches or reuses the action component that
 * matches the unit type and specific type. It adds a MissileTargetManager for types other than the
 * player plane, sets alias and target flags, and then calls InitUnitAction. It also keeps a cached
 * HP ratio that ApplyDamage, GetHpRate and an optional one-second timer recompute, and the
 * player's ratio is broadcast on each update. IsDied and GetSpeed read straight through
 * unitAction.
 */
using UnityEngine;
using XLua;

[Hotfix]
public class UnitManager : MonoBehaviour
{

    /// <summary>
    /// 单位行为
    /// </summary>
    public UnitActionBase unitAction;

    /// <summary>
    /// 导弹目标管理
    /// </summary>
    public MissileTargetManager targetManager;

    /// <summary>
    /// 单位血量比例 Hp/Max
    /// </summary>
    private float hpRate = 1;

    /// <summary>
    /// 单位是否死亡
    /// </summary>
    public bool IsDied
    {
        get
        {
            // A unit counts as dead at exactly zero HP as well as below it.
            if (unitAction.unitProperty.HP <= 0)
            {
                return true;
            }

            return false;
        }
    }


    /// <summary>
    /// 初始化
    /// </summary>
    public void InitUnitManager(UnitType unitType, SpecificType specificType, Camps camp, bool isTarget, string alias = "")
    {
        //判断单位类型并添加组件
        if (unitType == UnitType.PlayerPlane)
        {
            // The player plane gets only its action component and no MissileTargetManager, so the
            // targetManager check further down is skipped for it.
            unitAction = gameObject.AddComponent<PlayerPlaneAction>();
        }
        else if (unitType == UnitType.AIPlane)
        {
            // Only the specific types in this list get an AIPlaneAction attached. Every AI plane
            // still gets an AIR target manager below.
            SpecificType[] levelBossTypeGroup = new SpecificType[] { SpecificType.Planes ,SpecificType.LevelRacePlane,SpecificType.LevelRaceX2Plane
                                                                        , SpecificType.RobotPlanes, SpecificType.BossPlanes
                                                                        ,SpecificType.AWEnemyPlane,SpecificType.AWPartnerPlane};

            for (int i = 0; i < levelBossTypeGroup.Length; i++)
            {
                if (levelBossTypeGroup[i] == specificType)
                {
                    unitAction = gameObject.AddComponent<AIPlaneAction>();
                    break;
                }
            }
            targetManager = gameObject.AddComponent<MissileTargetManager>();
            targetManager.targetType = TargetType.AIR;
        }
        else if (unitType == UnitType.AIGround)
        {
            if (specificType == SpecificType.CannonBattery)
            {
                // A battery component already on the object is reused, and one is added only when
                // none exists.
                unitAction = gameObject.GetComponent<CannonBatteryAction>();

                if (unitAction == null)
                {
                    unitAction = gameObject.AddComponent<CannonBatteryAction>();
                }
            }
            else if (specificType == SpecificType.MissileBattery)
            {
                unitAction = gameObject.GetComponent<MissileBatteryAction>();

                if (unitAction == null)
                {
                    unitAction = gameObject.AddComponent<MissileBatteryAction>();
                }
            }

            targetManager = gameObject.AddComponent<MissileTargetManager>();
            targetManager.targetType = TargetType.GROUND;
        }
        else if (unitType == UnitType.RemotePlayerPlane)//多人对战里的玩家飞机
        {
            unitAction = gameObject.AddComponent<SynPlaneAction>();

            targetManager = gameObject.AddComponent<MissileTargetManager>();
            targetManager.targetType = TargetType.AIR;
        }

        // isTarget has to be set before InitUnitAction, because that call passes it to the target
        // frame.
        unitAction.unitAlias = alias;

        unitAction.isTarget = isTarget;

        unitAction.InitUnitAction(camp, unitType, specificType);

        //初始化干扰半径
        if (targetManager)
        {
            // unitProperty is read only after InitUnitAction has run.
            targetManager.interferLockDistance = unitAction.unitProperty.interferLockDistance;
        }

        //刷新血量显示
        hpRate = 1;

        // Only for the player plane with a positive armorRecoverPerSec: the private UpdateHpRate
        // is invoked by name every second, starting after one second, so HP changes outside
        // ApplyDamage still reach the ratio and its broadcast.
        if (unitAction.unitType == UnitType.PlayerPlane && unitAction.unitProperty.armorRecoverPerSec > 0)
        {
            InvokeRepeating("UpdateHpRate", 1, 1);
        }
    }

    /// <summary>
    /// 获取该飞机的血比例，可以延迟刷新，在GameInfo中调用
    /// </summary>
    /// <returns></returns>
    public float GetHpRate()
    {
        // The ratio is recomputed on every call, so the cached value is never stale when it is
        // read here.
        UpdateHpRate();
        return hpRate;
    }

    /// <summary>
    /// 承受伤害
    /// </summary>
    /// <param name="damage">伤害值</param>
    public void ApplyDamage(string attackerName, float damage, DamageSource damageSource)
    {
        // The action handles HP and destruction, and the ratio is refreshed afterwards so it
        // reflects the hit.
        unitAction.ApplyDamage(attackerName, damage, damageSource);

        UpdateHpRate();
    }

    #region 读取数据

    /// <summary>
    /// 刷新HP比例
    /// </summary>
    private void UpdateHpRate()
    {
        hpRate = unitAction.unitProperty.HP / unitAction.unitProperty.OriginalHP;

        // Negative HP is clamped to 0, for example HP -20 with OriginalHP 100 gives 0 rather than
        // -0.2.
        hpRate = Mathf.Max(hpRate, 0);

        // Only the player plane's ratio is broadcast.
        if (unitAction.unitType == UnitType.PlayerPlane)
        {
            Messenger<float>.Broadcast("PlayerRefreshHpRate", hpRate);
        }
    }

    #endregion

    /// <summary>
    /// 获取飞机速度
    /// </summary>
    public float GetSpeed()
    {
        return unitAction.GetSpeed();
    }
}
