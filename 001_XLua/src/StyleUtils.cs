/*
 * Turns a style reference such as "@Color/red" into a Unity Color, first by a fixed name table and
 * otherwise as hex.
 */
using System.Globalization;
using UnityEngine;

/// <summary>
/// Colours written in the UI's style form "@Color/&lt;name&gt;": a colour name (red, white, gray...) or hex RRGGBB[AA].
/// </summary>
public static class StyleUtils
{
    public static Color ParseColor(string path)
    {
        // Everything after the first '/'; with no '/', IndexOf gives -1 and the whole string is
        // used.
        string name = path.Substring(path.IndexOf('/') + 1);
        switch (name.ToLowerInvariant())
        {
            case "white": return Color.white;
            case "black": return Color.black;
            case "red": return Color.red;
            case "green": return Color.green;
            case "blue": return Color.blue;
            case "yellow": return Color.yellow;
            case "cyan": return Color.cyan;
            case "magenta": return Color.magenta;
            case "gray":
            case "grey": return Color.gray;
            case "clear": return Color.clear;
        }
        string hex = name.TrimStart('#');
        uint v;
        if ((hex.Length != 6 && hex.Length != 8) || !uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out v))
        {
            MyDebug.Debug.LogError("Unknown colour " + path);
            // Anything else, such as three-digit hex or a misspelt name, is logged and falls back
            // to white.
            return Color.white;
        }
        if (hex.Length == 6)
        {
            // Six digits get alpha 0xff appended: "ff8000" becomes 0xff8000ff, giving r 1, g
            // 128/255, b 0, a 1.
            v = (v << 8) | 0xff;
        }
        return new Color((v >> 24) / 255f, ((v >> 16) & 0xff) / 255f, ((v >> 8) & 0xff) / 255f, (v & 0xff) / 255f);
    }
}
