/// <summary>
/// Socket command codes of the connection itself; the payload cmds (101 chat, 0x67/0x69 guild PvP)
/// are sent as plain numbers.
/// </summary>
public enum SocketProtocol
{
	BindSocket = 1,
	HeartBeat = 2,
	LoadSocket = 3,
}
