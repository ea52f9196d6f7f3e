using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh engine per test: no objects, no listeners (messages and gestures), time at zero, an empty persistent-data
/// folder, the host's scenes, and a profile without planes or weapons.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly List<string> Logs = new List<string>();
    readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.PersistentDataPath = dataPath;
        Engine.Reset();
        LoopbackCloud.Reset();
        MessengerInternal.eventTable.Clear();
        foreach (System.Reflection.FieldInfo gesture in typeof(ExtFingerGestures).GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic))
            gesture.SetValue(null, null);
        RongCloud.RongCloudService.Reset();
        UserProfile.inst.OwnerPlanes = null;
        UserProfile.inst.MissileGr = null;
        Singleton<PlaneRecordMgr>.inst.CurrentPlane = null;
        Host.Scenes.Register();
        Application.logMessageReceived += OnLog;
    }

    void OnLog(string text, string stack, LogType type) { Logs.Add(type == LogType.Log ? text : type + ": " + text); }

    protected void Frames(int n) { for (int i = 0; i < n; i++) Engine.Frame(); }

    public virtual void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        Engine.Reset();
        if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
    }
}

/// <summary>A GameTest with a game server stand-in of its own on a free port; GAME_SERVER_URL points the game at it.</summary>
public abstract class ServerTest : GameTest
{
    protected readonly GameServer.LocalGameServer server = new GameServer.LocalGameServer(0, Engine.ResourcesPath);

    protected ServerTest()
    {
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Url);
    }

    public override void Dispose()
    {
        base.Dispose();
        server.Dispose();
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
    }
}
