// Stand-in for Photon's cloud (the game's online server): region servers that run inside this process, each on an
// address of this machine and a port, holding the rooms of their clients. The clients are the peers of this process:
// PhotonNetwork's own connection, and the other players a host or a test connects as LoopbackPeers. Rooms are
// matched by app version, lobby, open/visible/free places and the SQL lobby filter ("C0 = 5 AND C1 <= 3 ..."); each
// room keeps a master client and hands the role on when it leaves; a server can raise an event to its clients.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using ExitGames.Client.Photon;

public class LoopbackCloud
{
    static readonly List<LoopbackCloud> running = new List<LoopbackCloud>();

    public readonly string address;
    public readonly int port;
    /// <summary>Round trip of a message to this server in milliseconds: how far away its region is.</summary>
    public readonly int latencyMs;
    readonly float startedAt;
    internal readonly List<Room> rooms = new List<Room>();
    internal readonly List<LoopbackPeer> peers = new List<LoopbackPeer>();

    LoopbackCloud(string address, int port, int latencyMs)
    {
        this.address = address;
        this.port = port;
        this.latencyMs = latencyMs;
        startedAt = UnityEngine.Time.realtimeSinceStartup;
    }

    /// <summary>Starts a server on an address of this machine (127.x.x.x or localhost); other addresses are refused.</summary>
    public static LoopbackCloud Start(string address, int port, int latencyMs)
    {
        if (!IsThisMachine(address)) throw new ArgumentException(address + " is not an address of this machine");
        LoopbackCloud old = Find(address, port);
        if (old != null) old.Stop();
        LoopbackCloud server = new LoopbackCloud(address, port, latencyMs);
        running.Add(server);
        return server;
    }

    /// <summary>Stops the server: its rooms are gone and its clients lose the connection.</summary>
    public void Stop()
    {
        running.Remove(this);
        rooms.Clear();
        foreach (LoopbackPeer peer in peers.ToArray()) peer.Dropped();
        peers.Clear();
    }

    /// <summary>Stops every server and drops the client's state, as a fresh process has it.</summary>
    public static void Reset()
    {
        foreach (LoopbackCloud server in running.ToArray()) server.Stop();
        PhotonNetwork.ResetClient();
    }

    public bool IsRunning { get { return running.Contains(this); } }

    /// <summary>The running server at this address and port, or null.</summary>
    public static LoopbackCloud Find(string address, int port)
    {
        return running.Find(s => s.address == address && s.port == port);
    }

    /// <summary>The running server at this address on any port, or null.</summary>
    public static LoopbackCloud Find(string address)
    {
        return running.Find(s => s.address == address);
    }

    static bool IsThisMachine(string address)
    {
        IPAddress ip;
        return address == "localhost" || (IPAddress.TryParse(address, out ip) && IPAddress.IsLoopback(ip));
    }

    /// <summary>The server's clock in seconds, running since it started.</summary>
    internal double Clock { get { return UnityEngine.Time.realtimeSinceStartup - startedAt + 1.0; } }

    /// <summary>Sends an event of the server (e.g. a cheat report) to every client.</summary>
    public void RaiseEvent(byte eventCode, object content)
    {
        foreach (LoopbackPeer peer in peers.ToArray()) peer.Event(eventCode, content, 0);
    }

    /// <summary>The rooms of this server as a lobby of this app id and game version lists them.</summary>
    public RoomInfo[] Rooms(string appID, string gameVersion, TypedLobby lobby)
    {
        return Rooms(LoopbackPeer.AppVersion(appID, gameVersion), lobby);
    }

    internal RoomInfo[] Rooms(string appVersion, TypedLobby lobby)
    {
        return rooms.FindAll(r => r.appVersion == appVersion && r.lobby.SameAs(lobby) && r.visible).ConvertAll(RoomInfo.Listing).ToArray();
    }

    internal void RoomListChanged(Room room)
    {
        foreach (LoopbackPeer peer in peers.ToArray())
            if (peer.room == null && peer.lobby != null && peer.lobby.SameAs(room.lobby) && peer.appVersion == room.appVersion)
                peer.Notify("OnReceivedRoomListUpdate", null);
    }

    internal Room FindRandomRoom(string appVersion, Hashtable expected, int expectedMaxPlayers, TypedLobby lobby, string sqlFilter)
    {
        foreach (Room room in rooms)
        {
            if (room.appVersion != appVersion || !room.lobby.SameAs(lobby) || !room.open || !room.visible || room.Full) continue;
            if (expectedMaxPlayers > 0 && room.maxPlayers != expectedMaxPlayers) continue;
            bool match = true;
            if (expected != null)
                foreach (KeyValuePair<object, object> e in expected)
                    match &= Equals(room.customProperties[e.Key], e.Value);
            if (match && (lobby == null || lobby.Type != LobbyType.SqlLobby || MatchesSql(sqlFilter, room.LobbyProperties())))
                return room;
        }
        return null;
    }

    static readonly Regex SqlTerm = new Regex(@"^\s*(C\d)\s*(<=|>=|=)\s*(-?\d+)\s*$", RegexOptions.IgnoreCase);

