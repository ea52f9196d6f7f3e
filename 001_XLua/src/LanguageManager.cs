using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

/// <summary>
/// Texts in the player's language, read from Resources/Language/&lt;language&gt; (a JSON object of
/// key to text). A key without a text is shown as the key itself.
/// </summary>
public class LanguageManager : MonoBehaviourSingleton<LanguageManager>
{
    private Dictionary<string, object> texts;
    private string loadedLanguage;

    public string Language
    {
        get { return MonoSingleton<LocalSettingManager>.inst.Language; }
    }

    public string GetValue(string key)
    {
        if (texts == null || loadedLanguage != Language)
        {
            loadedLanguage = Language;
            TextAsset asset = Resources.Load<TextAsset>("Language/" + loadedLanguage);
            texts = (asset == null ? null : Json.Deserialize(asset.text) as Dictionary<string, object>) ?? new Dictionary<string, object>();
        }
        object text;
        return texts.TryGetValue(key, out text) ? (string)text : key;
    }

    public string GetValue(string key, params object[] args)
    {
        return string.Format(GetValue(key), args);
    }
}
