/// <summary>
/// One saved notice read back from the notices file: its type, send time and NTF_* record.
/// </summary>
public class AllMessage
{
    public ushort type;
    public uint sendTime;
    public object obj;
}
