/// <summary>
/// Holds one server entry's index, name, type, recommended flag and service URLs as public fields,
/// with no behavior of its own.
/// </summary>
public class DistrictSetting {
    public int index;
    public string serverName;
    public string clientConfigUrl;
    public string webAuthenUrl;
    public string uploadImageUrl;
    public string createOrderUrl;
    public string payOrderUrl;
    public string feedbackUrl;
    public ServerType serverType;
    public bool recommended;
    /// <summary>
    /// Starts as an empty, untyped list, so it is non-null after construction and each element must
    /// be cast when read.
    /// </summary>
    public System.Collections.ArrayList allServers = new System.Collections.ArrayList();
}
