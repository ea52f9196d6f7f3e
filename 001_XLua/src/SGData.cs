/*
 * Provides a shared key-value store with two scopes. Game scope is a static dictionary that
 * belongs to no instance. Scene scope is a dictionary on the singleton instance, so each instance
 * has its own. Put, Get and Pop choose the dictionary by scope and then call the matching static
 * helper. Setting null removes the key, and reading a missing key returns null, so a stored null
 * and an absent key look the same. Pop reads and removes in one call, for one-time handoffs.
 */
using System.Collections.Generic;
using UnityEngine;

public class SGData : MonoSingleton<SGData>
{
    static Dictionary<string, object> gameScopeDataDic = new Dictionary<string, object>();

    Dictionary<string, object> sceneScopeDataDic = new Dictionary<string, object>();

    public enum DataScope
    {
        Scene,
        Game
    }

    /// <summary>
    /// A null value is never stored; it deletes any existing entry instead.
    /// </summary>
    static void PutVal(Dictionary<string, object> dic, string key, object value)
    {
        if(value == null)
        {
            if(dic.ContainsKey(key))
            {
                dic.Remove(key);
            }
        }
        else
        {
            dic[key] = value;
        }
    }

    static object GetVal(Dictionary<string, object> dic, string key)
    {
        if(dic.ContainsKey(key))
        {
            return dic[key];
        }
        else
        {
            return null;
        }
    }

    static object PopVal(Dictionary<string, object> dic, string key)
    {
        if(dic.ContainsKey(key))
        {
            object ret = dic[key];
            dic.Remove(key);
            return ret;
        }
        else
        {
            return null;
        }
    }

    static Dictionary<string, object> GetDataDic(DataScope scope)
    {
        if (scope == DataScope.Scene)
        {
            // Scene scope goes through the singleton instance inst, while Game scope does not need
            // it.
            return inst.sceneScopeDataDic;
        }
        else
        {
            return gameScopeDataDic;
        }
    }

    public static void Put(string key, object value, DataScope scope = DataScope.Scene)
    {
        Dictionary<string, object> dic = GetDataDic(scope);
        PutVal(dic, key, value);
    }

    public static object Get(string key, DataScope scope = DataScope.Scene)
    {
        Dictionary<string, object> dic = GetDataDic(scope);
        return GetVal(dic, key);
    }

    public static object Pop(string key, DataScope scope = DataScope.Scene)
    {
        Dictionary<string, object> dic = GetDataDic(scope);
        return PopVal(dic, key);
    }

    /// <summary>
    /// Only the Scene dictionary is dropped; Game-scope entries remain.
    /// </summary>
    public override void Release()
    {
        sceneScopeDataDic = null;
    }
}
