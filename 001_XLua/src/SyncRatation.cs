using UnityEngine;

/// <summary>Keeps the client's rotation equal to the master's every frame.</summary>
public class SyncRatation : MonoBehaviour
{
    public Transform master;
    public Transform client;

    void LateUpdate()
    {
        if (master != null && client != null)
        {
            client.rotation = master.rotation;
        }
    }
}