    /// <summary>
    /// The SQL lobby filter: terms "Cn op number" joined by AND, op one of =, &lt;=, &gt;=, over the room's lobby
    /// properties C0..C9. A room without the property does not match; a filter of another form is an error.
    /// </summary>
    public static bool MatchesSql(string filter, Hashtable lobbyProperties)
    {
        if (string.IsNullOrEmpty(filter)) return true;
        foreach (string term in Regex.Split(filter, @"\s+AND\s+", RegexOptions.IgnoreCase))
        {
            Match m = SqlTerm.Match(term);
            if (!m.Success) throw new FormatException("SQL lobby filter not understood: " + term);
            object value = lobbyProperties[m.Groups[1].Value.ToUpperInvariant()];
            long have;
            if (value == null || !long.TryParse(value.ToString(), out have)) return false;
            long want = long.Parse(m.Groups[3].Value);
            string op = m.Groups[2].Value;
            if (op == "=" ? have != want : op == "<=" ? have > want : have < want) return false;
        }
        return true;
    }
}

/// <summary>A client's connection to a LoopbackCloud server; a test or the host makes one for each other player.</summary>
public class LoopbackPeer
{
    public readonly PhotonPlayer player;
    public readonly LoopbackCloud server;
    internal readonly string appVersion;
    internal readonly bool local;
    internal Room room;
    internal TypedLobby lobby;

    /// <summary>Connects another player to the server, with the app id and game version its game sends.</summary>
    public LoopbackPeer(LoopbackCloud server, string appID, string gameVersion, string playerName)
        : this(server, AppVersion(appID, gameVersion), new PhotonPlayer(false, -1, playerName), false)
    {
    }

    /// <summary>Players meet only within one app id and game version.</summary>
    internal static string AppVersion(string appID, string gameVersion)
    {
        return appID + "/" + gameVersion;
    }

    internal LoopbackPeer(LoopbackCloud server, string appVersion, PhotonPlayer player, bool local)
    {
        this.server = server;
        this.appVersion = appVersion;
        this.player = player;
        this.local = local;
        server.peers.Add(this);
    }

    public Room Room { get { return room; } }

    /// <summary>Makes the PhotonViews of this object this player's: the object is on this player's peer.</summary>
    public void Hold(UnityEngine.GameObject go)
    {
        foreach (PhotonView view in go.GetComponentsInChildren<PhotonView>(true)) view.holder = this;
    }

    /// <summary>Creates a room and joins it as its master client; null if the name is taken.</summary>
    public Room CreateRoom(string name, RoomOptions options, TypedLobby typedLobby)
    {
        if (room != null || server.rooms.Exists(r => r.name == name)) return null;
        Room created = new Room(server, appVersion, name, options ?? new RoomOptions(), typedLobby);
        server.rooms.Add(created);
        Enter(created);
        return created;
    }

    /// <summary>Joins the first room that matches (FillRoom); null if none does.</summary>
    public Room JoinRandomRoom(Hashtable expected, int expectedMaxPlayers, TypedLobby typedLobby, string sqlFilter)
    {
        Room found = room == null ? server.FindRandomRoom(appVersion, expected, expectedMaxPlayers, typedLobby, sqlFilter) : null;
        if (found != null) Enter(found);
        return found;
    }

    /// <summary>Joins the room of this name if it is open and has a free place; null otherwise.</summary>
    public Room JoinRoom(string name)
    {
        Room found = server.rooms.Find(r => r.name == name && r.appVersion == appVersion);
        if (room != null || found == null || !found.open || found.Full) return null;
        Enter(found);
        return found;
    }

    void Enter(Room target)
    {
        lobby = null;
        room = target;
        player.ID = target.nextActor++;
        target.playerList.Add(player);
        if (target.playerList.Count == 1) target.masterClientId = player.ID;
        foreach (LoopbackPeer other in InRoom(target)) other.Notify("OnPhotonPlayerConnected", player);
        server.RoomListChanged(target);
    }

    public void LeaveRoom()
    {
        Room left = room;
        if (left == null) return;
        room = null;
        left.playerList.Remove(player);
        if (left.playerList.Count == 0)
        {
            server.rooms.Remove(left);
        }
        else
        {
            PhotonPlayer newMaster = null;
            if (left.masterClientId == player.ID)
            {
                newMaster = left.playerList[0];
                foreach (PhotonPlayer p in left.playerList) if (p.ID < newMaster.ID) newMaster = p;
                left.masterClientId = newMaster.ID;
            }
            foreach (LoopbackPeer other in InRoom(left))
            {
                other.Notify("OnPhotonPlayerDisconnected", player);
                if (newMaster != null) other.Notify("OnMasterClientSwitched", newMaster);
            }
        }
        server.RoomListChanged(left);
    }

    public void JoinLobby(TypedLobby typedLobby)
    {
        if (room == null) lobby = typedLobby ?? new TypedLobby();
    }

    public RoomInfo[] RoomList()
    {
        return lobby == null ? new RoomInfo[0] : server.Rooms(appVersion, lobby);
    }

    public void Disconnect()
    {
        LeaveRoom();
        server.peers.Remove(this);
    }

    List<LoopbackPeer> InRoom(Room r)
    {
        return server.peers.FindAll(p => p != this && p.room == r);
    }

    internal void Notify(string message, object arg)
    {
        if (local) PhotonNetwork.Receive(this, () => PhotonNetwork.Callback(message, arg));
    }

    internal void Event(byte eventCode, object content, int senderId)
    {
        if (local) PhotonNetwork.Receive(this, () => { if (PhotonNetwork.OnEventCall != null) PhotonNetwork.OnEventCall(eventCode, content, senderId); });
    }

    internal void Dropped()
    {
        room = null;
        if (local) PhotonNetwork.ConnectionLost(this);
    }
}
