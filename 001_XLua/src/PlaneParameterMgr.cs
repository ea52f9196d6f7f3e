/*
 * Loads every plane's parameters from the "planeParameter" XML and a per-parameter reference table
 * from the "planeParaRelateRef" JSON, then serves lookups by plane name or parameter type.
 * LoadConfig runs the two loaders in order, each clearing its own store first so a reload replaces
 * rather than appends. Values may be written as plain numbers or percentages; ParseFloat handles
 * both and is also used by PremiumDataMgr.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using System;
using System.Linq;

using MiniJSON;
using System.Globalization;

/// <summary>
/// 游戏内飞机所有参数
/// </summary>
public class PlaneParameterMgr : DataMgrSingleton<PlaneParameterMgr>
{
    private List<PlaneParameter> dataList = new List<PlaneParameter>();
    private Dictionary<ParameterType, float> paraRelateRef = new Dictionary<ParameterType, float>();

    public PlaneParameterMgr()
    {
    }

    protected override void LoadConfig()
    {
        LoadplaneParameter();
        LoadRaraRelateRef();
    }

    /// <summary>
    /// 加载 飞机参数
    /// </summary>
    private void LoadplaneParameter()
    {
        dataList.Clear();

        string content = ConfigDataHelper.ReadFileContent("planeParameter");
        XDocument document = XDocument.Parse(content);

        Type type = typeof(ParameterType);

        // Each root child's element name is the plane name, and its "nature" attribute must name a
        // PlaneNature member. Each grandchild's element name must name a ParameterType member; an
        // unknown name, or the same parameter twice in one plane, throws.
        foreach (var element in document.Root.Elements())
        {
            string name = element.Name.ToString();
            PlaneNature nature = (PlaneNature)Enum.Parse(typeof(PlaneNature), element.Attribute("nature").Value);

            //获取参数
            Dictionary<ParameterType, float> attr = new Dictionary<ParameterType, float>();
            foreach (var child in element.Elements())
            {
                string key = child.Name.ToString();
                float value = ParseFloat(child.Attribute("value").Value);

                ParameterType typeKey = (ParameterType)Enum.Parse(type, key);
                attr.Add(typeKey, value);
            }

            PlaneParameter planeParam = new PlaneParameter(name, nature, attr);
            dataList.Add(planeParam);
        }
    }

    /// <summary>
    /// 块被此参数关联
    /// </summary>
    private void LoadRaraRelateRef()
    {
        paraRelateRef.Clear();

        string content = ConfigDataHelper.ReadFileContent("planeParaRelateRef");
        Dictionary<string, object> jsonData = Json.Deserialize(content) as Dictionary<string, object>;
        // Indexer assignment means a later key for the same parameter type overwrites an earlier
        // one instead of throwing.
        foreach (var json in jsonData)
        {
            ParameterType paraType = (ParameterType)Enum.Parse(typeof(ParameterType), json.Key);
            float refValue = float.Parse(json.Value.ToString());
            paraRelateRef[paraType] = refValue;
        }
    }

    /// <summary>
    /// 解析飞机文档中 value 属性
    /// </summary>
    /// <param name="_value"></param>
    /// <returns></returns>
    public static float ParseFloat(string _value)
    {
        float parsed = 0;
        if (!string.IsNullOrEmpty(_value))
        {
            if (_value.Contains("%"))
            {
                parsed = float.Parse(_value.Replace('%', '\0'), CultureInfo.InvariantCulture) / 100;
            }
            else
            {
                parsed = float.Parse(_value, CultureInfo.InvariantCulture);
            }
        }
        return parsed;
    }

    /// <summary>
    /// 得到飞机参数
    /// </summary>
    /// <param name="_planeName"></param>
    /// <returns></returns>
    public PlaneParameter GetPlaneParameter(string _planeName)
    {
        // Linear scan; if two planes share a name the first loaded wins, and an unknown name gives
        // null.
        return dataList.Where(item => item.Name == _planeName).FirstOrDefault();
    }

    /// <summary>
    /// Returns only the raw configured offset, not the combined value from PlaneParameter, and 0
    /// for unknown planes.
    /// </summary>
    public float GetAttrValue(string _planeName, ParameterType _paraType)
    {
        PlaneParameter tempPlane = GetPlaneParameter(_planeName);
        return tempPlane == null ? 0 : tempPlane.GetOffsetAttrOrDefault(_paraType);
    }

    public float GetRefVal(ParameterType _paraType)
    {
        float refVal = 100;
        // TryGetValue sets refVal to 0 on a miss, so the default of 100 has to be restored here.
        if (!paraRelateRef.TryGetValue(_paraType, out refVal))
            refVal = 100;
        return refVal;
    }
}
