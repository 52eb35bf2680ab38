/*
 * Holds one guild chat message: role id, text, send time, sequence number.
 */
using UnityEngine;

public class GuildChat
{
    public uint roleId;
    public string msgInfo;
    public uint sendTime;
    public uint seqNum;
}
