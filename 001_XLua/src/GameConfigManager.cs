using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

public enum Platform
{
    GooglePlay,
    AppStore,
    Amazon,
    /// <summary>
    /// The Huawei and Vivo store builds (HWConfig, VivoConfig): no social service.
    /// </summary>
    Huawei,
    Vivo
}

/// <summary>
/// The server a build talks to and the version it reports.
/// </summary>
public class ServerConfig
{
    public string version;
    public string URL;
}

public class GameConfig
{
    public Platform currentPlatform;
    public ServerConfig CurrentConfig = new ServerConfig();
}

/// <summary>
/// Holds the build's configuration, read from Resources/GameConfig on first use:
/// {"currentPlatform": name, "CurrentConfig": {"version": text, "URL": text}}; the environment
/// variable GAME_SERVER_URL overrides the URL.
/// </summary>
public class GameConfigManager : MonoSingleton<GameConfigManager>
{
    private GameConfig config;

    public GameConfig Config
    {
        get
        {
            if (config == null)
            {
                config = Load();
            }
            return config;
        }
    }

    private static GameConfig Load()
    {
        GameConfig loaded = new GameConfig();
        TextAsset asset = Resources.Load<TextAsset>("GameConfig");
        Dictionary<string, object> root = asset == null ? null : Json.Deserialize(asset.text) as Dictionary<string, object>;
        if (root == null)
        {
            MyDebug.Debug.LogError("GameConfig not exit");
            return loaded;
        }
        if (root.ContainsKey("currentPlatform"))
        {
            loaded.currentPlatform = (Platform)System.Enum.Parse(typeof(Platform), (string)root["currentPlatform"]);
        }
        Dictionary<string, object> current = root["CurrentConfig"] as Dictionary<string, object>;
        loaded.CurrentConfig.version = (string)current["version"];
        loaded.CurrentConfig.URL = (string)current["URL"];
        // This machine's setting GAME_SERVER_URL, when set, points the game at another server.
        string url = System.Environment.GetEnvironmentVariable("GAME_SERVER_URL");
        if (!string.IsNullOrEmpty(url))
        {
            loaded.CurrentConfig.URL = url;
        }
        return loaded;
    }
}
