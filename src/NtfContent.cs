/// <summary>
/// Holds one notification: its ntfType, sendTime and an untyped obj payload.
/// </summary>
public class NtfContent
{
    public ushort ntfType;
    public uint sendTime;
    public object obj = new object();

    public NtfContent()
    {
    }
}
