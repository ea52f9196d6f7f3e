using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pings the Photon server of every cloud region and keeps the last round trip of each, in
/// milliseconds. A region not pinged yet reads 0; one that did not answer within the timeout
/// reads the timeout. The results live on a kept object, as long as the process.
/// </summary>
public static class MyPingManager
{
    public const int TimeoutMs = 1000;

    private static PingRunner runner;

    private static PingRunner Runner
    {
        get
        {
            if (!runner)
            {
                GameObject go = new GameObject("MyPingManager");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<PingRunner>();
            }
            return runner;
        }
    }

    public static void startPing()
    {
        if (Running())
        {
            return;
        }
        foreach (CloudServerRegion region in Enum.GetValues(typeof(CloudServerRegion)))
        {
            Runner.pending++;
            Runner.StartCoroutine(PingRegion(region));
        }
    }

    public static bool Running()
    {
        return Runner.pending > 0;
    }

    private static IEnumerator PingRegion(CloudServerRegion region)
    {
        PhotonPing ping = new PhotonPing();
        float start = Time.realtimeSinceStartup;
        ping.StartPing(ServerSettings.FindServerAddressForRegion(region));
        int ms = TimeoutMs;
        while ((Time.realtimeSinceStartup - start) * 1000f < TimeoutMs)
        {
            if (ping.Done())
            {
                ms = Mathf.RoundToInt((Time.realtimeSinceStartup - start) * 1000f);
                break;
            }
            yield return null;
        }
        ping.Dispose();
        Runner.pings[region] = ms;
        Runner.pending--;
    }

    public static int getPing(CloudServerRegion region)
    {
        int ms;
        return Runner.pings.TryGetValue(region, out ms) ? ms : 0;
    }

    public static int getPing(string address)
    {
        return getPing(ServerSettings.FindRegionOfServerAddress(address));
    }

    /// <summary>
    /// The ping of the region whose server the client is connected to now.
    /// </summary>
    public static int getNowRegionPing()
    {
        return getPing(PhotonNetwork.ServerAddress);
    }

    /// <summary>
    /// The index of the region with the lowest ping, or -1 before any region has answered.
    /// </summary>
    public static int GetMinPingIndex()
    {
        int best = -1;
        int bestPing = TimeoutMs;
        foreach (KeyValuePair<CloudServerRegion, int> p in Runner.pings)
        {
            if (p.Value < bestPing || (p.Value == bestPing && best >= 0 && (int)p.Key < best))
            {
                best = (int)p.Key;
                bestPing = p.Value;
            }
        }
        return best;
    }

    private class PingRunner : MonoBehaviour
    {
        public readonly Dictionary<CloudServerRegion, int> pings = new Dictionary<CloudServerRegion, int>();
        public int pending;
    }
}
