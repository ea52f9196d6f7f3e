/// <summary>
/// Which server a connection targets: master, game or name server.
/// </summary>
public enum ServerConnection
{
	MasterServer,
	GameServer,
	NameServer
}
