using System.Collections.Generic;
using UnityEngine;

/// <summary>Loads the game's prefabs and assets from Resources once and keeps them for later loads.</summary>
public class ResourcePool : MonoSingleton<ResourcePool>
{
    private Dictionary<string, Object> loaded = new Dictionary<string, Object>();

    /// <summary>The asset at the Resources path, or null (logged) when there is none.</summary>
    public Object LoadResource(string path)
    {
        Object asset;
        if (!loaded.TryGetValue(path, out asset) || asset == null)
        {
            asset = Resources.Load(path);
            if (asset == null)
            {
                MyDebug.Debug.LogError("Resource not found: " + path);
                return null;
            }
            loaded[path] = asset;
        }
        return asset;
    }
}
