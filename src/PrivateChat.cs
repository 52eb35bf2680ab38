/*
 * Holds one private chat message: isSelf flag, text and send time.
 */
using UnityEngine;

public class PrivateChat
{
    public bool isSelf;
    public string msgInfo;
    public uint sendTime;
}
