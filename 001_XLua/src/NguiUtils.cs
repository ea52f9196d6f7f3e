using System.Globalization;

/// <summary>
/// Text helpers of the bindings: format strings from the localization table, and letter case.
/// </summary>
public static class NguiUtils
{
    /// <summary>
    /// A format that is a key of the localization table gives that language's text; any other is used as it is.
    /// </summary>
    public static string LocalizeFormat(string format)
    {
        return Localization.Exists(format) ? Localization.Get(format) : format;
    }

    public static string GetTextWithCase(string text, TextCase textCase)
    {
        switch (textCase)
        {
            case TextCase.UpperCase:
                return text.ToUpperInvariant();
            case TextCase.LowerCase:
                return text.ToLowerInvariant();
            case TextCase.TitleCase:
                return CultureInfo.InvariantCulture.TextInfo.ToTitleCase(text);
            default:
                return text;
        }
    }
}
