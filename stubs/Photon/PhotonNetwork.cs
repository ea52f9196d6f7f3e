// Stand-in for PUN's PhotonNetwork: the client of Photon's cloud, here a LoopbackCloud server of this process
// (stubs/Photon/LoopbackCloud.cs). Operations go to the server and their answers come back after its latency, handled
// each frame while isMessageQueueRunning; callbacks reach the scripts by SendMessage to SendMonoMessageTargets (all
// objects when it is null), as PUN sends them. Offline mode works as PUN's: connected, master client, Time.time as the
// clock, the local player in playerList, RPCs run locally.
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;

public enum ConnectionState
{
    Disconnected,
    Connecting,
    Connected,
    Disconnecting,
    InitializingApplication
}

public enum DisconnectCause
{
    /// <summary>No server answers at the address.</summary>
    ExceptionOnConnect,
    /// <summary>The server went away while connected.</summary>
    DisconnectByServer
}

public enum PhotonTargets
{
    All,
    Others,
    MasterClient
}

public static class PhotonNetwork
{
    public delegate void EventCallback(byte eventCode, object content, int senderId);

    public const int MAX_VIEW_IDS = 1000;

    public static EventCallback OnEventCall;
    public static HashSet<GameObject> SendMonoMessageTargets;
    public static int sendRate = 20;
    public static int sendRateOnSerialize = 10;
    public static bool autoCleanUpPlayerObjects = true;
    public static bool autoJoinLobby = true;
    public static bool isMessageQueueRunning = true;

    static LoopbackPeer peer;
    static ConnectionState state;
    static bool offline;
    static PhotonPlayer localPlayer = new PhotonPlayer(true, -1, "");
    static readonly HashSet<int> allocatedViewIds = new HashSet<int>();
    static readonly List<Incoming> incoming = new List<Incoming>();
    static PhotonHandler handler;

    class Incoming
    {
        public float at;
        public LoopbackPeer from;
        public Action action;
    }

    // ---------------- state ----------------
    public static bool connected { get { return offline || (peer != null && state == ConnectionState.Connected); } }
    public static ConnectionState connectionState { get { return offline ? ConnectionState.Connected : state; } }
    public static bool inRoom { get { return room != null; } }
    public static Room room { get { return peer != null ? peer.room : null; } }
    public static PhotonPlayer player { get { return localPlayer; } }
    public static bool isMasterClient { get { return offline || (room != null && room.masterClientId == localPlayer.ID); } }
    public static string ServerAddress { get { return peer != null ? peer.server.address : "<not connected>"; } }

    public static PhotonPlayer[] playerList
    {
        get { return room != null ? room.playerList.ToArray() : new[] { localPlayer }; }
    }

    /// <summary>The server's clock in seconds; Time.time offline; 0 when not connected.</summary>
    public static double time
    {
        get
        {
            if (offline) return Time.time;
            return peer != null ? peer.server.Clock : 0.0;
        }
    }

    public static bool offlineMode
    {
        get { return offline; }
        set
        {
            if (value == offline) return;
            if (value && peer != null)
            {
                Debug.LogError("Can't start OFFLINE mode while connected!");
                return;
            }
            offline = value;
            allocatedViewIds.Clear();
            localPlayer.ID = offline ? 1 : -1;
            state = ConnectionState.Disconnected;
            if (offline) Callback("OnConnectedToMaster", null);
        }
    }

    // ---------------- connection ----------------
    public static bool ConnectToMaster(string masterServerAddress, int port, string appID, string gameVersion)
    {
        if (offline)
        {
            Debug.LogWarning("ConnectToMaster() disabled in offline mode");
            return false;
        }
        if (state != ConnectionState.Disconnected)
        {
            Debug.LogWarning("ConnectToMaster() was called while not disconnected: " + state);
            return false;
        }
        state = ConnectionState.Connecting;
        Receive(null, () =>
        {
            if (state != ConnectionState.Connecting) return;
            LoopbackCloud server = LoopbackCloud.Find(masterServerAddress, port);
            if (server == null)
            {
                state = ConnectionState.Disconnected;
                Callback("OnFailedToConnectToPhoton", DisconnectCause.ExceptionOnConnect);
                return;
            }
            peer = new LoopbackPeer(server, LoopbackPeer.AppVersion(appID, gameVersion), localPlayer, true);
            Receive(peer, () =>
            {
                state = ConnectionState.Connected;
                if (autoJoinLobby) JoinLobby(new TypedLobby());
                else Callback("OnConnectedToMaster", null);
            });
        });
        return true;
    }

