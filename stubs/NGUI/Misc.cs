// Stand-in for NGUI's event delegates, localization table, tools, UI camera (the last touch, and delivering an event
// such as OnClick to the object under it) and drag helpers.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>A callback set in code, or a method named on a target script (as the inspector sets it).</summary>
[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    public MonoBehaviour target;
    public string methodName;
    Callback callback;

    public EventDelegate() { }
    public EventDelegate(Callback call) { callback = call; }
    public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

    public bool Execute()
    {
        if (callback != null)
        {
            callback();
            return true;
        }
        if (target == null || string.IsNullOrEmpty(methodName)) return false;
        MethodInfo m = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
        if (m == null) return false;
        m.Invoke(target, null);
        return true;
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate d in list.ToArray()) d.Execute();
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        foreach (EventDelegate d in list) if (d.callback == callback) return d;
        EventDelegate ed = new EventDelegate(callback);
        list.Add(ed);
        return ed;
    }
}

/// <summary>
/// NGUI's text table: Resources "Localization" is a CSV whose first row is "KEY,&lt;language&gt;,..." and each further
/// row a key and its texts. The chosen language is kept in PlayerPrefs "Language".
/// </summary>
public static class Localization
{
    static string[] languages;
    static Dictionary<string, string[]> texts;

    public static string[] knownLanguages { get { Load(); return languages; } }

    public static string language
    {
        get
        {
            Load();
            return languages == null ? null : languages[Column()];
        }
        set
        {
            Load();
            if (languages != null && Array.IndexOf(languages, value) >= 0) PlayerPrefs.SetString("Language", value);
        }
    }

    public static bool Exists(string key)
    {
        Load();
        return texts != null && key != null && texts.ContainsKey(key);
    }

    public static string Get(string key)
    {
        string[] row;
        if (!Exists(key) || !texts.TryGetValue(key, out row)) return key;
        int column = Column();
        return column < row.Length ? row[column] : key;
    }

    static void Load()
    {
        if (texts != null) return;
        TextAsset asset = Resources.Load<TextAsset>("Localization");
        if (asset == null) return;
        texts = new Dictionary<string, string[]>();
        string[] lines = asset.text.Replace("\r", "").Split('\n');
        string[] header = lines[0].Split(',');
        languages = new string[header.Length - 1];
        Array.Copy(header, 1, languages, 0, languages.Length);
        for (int i = 1; i < lines.Length; i++)
        {
            string[] cells = lines[i].Split(',');
            if (cells[0].Length == 0) continue;
            string[] row = new string[cells.Length - 1];
            Array.Copy(cells, 1, row, 0, row.Length);
            texts[cells[0]] = row;
        }
    }

    static int Column()
    {
        return Math.Max(0, Array.IndexOf(languages, PlayerPrefs.GetString("Language", languages[0])));
    }
}

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state)
    {
        if (go != null) go.SetActive(state);
    }

    public static void SetLayer(GameObject go, int layer)
    {
        go.layer = layer;
        foreach (Transform child in go.transform) SetLayer(child.gameObject, layer);
    }
}

/// <summary>The camera that turns touches into UI events.</summary>
public class UICamera : MonoBehaviour
{
    static readonly List<UICamera> list = new List<UICamera>();

    /// <summary>Where the last touch or click hit, in world space.</summary>
    public static Vector3 lastWorldPosition;

    public static Camera mainCamera
    {
        get
        {
            list.RemoveAll(c => c == null);
            return list.Count > 0 ? list[0].GetComponent<Camera>() : null;
        }
    }

    /// <summary>Sends an event (OnClick, OnPress...) to the object under the touch.</summary>
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go != null && go.activeInHierarchy) go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
    }

    void Awake() { list.Add(this); }
    void OnDestroy() { list.Remove(this); }
}

public class UIDraggableCamera : MonoBehaviour
{
}

public class UIDragCamera : MonoBehaviour
{
    public UIDraggableCamera draggableCamera;
}

public class UIDragObject : MonoBehaviour
{
    public Transform target;
}

/// <summary>Sends a message (functionName) to a target object when this widget is clicked.</summary>
public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    void OnClick()
    {
        GameObject go = target != null ? target : gameObject;
        go.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}
