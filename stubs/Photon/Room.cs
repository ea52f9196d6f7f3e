// Stand-in for PUN's room types: RoomInfo (a room as the lobby lists it: only the properties listed for the lobby),
// Room (the room a client is in; the loopback cloud keeps one instance per room, shared by the peers of this process),
// RoomOptions, TypedLobby, LobbyType and MatchmakingMode.
using System.Collections.Generic;
using ExitGames.Client.Photon;

public enum LobbyType
{
    Default,
    SqlLobby
}

public enum MatchmakingMode
{
    /// <summary>Joins the oldest room that matches, so rooms fill up one after the other.</summary>
    FillRoom
}

public class TypedLobby
{
    public string Name;
    public LobbyType Type;

    public TypedLobby() : this("", LobbyType.Default) { }

    public TypedLobby(string name, LobbyType type)
    {
        Name = name ?? "";
        Type = type;
    }

    internal bool SameAs(TypedLobby other)
    {
        other = other ?? new TypedLobby();
        return Name == other.Name && Type == other.Type;
    }
}

public class RoomOptions
{
    public bool isOpen = true;
    public bool isVisible = true;
    public int maxPlayers;
    public Hashtable customRoomProperties;
    public string[] customRoomPropertiesForLobby;
}

public class RoomInfo
{
    protected string roomName;
    protected bool isOpen = true;
    protected bool isVisible = true;
    protected int maxPlayerCount;
    protected int players;
    protected Hashtable properties = new Hashtable();

    public string name { get { return roomName; } }
    public bool open { get { return isOpen; } }
    public bool visible { get { return isVisible; } }
    public int maxPlayers { get { return maxPlayerCount; } }
    public virtual int playerCount { get { return players; } }
    public Hashtable customProperties { get { return properties; } }

    internal static RoomInfo Listing(Room room)
    {
        RoomInfo info = new RoomInfo();
        info.roomName = room.name;
        info.isOpen = room.open;
        info.isVisible = room.visible;
        info.maxPlayerCount = room.maxPlayers;
        info.players = room.playerCount;
        info.properties = room.LobbyProperties();
        return info;
    }
}

public class Room : RoomInfo
{
    internal readonly LoopbackCloud server;
    internal readonly string appVersion;
    internal readonly TypedLobby lobby;
    internal readonly List<PhotonPlayer> playerList = new List<PhotonPlayer>();
    internal readonly string[] lobbyKeys;
    internal int masterClientId;
    internal int nextActor = 1;

    internal Room(LoopbackCloud server, string appVersion, string name, RoomOptions options, TypedLobby lobby)
    {
        this.server = server;
        this.appVersion = appVersion;
        this.lobby = lobby ?? new TypedLobby();
        roomName = name;
        isOpen = options.isOpen;
        isVisible = options.isVisible;
        maxPlayerCount = options.maxPlayers;
        properties.Merge(options.customRoomProperties);
        lobbyKeys = options.customRoomPropertiesForLobby ?? new string[0];
    }

    public new bool open
    {
        get { return isOpen; }
        set { isOpen = value; server.RoomListChanged(this); }
    }

    public new bool visible
    {
        get { return isVisible; }
        set { isVisible = value; server.RoomListChanged(this); }
    }

    public override int playerCount { get { return playerList.Count; } }

    public void SetCustomProperties(Hashtable propertiesToSet)
    {
        // No OnPhotonCustomRoomPropertiesChanged callback follows here, unlike PUN, which sends it
        // to the room's clients once the new properties are set.
        properties.Merge(propertiesToSet);
        server.RoomListChanged(this);
    }

    internal Hashtable LobbyProperties()
    {
        Hashtable listed = new Hashtable();
        foreach (string key in lobbyKeys)
            if (properties.ContainsKey(key)) listed[key] = properties[key];
        return listed;
    }

    internal bool Full { get { return maxPlayerCount > 0 && playerList.Count >= maxPlayerCount; } }
}