    public static void Disconnect()
    {
        if (offline)
        {
            offlineMode = false;
            Receive(null, () => Callback("OnDisconnectedFromPhoton", null));
            return;
        }
        if (state == ConnectionState.Disconnected) return;
        LoopbackPeer was = peer;
        peer = null;
        state = ConnectionState.Disconnecting;
        if (was != null) was.Disconnect();
        Left();
        Receive(null, () =>
        {
            if (state != ConnectionState.Disconnecting) return;
            state = ConnectionState.Disconnected;
            Callback("OnDisconnectedFromPhoton", null);
        });
    }

    internal static void ConnectionLost(LoopbackPeer lost)
    {
        if (lost != peer) return;
        peer = null;
        state = ConnectionState.Disconnected;
        Left();
        Receive(null, () =>
        {
            Callback("OnConnectionFail", DisconnectCause.DisconnectByServer);
            Callback("OnDisconnectedFromPhoton", null);
        });
    }

    static void Left()
    {
        localPlayer.ID = -1;
        allocatedViewIds.Clear();
    }

    // ---------------- lobby and rooms ----------------
    public static bool JoinLobby(TypedLobby typedLobby)
    {
        LoopbackPeer p = ReadyPeer("JoinLobby");
        if (p == null) return false;
        Receive(p, () =>
        {
            p.JoinLobby(typedLobby);
            Callback("OnJoinedLobby", null);
            Callback("OnReceivedRoomListUpdate", null);
        });
        return true;
    }

    public static RoomInfo[] GetRoomList()
    {
        return peer != null ? peer.RoomList() : new RoomInfo[0];
    }

    public static bool JoinRandomRoom(Hashtable expectedCustomRoomProperties, byte expectedMaxPlayers, MatchmakingMode matchingType, TypedLobby typedLobby, string sqlLobbyFilter)
    {
        LoopbackPeer p = ReadyPeer("JoinRandomRoom");
        if (p == null) return false;
        Receive(p, () =>
        {
            Room joined;
            try
            {
                joined = p.JoinRandomRoom(expectedCustomRoomProperties, expectedMaxPlayers, typedLobby, sqlLobbyFilter);
            }
            catch (FormatException e)
            {
                Debug.LogError(e.Message);
                joined = null;
            }
            if (joined == null) Callback("OnPhotonRandomJoinFailed", new object[] { "No match found" });
            else Callback("OnJoinedRoom", null);
        });
        return true;
    }

