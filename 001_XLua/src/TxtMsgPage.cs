using System.Collections;
using UnityEngine;

/// <summary>
/// The short text messages that pop up over the battle: each stays for "sustain" seconds and fades out over
/// "fadeout" seconds (its "color" given too); a new one replaces the last.
/// </summary>
public class TxtMsgPage : MonoSingleton<TxtMsgPage>
{
    public string Message { get; private set; }
    public Color MessageColor { get; private set; }

    private float hideTime;

    public bool IsShowing
    {
        get { return Message != null && Time.time < hideTime; }
    }

    public static void PopTxtMsg(string text, Hashtable param)
    {
        TxtMsgPage page = inst;
        page.Message = text;
        page.MessageColor = param != null && param.ContainsKey("color") ? (Color)param["color"] : Color.white;
        page.hideTime = Time.time + Seconds(param, "sustain") + Seconds(param, "fadeout");
        MyDebug.Debug.Log("[message] " + text);
    }

    static float Seconds(Hashtable param, string key)
    {
        return param != null && param.ContainsKey(key) ? System.Convert.ToSingle(param[key]) : 0f;
    }
}
