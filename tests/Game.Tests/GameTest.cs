using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh engine per test: no objects, no listeners, time at zero, an empty persistent-data folder, the host's scenes.</summary>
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
        RongCloud.RongCloudService.Reset();
        Host.Scenes.Register();
        Application.logMessageReceived += OnLog;
    }

    void OnLog(string text, string stack, LogType type) { Logs.Add(type == LogType.Log ? text : type + ": " + text); }

    protected void Frames(int n) { for (int i = 0; i < n; i++) Engine.Frame(); }

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        Engine.Reset();
        if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
    }
}
