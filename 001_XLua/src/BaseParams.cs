/*
 * Converts the public fields of a derived parameter class to a JSON object and back, using
 * reflection and the field names as keys. ToJson turns each field into a JSON-friendly value:
 * curves become lists of keyframe dictionaries, and vectors and numbers become strings. FromJson
 * undoes each conversion with the matching helper, so the two type branches must stay in step when
 * a type is added. Only AnimationCurve, Vector3, Vector2, int and float fields are handled, and
 * other types are logged as errors.
 */
using UnityEngine;
using MiniJSON;
using System;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// 序列化属性基类
/// </summary>
public abstract class BaseParams
{
    /// <summary>
    /// 基类中定义通用的方法和属性,不应该在子类中重写
    /// </summary>
    protected BaseParams()
    {

    }

    /// <summary>
    /// 将参数转换为JOSN字符串
    /// </summary>
    /// <returns>JOSN字符串</returns>
    public string ToJson()
    {
        Dictionary<string, object> ret = new Dictionary<string, object>();

        // GetType returns the runtime subclass, so its own fields are included. GetFields with no
        // flags returns public fields only, so private and protected members never reach the JSON.
        FieldInfo[] infos = this.GetType().GetFields();

        foreach (var info in infos)
        {
            string key = info.Name;
            object val = null;

            // Types are matched exactly against the field's declared type, so any other numeric or
            // Unity type falls through to the error branch.
            if (info.FieldType == typeof(AnimationCurve))
            {
                val = CurveToList((AnimationCurve)info.GetValue(this));
            }
            else if (info.FieldType == typeof(Vector3))
            {

                // "F7" yields text such as "(1.0000000, 2.0000000, 3.0000000)", which is the form
                // StringToVector3 reads back.
                val = ((Vector3)info.GetValue(this)).ToString("F7");
            }
            else if (info.FieldType == typeof(Vector2))
            {

                val = ((Vector2)info.GetValue(this)).ToString("F7");
            }
            else if (info.FieldType == typeof(int))
            {
                // Numbers are stored as strings; FromJson turns the stored value back into text
                // and parses it.
                val = info.GetValue(this).ToString();
            }
            else if (info.FieldType == typeof(float))
            {
                val = info.GetValue(this).ToString();
            }
            else
            {
                Debug.LogError("not support type [" + key + "] : " + info.FieldType);
            }

            // An unsupported field is still added, with a null value, so every public field
            // appears as a key.
            ret.Add(key, val);
        }

        return Json.Serialize(ret);
    }

