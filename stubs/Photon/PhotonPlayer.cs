// Stand-in for PUN's PhotonPlayer: a player of the loopback cloud (stubs/Photon/LoopbackCloud.cs), with its actor
// number in the room and its custom properties. Every peer of this process sees the same instance of a player.
using ExitGames.Client.Photon;

public class PhotonPlayer
{
    public readonly bool isLocal;
    readonly Hashtable properties = new Hashtable();

    public PhotonPlayer(bool isLocal, int actorID, string name)
    {
        this.isLocal = isLocal;
        ID = actorID;
        this.name = name ?? "";
    }

    /// <summary>The actor number in the current room; -1 outside a room.</summary>
    public int ID { get; internal set; }

    public string name { get; set; }

    public Hashtable customProperties { get { return properties; } }

    public void SetCustomProperties(Hashtable propertiesToSet)
    {
        properties.Merge(propertiesToSet);
    }

    public override string ToString()
    {
        return "#" + ID + " '" + name + "'";
    }
}
