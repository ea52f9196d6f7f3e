using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using MiniJSON;
using UnityEngine;

/// <summary>
/// Runs the game server's answers. An answer is a list of calls, [{"rpc": name, "data": text}];
/// the RPC table (config "rpcData": rpc name to "Class.Method") names the method each call runs,
/// on the class's singleton (its static inst or Inst) or as a static method, with the data text.
/// </summary>
public class Server : MonoSingleton<Server>
{
    private Dictionary<string, string> rpcTable;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void LoadRPCData()
    {
        rpcTable = new Dictionary<string, string>();
        Dictionary<string, object> table = Json.Deserialize(ConfigDataHelper.ReadFileContent("rpcData")) as Dictionary<string, object>;
        foreach (KeyValuePair<string, object> rpc in table)
        {
            rpcTable[rpc.Key] = (string)rpc.Value;
        }
    }

    public void Dispatch(string eventName, string answer)
    {
        if (rpcTable == null)
        {
            LoadRPCData();
        }
        List<object> calls = Json.Deserialize(answer) as List<object>;
        if (calls == null)
        {
            MyDebug.Debug.LogError(string.Format("Answer to {0} is no list of calls: {1}", eventName, answer));
            return;
        }
        foreach (object item in calls)
        {
            Dictionary<string, object> call = (Dictionary<string, object>)item;
            Run((string)call["rpc"], call.ContainsKey("data") ? call["data"] : null);
        }
    }

    private void Run(string rpc, object data)
    {
        string target;
        if (!rpcTable.TryGetValue(rpc, out target))
        {
            MyDebug.Debug.LogError("Unknown rpc " + rpc);
            return;
        }
        int dot = target.LastIndexOf('.');
        Type type = Type.GetType(target.Substring(0, dot));
        MethodInfo method = type == null ? null : type.GetMethod(target.Substring(dot + 1),
            BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
        if (method == null)
        {
            MyDebug.Debug.LogError(string.Format("No handler {0} for rpc {1}", target, rpc));
            return;
        }
        object receiver = null;
        if (!method.IsStatic)
        {
            BindingFlags flags = BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy;
            PropertyInfo inst = type.GetProperty("inst", flags) ?? type.GetProperty("Inst", flags);
            receiver = inst.GetValue(null, null);
        }
        method.Invoke(receiver, new object[] { data });
    }

    /// <summary>
    /// Sets the profile values by name through UserProfile's setters (the text converted to each
    /// property's type), then tells the game the profile is updated.
    /// </summary>
    private void UpdateUserProfile(object data)
    {
        Dictionary<string, object> values = Json.Deserialize((string)data) as Dictionary<string, object>;
        foreach (KeyValuePair<string, object> value in values)
        {
            PropertyInfo property = typeof(UserProfile).GetProperty(value.Key);
            if (property == null || property.GetSetMethod() == null)
            {
                MyDebug.Debug.LogWarning("UserProfile has no " + value.Key);
                continue;
            }
            property.SetValue(UserProfile.inst, Convert.ChangeType(value.Value, property.PropertyType, CultureInfo.InvariantCulture), null);
        }
        Messenger.Broadcast("UserProfileUpdated");
    }

    private void ResetServerTime(object data)
    {
        MonoBehaviourSingleton<TimeManager>.inst.ResetServerTime(double.Parse((string)data, CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// The social account belongs to another player: this device becomes that player (its settings
    /// move along) and logs in again.
    /// </summary>
    private void ChangeAccount(object data)
    {
        MonoSingleton<LocalSettingManager>.inst.ChangeUserId((string)data);
        Application.LoadLevel("Level1");
    }

    public void ShowError(object data)
    {
        DialogPage.Show("Tip", MonoBehaviourSingleton<LanguageManager>.inst.GetValue((string)data), "OK", null, null);
    }
}
