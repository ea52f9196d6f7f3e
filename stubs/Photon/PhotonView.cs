// Stand-in for PUN's PhotonView: a networked object's id and its RPCs. An RPC runs the [RPC] methods of that name (any
// access, declared in base classes too) on the scripts of the view's GameObject. Each view is held by a peer of this
// process: the client's own (PhotonNetwork), or another player's LoopbackPeer that Hold() gave it to. The same object
// on several peers is one view per peer with the same view id. An RPC for the sending peer itself runs at once; the
// one for another player goes through the loopback server to that player's views of this id. The owner's side of a
// view with an observed script and synchronization on sends what the script writes in OnPhotonSerializeView,
// sendRateOnSerialize times a second, to the other peers' views of its id.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class PhotonView : MonoBehaviour
{
    public int viewID;
    public Component observed;
    public ViewSynchronization synchronization;
    internal LoopbackPeer holder;

    /// <summary>The player whose view this is: the actor number in the view id's thousands (0: the scene's).</summary>
    public int ownerId { get { return viewID / PhotonNetwork.MAX_VIEW_IDS; } }

    /// <summary>True on the owner's peer; a scene view (owner 0) is the master client's.</summary>
    public bool isMine
    {
        get
        {
            if (ownerId != 0) return ownerId == HolderPlayer.ID;
            return holder == null ? PhotonNetwork.isMasterClient : holder.room != null && holder.room.masterClientId == holder.player.ID;
        }
    }

    internal PhotonPlayer HolderPlayer { get { return holder != null ? holder.player : PhotonNetwork.player; } }

    Room HolderRoom { get { return holder != null ? holder.room : PhotonNetwork.room; } }

    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        if (!CanSend(methodName)) return;
        if (PhotonNetwork.offlineMode && holder == null)
        {
            if (target != PhotonTargets.Others) ExecuteRpc(methodName, parameters);
            return;
        }
        Room room = HolderRoom;
        foreach (PhotonPlayer p in room.playerList.ToArray())
        {
            if (target == PhotonTargets.All || (target == PhotonTargets.Others && p != HolderPlayer)
                || (target == PhotonTargets.MasterClient && p.ID == room.masterClientId))
                Send(p, methodName, parameters);
        }
    }

    public void RPC(string methodName, PhotonPlayer targetPlayer, params object[] parameters)
    {
        if (targetPlayer == null)
        {
            Debug.LogError("RPC " + methodName + " not sent: the target player is null.");
            return;
        }
        if (!CanSend(methodName)) return;
        if (PhotonNetwork.offlineMode && holder == null)
        {
            if (targetPlayer == PhotonNetwork.player) ExecuteRpc(methodName, parameters);
            return;
        }
        Send(targetPlayer, methodName, parameters);
    }

    bool CanSend(string methodName)
    {
        if (holder == null) return PhotonNetwork.CanSendRpc(methodName);
        if (holder.room != null) return true;
        Debug.LogWarning("RPC " + methodName + " not sent: not in a room.");
        return false;
    }

    void Send(PhotonPlayer to, string methodName, object[] parameters)
    {
        if (to == HolderPlayer)
        {
            ExecuteRpc(methodName, parameters);
            return;
        }
        foreach (PhotonView view in Copies())
        {
            if (view.HolderPlayer != to) continue;
            PhotonView target = view;
            PhotonNetwork.Receive(holder ?? PhotonNetwork.Peer, () => { if (target) target.ExecuteRpc(methodName, parameters); });
        }
    }

    /// <summary>The other peers' views of this id.</summary>
    internal List<PhotonView> Copies()
    {
        List<PhotonView> copies = new List<PhotonView>();
        if (viewID == 0) return copies;
        foreach (PhotonView view in FindObjectsOfType<PhotonView>())
            if (view.viewID == viewID && view.HolderPlayer != HolderPlayer) copies.Add(view);
        return copies;
    }

    /// <summary>The owner's side sends what its observed script writes now to the other peers' views of its id.</summary>
    internal void SerializeToCopies()
    {
        if (!observed || synchronization == ViewSynchronization.Off || HolderRoom == null || !isMine) return;
        PhotonStream stream = new PhotonStream(true, null);
        double sentAt = PhotonNetwork.time;
        if (!CallSerialize(stream, new PhotonMessageInfo(sentAt, this)) || stream.Count == 0) return;
        foreach (PhotonView view in Copies())
        {
            PhotonView target = view;
            PhotonNetwork.Receive(holder ?? PhotonNetwork.Peer, () => { if (target) target.Deserialize(stream.Data, sentAt); });
        }
    }

    internal void ExecuteRpc(string methodName, object[] parameters)
    {
        parameters = parameters ?? new object[0];
        bool found = false;
        foreach (MonoBehaviour script in GetComponents<MonoBehaviour>())
        {
            MethodInfo method = FindRpc(script.GetType(), methodName, parameters);
            if (method == null) continue;
            found = true;
            try
            {
                method.Invoke(script, parameters);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
        if (!found)
            Debug.LogError("PhotonView with ID " + viewID + " has no method \"" + methodName + "\" marked with the [RPC] attribute that takes "
                + parameters.Length + " argument(s) of these types.");
    }

    internal void Deserialize(List<object> data, double sentAt)
    {
        if (observed) CallSerialize(new PhotonStream(false, data), new PhotonMessageInfo(sentAt, this));
    }

    bool CallSerialize(PhotonStream stream, PhotonMessageInfo info)
    {
        MethodInfo m = observed.GetType().GetMethod("OnPhotonSerializeView", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (m == null) return false;
        try
        {
            m.Invoke(observed, new object[] { stream, info });
        }
        catch (TargetInvocationException e)
        {
            Debug.LogException(e.InnerException);
        }
        return true;
    }

    static MethodInfo FindRpc(System.Type type, string name, object[] args)
    {
        for (System.Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (m.Name == name && m.IsDefined(typeof(RPC), true) && Fits(m.GetParameters(), args)) return m;
        return null;
    }

    static bool Fits(ParameterInfo[] ps, object[] args)
    {
        if (ps.Length != args.Length) return false;
        for (int i = 0; i < ps.Length; i++)
        {
            if (args[i] == null ? ps[i].ParameterType.IsValueType : !ps[i].ParameterType.IsInstanceOfType(args[i])) return false;
        }
        return true;
    }
}
