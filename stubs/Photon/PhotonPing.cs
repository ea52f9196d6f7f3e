// Stand-in for PUN's PhotonPing: one ping of a Photon server. A LoopbackCloud server running at the address answers
// after its latency; no answer comes from an address where none runs.
using UnityEngine;

public class PhotonPing : System.IDisposable
{
    public bool Successful;
    float answerAt = -1f;

    public bool StartPing(string ip)
    {
        Successful = false;
        LoopbackCloud server = LoopbackCloud.Find(ip);
        answerAt = server != null ? Time.realtimeSinceStartup + server.latencyMs / 1000f : -1f;
        return true;
    }

    public bool Done()
    {
        if (answerAt >= 0f && Time.realtimeSinceStartup >= answerAt) Successful = true;
        return Successful;
    }

    public void Dispose()
    {
        answerAt = -1f;
    }
}
