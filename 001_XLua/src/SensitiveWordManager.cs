using System.Collections.Generic;
using System.Text;
using MiniJSON;

/// <summary>
/// The words players may not use in names and chat (config "sensitiveWord", a JSON list).
/// </summary>
public class SensitiveWordManager : MonoSingleton<SensitiveWordManager>
{
    private List<string> words;

    public void Init()
    {
        if (words != null)
        {
            return;
        }
        DontDestroyOnLoad(gameObject);
        words = new List<string>();
        foreach (object word in (List<object>)Json.Deserialize(ConfigDataHelper.ReadFileContent("sensitiveWord")))
        {
            words.Add(((string)word).ToLowerInvariant());
        }
    }

    /// <summary>
    /// The text with each sensitive word, in any case, replaced by as many '*'.
    /// </summary>
    public string Mask(string text)
    {
        Init();
        StringBuilder masked = new StringBuilder(text);
        string lower = text.ToLowerInvariant();
        foreach (string word in words)
        {
            for (int at = lower.IndexOf(word); at >= 0; at = lower.IndexOf(word, at + word.Length))
            {
                for (int i = 0; i < word.Length; i++)
                {
                    masked[at + i] = '*';
                }
            }
        }
        return masked.ToString();
    }
}
