using System.Collections.Generic;
using UnityEngine;
using System.Globalization;

/// <summary>
/// The size an icon is shown at, by texture name, from the config table iconSize (CSV: name,width,height).
/// </summary>
public class IconSizeDataManager : Singleton<IconSizeDataManager>
{
    private Dictionary<string, Vector2> sizes;

    /// <summary>
    /// Vector2.zero for an icon the table does not list.
    /// </summary>
    public Vector2 GetIconSize(string iconName)
    {
        if (sizes == null)
        {
            sizes = new Dictionary<string, Vector2>();
            string text = ConfigDataHelper.ReadFileContent("iconSize") ?? "";
            string[] lines = text.Replace("\r", "").Split('\n');
            for (int i = 1; i < lines.Length; i++)
            {
                string[] cells = lines[i].Split(',');
                if (cells.Length == 3)
                {
                    sizes[cells[0]] = new Vector2(float.Parse(cells[1], CultureInfo.InvariantCulture), float.Parse(cells[2], CultureInfo.InvariantCulture));
                }
            }
        }
        Vector2 size;
        return sizes.TryGetValue(iconName, out size) ? size : Vector2.zero;
    }
}
