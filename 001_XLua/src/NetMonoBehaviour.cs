using UnityEngine;

/// <summary>
/// A script whose calls reach the other players' copies of its object: RPCs through the object's PhotonView,
/// sent only while in a room (offline nothing goes out, and nothing comes back to this copy). Awake runs MyAwake.
/// </summary>
public abstract class NetMonoBehaviour : MonoBehaviour
{
    void Awake()
    {
        MyAwake();
    }

    protected virtual void MyAwake()
    {
    }

    /// <summary>Runs the [RPC] method on every other player's copy of this object.</summary>
    protected void SendMessageToAllPeersReliably(string methodName, params object[] args)
    {
        PhotonView view = GetComponent<PhotonView>();
        if (PhotonNetwork.inRoom && view != null)
        {
            view.RPC(methodName, PhotonTargets.Others, args);
        }
    }

    /// <summary>Runs the [RPC] method on the copy of this object of the player with that photon id.</summary>
    protected void SendMessageToPeers(string peerId, string methodName, params object[] args)
    {
        PhotonView view = GetComponent<PhotonView>();
        if (!PhotonNetwork.inRoom || view == null)
        {
            return;
        }
        foreach (PhotonPlayer player in PhotonNetwork.playerList)
        {
            if (player.ID.ToString() == peerId)
            {
                view.RPC(methodName, player, args);
                return;
            }
        }
    }
}
