using System;
using UnityEngine;

/// <summary>
/// The server's clock (Unix seconds): the time the server last gave, plus the real time since.
/// Until the server gives one, the device's clock stands in. Each new server time is broadcast
/// as "ResetServerTime".
/// </summary>
public class TimeManager : MonoBehaviourSingleton<TimeManager>
{
    private double serverTimeAtReset;
    private float realtimeAtReset;

    public double ServerTime
    {
        get { return serverTimeAtReset + (Time.realtimeSinceStartup - realtimeAtReset); }
    }

    public override void Init()
    {
        DontDestroyOnLoad(gameObject);
        serverTimeAtReset = (DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
        realtimeAtReset = Time.realtimeSinceStartup;
    }

    public void ResetServerTime(double serverTime)
    {
        serverTimeAtReset = serverTime;
        realtimeAtReset = Time.realtimeSinceStartup;
        Messenger.Broadcast("ResetServerTime");
    }
}