    public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        LoopbackPeer p = ReadyPeer("CreateRoom");
        if (p == null) return false;
        Receive(p, () =>
        {
            if (p.CreateRoom(roomName, roomOptions, typedLobby) == null)
            {
                Callback("OnPhotonCreateRoomFailed", new object[] { "A game with the name " + roomName + " already exists" });
                return;
            }
            Callback("OnCreatedRoom", null);
            Callback("OnJoinedRoom", null);
        });
        return true;
    }

    public static bool JoinRoom(string roomName)
    {
        LoopbackPeer p = ReadyPeer("JoinRoom");
        if (p == null) return false;
        Receive(p, () =>
        {
            if (p.JoinRoom(roomName) == null) Callback("OnPhotonJoinRoomFailed", new object[] { "Game " + roomName + " can't be joined" });
            else Callback("OnJoinedRoom", null);
        });
        return true;
    }

    /// <summary>Leaves the room; the client goes back to the master server (OnLeftRoom, then OnConnectedToMaster).</summary>
    public static bool LeaveRoom()
    {
        if (room == null)
        {
            Debug.LogWarning("PhotonNetwork.room is null. You don't have to call LeaveRoom() when you're not in one.");
            return false;
        }
        LoopbackPeer p = peer;
        p.LeaveRoom();
        Left();
        Receive(p, () =>
        {
            Callback("OnLeftRoom", null);
            if (autoJoinLobby) JoinLobby(new TypedLobby());
            else Callback("OnConnectedToMaster", null);
        });
        return true;
    }

    static LoopbackPeer ReadyPeer(string operation)
    {
        // In offline mode there is never a peer, so CreateRoom, JoinRoom and JoinRandomRoom stop
        // here with an error; PUN in offline mode instead makes a local room at once and sends
        // OnJoinedRoom.
        if (peer == null || state != ConnectionState.Connected || peer.room != null)
        {
            Debug.LogError(operation + " failed: the client is not connected to the master server" + (offline ? " (offline mode)" : "") + ".");
            return null;
        }
        return peer;
    }

    public static bool SendOutgoingCommands()
    {
        // This stub sends nothing here and only reports whether a peer exists, unlike PUN, which
        // sends the client's pending outgoing commands.
        return peer != null;
    }

    // ---------------- view ids ----------------
    public static int AllocateViewID()
    {
        return AllocateViewID(Math.Max(0, localPlayer.ID));
    }

    /// <summary>A free view id of this owner (0: the scene, allocated by the master client): owner * 1000 + 1..999, not
    /// given before nor held by a view.</summary>
    public static int AllocateViewID(int ownerId)
    {
        HashSet<int> held = new HashSet<int>();
        foreach (PhotonView view in UnityEngine.Object.FindObjectsOfType<PhotonView>()) held.Add(view.viewID);
        for (int n = 1; n < MAX_VIEW_IDS; n++)
        {
            int id = ownerId * MAX_VIEW_IDS + n;
            if (!held.Contains(id) && allocatedViewIds.Add(id)) return id;
        }
        throw new Exception("AllocateViewID() failed: owner " + ownerId + " is out of view ids");
    }

    // ---------------- messages ----------------
    /// <summary>Queues a message from the server; it is handled after the server's latency, while the queue runs.</summary>
    internal static void Receive(LoopbackPeer from, Action action)
    {
        float delay = from != null ? from.server.latencyMs / 1000f : 0f;
        incoming.Add(new Incoming { at = Time.realtimeSinceStartup + delay, from = from, action = action });
        if (!handler)
        {
            GameObject go = new GameObject("PhotonMono");
            UnityEngine.Object.DontDestroyOnLoad(go);
            handler = go.AddComponent<PhotonHandler>();
        }
    }

    /// <summary>Handles the messages that have arrived (run each frame by the PhotonMono object).</summary>
    internal static void Dispatch()
    {
        if (!isMessageQueueRunning) return;
        foreach (Incoming m in incoming.ToArray())
        {
            if (!isMessageQueueRunning) return;
            if (m.at > Time.realtimeSinceStartup) continue;
            incoming.Remove(m);
            if (m.from == null || (m.from.server.IsRunning && (m.from == peer || (!m.from.local && m.from.server.peers.Contains(m.from))))) m.action();
        }
    }

    /// <summary>Sends a Photon callback by SendMessage to SendMonoMessageTargets, or to every object when that is null.</summary>
    internal static void Callback(string methodName, object argument)
    {
        IEnumerable<GameObject> targets = SendMonoMessageTargets;
        if (targets == null)
        {
            HashSet<GameObject> all = new HashSet<GameObject>();
            foreach (MonoBehaviour b in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>()) all.Add(b.gameObject);
            targets = all;
        }
        foreach (GameObject go in new List<GameObject>(targets))
            if (go) go.SendMessage(methodName, argument, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>Whether an RPC can go out; offline only the local part of it runs.</summary>
    internal static bool CanSendRpc(string methodName)
    {
        if (!connected)
        {
            Debug.LogError("RPC " + methodName + " not sent: not connected. Either connect to Photon OR use offline mode!");
            return false;
        }
        if (!offline && room == null)
        {
            Debug.LogWarning("RPC " + methodName + " not sent: not in a room.");
            return false;
        }
        return true;
    }

    internal static LoopbackPeer Peer { get { return peer; } }

    /// <summary>Sends the owner's side of every synchronized view to the other peers' views of its id.</summary>
    internal static void SerializeViews()
    {
        foreach (PhotonView view in UnityEngine.Object.FindObjectsOfType<PhotonView>()) view.SerializeToCopies();
    }

    /// <summary>Drops the connection, the queue and the settings: a fresh client (LoopbackCloud.Reset calls it).</summary>
    internal static void ResetClient()
    {
        peer = null;
        state = ConnectionState.Disconnected;
        offline = false;
        localPlayer = new PhotonPlayer(true, -1, "");
        allocatedViewIds.Clear();
        incoming.Clear();
        OnEventCall = null;
        SendMonoMessageTargets = null;
        isMessageQueueRunning = true;
        sendRate = 20;
        sendRateOnSerialize = 10;
        autoCleanUpPlayerObjects = true;
        autoJoinLobby = true;
    }
}

/// <summary>Handles the client's incoming messages each frame (PUN's PhotonMono object).</summary>
internal class PhotonHandler : MonoBehaviour
{
    float nextSerialize;

    void Update()
    {
        PhotonNetwork.Dispatch();
        // Only sendRateOnSerialize paces this loop and sendRate is never read, unlike PUN's
        // handler, which uses sendRate to pace how often outgoing commands are sent.
        if (Time.realtimeSinceStartup >= nextSerialize && PhotonNetwork.sendRateOnSerialize > 0)
        {
            nextSerialize = Time.realtimeSinceStartup + 1f / PhotonNetwork.sendRateOnSerialize;
            PhotonNetwork.SerializeViews();
        }
    }
}
