/*
 * Holds the plain data types for chat notifications and the comparers that order them by time.
 * World and guild notifications pair a ChatMsg with an isSelf flag, a private chat keeps a role
 * id, last chat time and an ArrayList of entries, and LastWordsOfPrivateChat keeps one summary
 * line. Each comparer implements the non-generic IComparer and casts its arguments with as.
 */
using System.Runtime;
using System.Collections;
using System.Collections.Generic;
using QuadeNo;
using UnityEngine;

public class WorldChatNtf
{
    public ChatMsg msg;
    public bool isSelf;
}

public class GuildChatNtf
{
    public ChatMsg msg;
    public bool isSelf;
}

public class PrivateChatNtf
{
    public int lastChatTime;
    public uint roleId;
    public ArrayList arr = new ArrayList();
}

public class SinglePrivateChat
{
    public NTF_Chat msg;
    public bool isSelf;
}

public class LastWordsOfPrivateChat
{
    public uint roleId;
    public string message;
    public int lastChatTime;
    public bool isSelf;
}

/// <summary>
/// Orders NtfContent by sendTime: the difference is cast to int, so an earlier x gives a negative
/// result and sorts first.
/// </summary>
public class NtfTimeComparer : IComparer
{
	int IComparer.Compare(object x, object y) 
    {        
        NtfContent ctx1 = x as NtfContent;
        NtfContent ctx2 = y as NtfContent;
		return (int)(ctx1.sendTime - ctx2.sendTime);		
	}
}

public class PrivateMsgTimeComparer : IComparer
{
	int IComparer.Compare(object x, object y) 
    {
        LastWordsOfPrivateChat ctx1 = x as LastWordsOfPrivateChat;
        LastWordsOfPrivateChat ctx2 = y as LastWordsOfPrivateChat;
		// lastChatTime is already an int, so the difference is returned directly; the smaller time
		// sorts first.
		return (ctx1.lastChatTime - ctx2.lastChatTime);		
	}
}

public class PrivateChatTime : IComparer
{
	int IComparer.Compare(object x, object y) 
	{
		PrivateChat ctx1 = x as PrivateChat;
		PrivateChat ctx2 = y as PrivateChat;
		return (int)(ctx1.sendTime - ctx2.sendTime);
	}
}
public class WorldChatTimeComparer : IComparer
{
	int IComparer.Compare(object x, object y) 
    {        
        WorldChat ctx1 = x as WorldChat;
        WorldChat ctx2 = y as WorldChat;
        // Messages sharing a send time fall back to seqNum, keeping their sequence order.
        if (ctx1.sendTime == ctx2.sendTime)
        {
            return (int)(ctx1.seqNum - ctx2.seqNum);
        }
        return (int)(ctx1.sendTime - ctx2.sendTime);		
	}
}
