using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads the game's config files by name: the text of Resources/Config/&lt;name&gt;, or null when
/// there is none.
/// </summary>
public static class ConfigDataHelper
{
    private static readonly List<Action> releases = new List<Action>();

    internal static void OnConfigCreated(Action release)
    {
        releases.Add(release);
    }

    /// <summary>
    /// Releases every loaded table; each loads again from the config files on its next use.
    /// </summary>
    public static void ReloadAllConfig()
    {
        foreach (Action release in releases)
        {
            release();
        }
        releases.Clear();
    }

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
