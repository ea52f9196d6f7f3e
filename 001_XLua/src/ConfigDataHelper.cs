using UnityEngine;

/// <summary>
/// Reads the game's config files by name: the text of Resources/Config/&lt;name&gt;, or null when
/// there is none.
/// </summary>
public static class ConfigDataHelper
{
    public static string ReadFileContent(string fileName)
    {
        TextAsset asset = Resources.Load<TextAsset>("Config/" + fileName);
        if (asset == null)
        {
            MyDebug.Debug.LogError(fileName + " not exit");
            return null;
        }
        return asset.text;
    }
}