    /// <summary>
    /// 从JOSN源反序列化参数值
    /// </summary>
    /// <param name="json">序列化源</param>
    public void FromJson(string json)
    {
        // If the text is not a JSON object, the cast gives null and no field is changed.
        Dictionary<string, object> values = Json.Deserialize(json) as Dictionary<string, object>;

        if (values != null)
        {
            FieldInfo[] infos = this.GetType().GetFields();

            foreach (var info in infos)
            {
                string key = info.Name;

                // A key absent from the JSON leaves its field at its current value, and a JSON key
                // with no matching field is ignored.
                if (values.ContainsKey(key))
                {
                    if (info.FieldType == typeof(AnimationCurve))
                    {
                        info.SetValue(this, CurveFromList(values[key]));
                    }
                    else if (info.FieldType == typeof(Vector3))
                    {
                        info.SetValue(this, StringToVector3(values[key].ToString()));
                    }
                    else if (info.FieldType == typeof(Vector2))
                    {
                        info.SetValue(this, StringToVector2(values[key].ToString()));
                    }
                    else if (info.FieldType == typeof(int))
                    {
                        info.SetValue(this, int.Parse(values[key].ToString()));
                    }
                    else if (info.FieldType == typeof(float))
                    {
                        info.SetValue(this, float.Parse(values[key].ToString()));
                    }
                    else
                    {
                        Debug.LogError("not support type [" + key + "] : " + info.FieldType);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 将AnimationCurve转换为List object
    /// </summary>
    /// <param name="curve"></param>
    /// <returns></returns>
    private List<object> CurveToList(AnimationCurve curve)
    {
        // Each keyframe becomes a dictionary with time, value, inTangent and outTangent entries,
        // kept in the curve's key order.
        List<object> ret = new List<object>();

        for (int i = 0; i < curve.keys.Length; i++)
        {
            Dictionary<string, object> keyValue = new Dictionary<string, object>();

            keyValue.Add("time", curve.keys[i].time);
            keyValue.Add("value", curve.keys[i].value);

            // JSON cannot hold Infinity, so infinite tangents are written as the string
            // "Infinity" or "-Infinity"; float.TryParse reads that back as infinity.
            if (float.IsInfinity(curve.keys[i].inTangent))
            {
                keyValue.Add("inTangent", curve.keys[i].inTangent > 0 ? "Infinity" : "-Infinity");
            }
            else
            {
                keyValue.Add("inTangent", curve.keys[i].inTangent);
            }

            if (float.IsInfinity(curve.keys[i].outTangent))
            {
                keyValue.Add("outTangent", curve.keys[i].outTangent > 0 ? "Infinity" : "-Infinity");
            }
            else
            {
                keyValue.Add("outTangent", curve.keys[i].outTangent);
            }

            ret.Add(keyValue);
        }
        return ret;
    }

    /// <summary>
    /// 根据序列化List对象构建AnimationCurve对象
    /// </summary>
    /// <param name="Object">List对象</param>
    /// <returns>AnimationCurve对象</returns>
    public AnimationCurve CurveFromList(object obj)
    {
        // Anything other than a list yields an empty curve, and so does an empty list.
        List<object> keys = obj as List<object>;
        AnimationCurve curve = new AnimationCurve();

        if (keys != null)
        {
            for (int i = 0; i < keys.Count; i++)
            {
                Dictionary<string, object> keyValue = keys[i] as Dictionary<string, object>;
                float time, value, outTangent, inTangent;
                // Every entry goes through ToString and TryParse, so plain numbers and the tangent
                // strings are read the same way. A keyframe with any unparsable entry is skipped,
                // and the remaining keyframes still load.
                if (!float.TryParse(keyValue["time"].ToString(), out time)) continue;
                if (!float.TryParse(keyValue["value"].ToString(), out value)) continue;
                if (!float.TryParse(keyValue["outTangent"].ToString(), out outTangent)) continue;
                if (!float.TryParse(keyValue["inTangent"].ToString(), out inTangent)) continue;

                // The Keyframe constructor takes inTangent before outTangent, which is the reverse
                // of the order the entries are read in.
                Keyframe key = new Keyframe(time, value, inTangent, outTangent);
                curve.AddKey(key);
            }
        }

        return curve;
    }

    /// <summary>
    /// 解析字符串到Vector3
    /// </summary>
    /// <param name="valStr">字符串</param>
    /// <returns></returns>
    private Vector3 StringToVector3(string valStr)
    {
        // The string must be non-empty. The parentheses are stripped only when the text starts
        // with one, so a bare "1,2,3" also parses.
        if (valStr[0] == '(')
        {
            valStr = valStr.Trim(new[] { '(', ')' });
        }
        // float.Parse accepts the space left after each comma, and any parts beyond the third are
        // ignored.
        string[] parts = valStr.Split(new[] { ',' });
        return new Vector3(float.Parse(parts[0]), float.Parse(parts[1]), float.Parse(parts[2]));
    }

    /// <summary>
    /// 解析字符串到Vector2
    /// </summary>
    /// <param name="valStr">字符串</param>
    /// <returns></returns>
    private Vector2 StringToVector2(string valStr)
    {
        // Uses the same format as StringToVector3 with two components; for example, "(0.5000000,
        // 1.0000000)" gives (0.5, 1).
        if (valStr[0] == '(')
        {
            valStr = valStr.Trim(new[] { '(', ')' });
        }
        string[] parts = valStr.Split(new[] { ',' });
        return new Vector2(float.Parse(parts[0]), float.Parse(parts[1]));
    }
}
