/// <summary>
/// One queued arena broadcast line: type 1 a won challenge, 2 a held defence; arenaId is 1-based.
/// </summary>
public class ArenaListMessage
{
	public string playerName;
	public byte arenaId;
	public byte type;
	public uint award;
	public uint defendCount;
}
