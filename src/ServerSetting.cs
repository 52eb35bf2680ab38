/// <summary>
/// Holds one server entry: an id string, an IP string and a port.
/// </summary>
public class ServerSetting
{
    //index server
    public string serverId;

    public string serverIp;

    public int serverPort;
}
