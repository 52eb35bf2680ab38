/*
 * Connects the ISocket base to the game protocol. SendData encodes an outgoing message into one
 * shared static buffer and passes it to Send. OnRecv splits an incoming frame into a header and a
 * body, decodes the body and hands it, with its message id, to the registered INetManager. Connect
 * and close events are forwarded to that handler, so SetNetHandler must be called before any of
 * them arrive.
 */
using System;
using System.Runtime.InteropServices;
using System.Net;
using UnityEngine;

public class CSocket:ISocket
{
    private static CSocket m_sInstance;

    /// <summary>
    /// Scratch buffer used by both SendData and OnRecv. Each call overwrites it, and its size caps
    /// an encoded message and an incoming body alike.
    /// </summary>
    private static Byte[] m_sArrData = new Byte[ 81920 ];

    private INetManager m_NetHandler;

    public static CSocket Instance()
	{
  		if ( m_sInstance == null )
    		m_sInstance = new CSocket();
  		return m_sInstance;
    }

    public void SetNetHandler ( INetManager Handler )
    {
        m_NetHandler = Handler;
    }

    public bool SendData(Int32 MsgId,object Data)
    {
        Int32 Length;
        Length = PacketBuilder.GetCliProto().Encode(MsgId, Data, m_sArrData);
        if (Length == -1)
        {
            Debug.Log("Send data fail, MessageId: " + MsgId);
            return false;
        }
        return Send ( m_sArrData, Length, (UInt16)MsgId );
    }
    
    override public void OnConnect()
    {
      	Debug.Log("OnConnect");
        m_NetHandler.OnConnect();
    }
    
    override public void OnRecv(Byte[] Data,int Length)
    {
        object MsgBody = new object();
        int MsgBodyLength;
        SMsgHeader AMsg = new SMsgHeader();
        int MsgHeaderLength = Marshal.SizeOf ( AMsg );

        AMsg = (SMsgHeader)Utility.BytesToStruct(Data, AMsg.GetType());

        MsgBodyLength = Length - MsgHeaderLength;
        // Drops frames shorter than the header, lengths beyond the received array and bodies
        // larger than the scratch buffer; e.g. a Length one byte short of the header gives a body
        // length of -1.
        if ( MsgBodyLength < 0 || Length > Data.Length || MsgBodyLength > m_sArrData.Length )
        {
            Utility.WarnStr("Recv some terrible data. Length: " + Length + ". BodyLen: " + (UInt32)MsgBodyLength);
            return;
        }
        // The id arrives in network (big-endian) order and is swapped through a signed 16-bit
        // cast, then back to unsigned.
        UInt16 MsgId = (UInt16)IPAddress.NetworkToHostOrder ( (Int16)AMsg.wMsgId );
        Array.Copy ( Data, MsgHeaderLength, m_sArrData, 0, MsgBodyLength );

        int Result = PacketBuilder.GetCliProto().Decode(MsgId, ref MsgBody, m_sArrData);
        if (Result == -1)
        {
            Debug.Log("Recv Error user packet.");
            return;
        }
        m_NetHandler.DealPacket((UInt16)MsgId, MsgBody);
    }
    
    override public void OnError(int ErrorCode)
    {
      	Debug.Log("OnError: " + ErrorCode);
    }
    
    override public void OnClose()
    {
        Debug.Log("OnClose");
        m_NetHandler.OnDisconnect();
    }
}
