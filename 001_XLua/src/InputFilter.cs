using System.Text;

/// <summary>
/// Cleans text a player typed (names, messages).
/// </summary>
public static class InputFilter
{
    /// <summary>
    /// Keeps letters, digits, spaces and "_-." (drops control characters, broken characters and
    /// symbols), trims, masks the sensitive words when asked, and cuts to maxLength characters.
    /// </summary>
    public static string Filter(string text, int maxLength, bool maskSensitiveWords)
    {
        if (string.IsNullOrEmpty(text))
        {
            return string.Empty;
        }
        StringBuilder kept = new StringBuilder();
        foreach (char c in text)
        {
            if (char.IsLetterOrDigit(c) || c == ' ' || c == '_' || c == '-' || c == '.')
            {
                kept.Append(c);
            }
        }
        string result = kept.ToString().Trim();
        if (maskSensitiveWords)
        {
            result = MonoSingleton<SensitiveWordManager>.inst.Mask(result);
        }
        return result.Length > maxLength ? result.Substring(0, maxLength) : result;
    }
}
