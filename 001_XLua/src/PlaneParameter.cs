/*
 * Holds one plane's configured attribute offsets and computes final attribute values by combining
 * them with the global base values from PlaneCommonAttr. Some attributes add the offset to the
 * base, others scale the base by (1 + offset), and a few also draw on the plane's agility offset.
 * GetBasicAttr passes a zero offset and GetCombineAttr passes the plane's own offset into the same
 * shared calculation.
 */
using System.Collections.Generic;

/// <summary>
/// 飞机参数
/// </summary>
public class PlaneParameter
{
	private string name; //飞机名称
	private PlaneNature nature; //飞机类型
	/// <summary>
	/// Maps each configured ParameterType to its offset; types absent from config count as 0.
	/// </summary>
	private Dictionary<ParameterType, float> attr; //参数类型

    public PlaneParameter(string name, PlaneNature nature, Dictionary<ParameterType, float> attr)
    {
        this.name = name;
        this.nature = nature;
        this.attr = attr;
    }

    /// <summary>
    /// 飞机名称
    /// </summary>
    public string Name
    {
        get
        {
            return name;
        }
    }

    /// <summary>
    /// 飞机类型
    /// </summary>
    public PlaneNature Nature
    {
        get
        {
            return nature;
        }
    }

    /// <summary>
    /// 飞机参数
    /// </summary>
    public Dictionary<ParameterType, float> Attr
    {
        get
        {
            return attr;
        }
    }

    /// <summary>
    /// 飞机属性附加值
    /// </summary>
    /// <returns></returns>
    public float GetOffsetAttrOrDefault(ParameterType _pType)
    {
        if (attr.ContainsKey(_pType))
            return attr[_pType];
        return 0;
    }

    /// <summary>
    /// 基础属性数据 = 全局基础属性 * (1 + 属性加成)
    /// </summary>
    /// <returns></returns>
    public float GetBasicAttr(ParameterType _pType)
    {
        // With a zero offset, additive types return the global base and multiplicative types
        // return base × 1. However, criticalStrike, planeSpeed and totalEnergy still add this
        // plane's agility offset.
        float offsetAttr = 0;

        return GetAttrWithOffset(_pType, offsetAttr);
    }

    /// <summary>
    /// 组合属性数据(此处组合逻辑独立处理,简化挂载其他属性的数据)
    /// </summary>
    /// <returns></returns>
    public float GetCombineAttr(ParameterType _pType)
    {
        //基础属性数据(包含飞机属性+统一附加属性) = 全局属性基础 * (1 + 飞机属性附加值 + 统一附加属性)
        float offsetAttr = GetOffsetAttrOrDefault(_pType); //飞机属性附加值

		return GetAttrWithOffset(_pType, offsetAttr);
    }

	/// <summary>
	/// Worked examples: armor with base 50 and offset 10 gives 60; missileLockRange with base 1000
	/// and offset 0.2 gives 1000 × 1.2 = 1200. Types without a case return the offset unchanged,
	/// because tempAttr starts as offsetAttr.
	/// </summary>
	private float GetAttrWithOffset(ParameterType _pType, float offsetAttr)
	{
		float tempAttr = offsetAttr;
		PlaneCommonAttr commonAttr = DataMgrSingleton<PlaneCommonAttr>.Inst;
		
		switch (_pType) {
		case ParameterType.agility:
			tempAttr = commonAttr.Agility + offsetAttr;
			break;
		case ParameterType.armor:
			tempAttr = commonAttr.Armor + offsetAttr;
			break;
		case ParameterType.cannonDamage:
			tempAttr = commonAttr.CannonDamage + offsetAttr;
			break;
		case ParameterType.missileDamage:
			tempAttr = commonAttr.MissileDamage + offsetAttr;
			break;
		case ParameterType.missileLockSpeed:
			tempAttr = commonAttr.MissileLockSpeed * (1 + offsetAttr);
			break;
		case ParameterType.missileLockRange:
			tempAttr = commonAttr.MissileLockRange * (1 + offsetAttr);
			break;
		case ParameterType.reducedDamage:
			tempAttr = commonAttr.ReducedDamage + offsetAttr;
			break;
		case ParameterType.missileTraceAngle:
			tempAttr = commonAttr.MissileTraceAngle * (1 + offsetAttr);
			break;
		case ParameterType.reloadMissileTime:
			tempAttr = commonAttr.ReloadMissileTime * (1 + offsetAttr);
			break;
		case ParameterType.criticalStrike:
			// Base crit is stored as a percentage, hence × 0.01. Each agility point adds 0.005, so
			// base 5 with agility offset 10 gives 0.05 + 0.05 + offset.
			tempAttr = commonAttr.CriticalStrike * 0.01f
				+ GetOffsetAttrOrDefault(ParameterType.agility) * 0.005f
				+ offsetAttr;
			break;
		case ParameterType.cannonOverheatThreshold:
			tempAttr = commonAttr.CannonOverheatThreshold * (1 + offsetAttr);
			break;
		case ParameterType.energyRegeneration:
			tempAttr = commonAttr.EnergyRegeneration * (1 + offsetAttr);
			break;
		case ParameterType.planeSpeed:
			// Agility raises speed by agility offset × EtcParam.AgilityAddSpeedParam before the
			// speed offset scales the sum.
			float tempOffsetRatio = GetOffsetAttrOrDefault(ParameterType.agility)
				* DataMgrSingleton<EtcParam>.Inst.AgilityAddSpeedParam;
			float tempPlaneSpeed = commonAttr.PlaneSpeed + tempOffsetRatio;
			tempAttr = tempPlaneSpeed * (1 + offsetAttr);
			break;
		case ParameterType.totalEnergy:
			// Energy pool is twice the total agility (global base plus plane offset), then scaled
			// by the energy offset.
			float tempTotalEnergy = (commonAttr.Agility + GetOffsetAttrOrDefault(ParameterType.agility)) * 2;
			tempAttr = tempTotalEnergy * (1 + offsetAttr);
			break;
		case ParameterType.cannonSpeed:
			tempAttr = commonAttr.CannonSpeed * (1 + offsetAttr);
			break;
		case ParameterType.cannonCoolingTime:
			tempAttr = commonAttr.CannonCoolingTime * (1 + offsetAttr);
			break;
		case ParameterType.cannonRange:
			tempAttr = commonAttr.CannonRange * (1 + offsetAttr);
			break;
		case ParameterType.cannonPrecision:
			tempAttr = commonAttr.CannonPrecision * (1 + offsetAttr);
			break;
		case ParameterType.motionConsumption:
			// No global base exists for this type; the plane's offset is the whole value.
			tempAttr = offsetAttr;
			break;
		case ParameterType.dfmMaxTraceTime:
			tempAttr = commonAttr.DfmMaxTraceTime * (1 + offsetAttr);
			break;
		default:
			break;
		}
		
		return tempAttr;
	}

    public override string ToString()
    {
        return string.Format("[PlaneParameter: name={0}, nature={1}, attr={2}]", name, nature, MiniJSON.Json.Serialize(attr));
    }
}
