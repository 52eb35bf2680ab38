using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;

/// <summary>
/// Frame header: message id and total frame length (header included), both big-endian on the wire.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct SMsgHeader
{
    public ushort wMsgId;
    public ushort wDataLen;
}

/// <summary>
/// TCP client under CSocket. A background thread connects and cuts the stream into frames
/// [id u16][length u16][body]; Run(), called from the game loop, raises OnConnect, OnRecv (one
/// whole frame), OnError and OnClose on the caller's thread. A failed connect raises OnError only;
/// OnClose follows the loss of an open connection, not a call to Close().
/// </summary>
public abstract class ISocket
{
    private const int HEADER_LEN = 4;

    private enum EventType { Connect, Recv, Error, Close }

    private class NetEvent
    {
        public Socket socket;
        public EventType type;
        public byte[] frame;
        public int error;
    }

    private readonly Queue<NetEvent> m_Events = new Queue<NetEvent>();
    private Socket m_Socket;
    private bool m_bConnected;
    private string m_strIp;
    private int m_nPort;

    public virtual void OnConnect() { }
    public virtual void OnRecv(byte[] Data, int Length) { }
    public virtual void OnError(int ErrorCode) { }
    public virtual void OnClose() { }

    /// <summary>
    /// Starts connecting to ip:port (any open connection is closed first); Run() reports the outcome.
    /// </summary>
    public bool Connect(string ip, int port)
    {
        Close();
        m_strIp = ip;
        m_nPort = port;
        Socket socket = new Socket(SocketType.Stream, ProtocolType.Tcp);
        m_Socket = socket;
        Thread thread = new Thread(() => Work(socket, ip, port));
        thread.IsBackground = true;
        thread.Start();
        return true;
    }

    public bool Reconnect()
    {
        return m_strIp != null && Connect(m_strIp, m_nPort);
    }

    public bool IsConnect()
    {
        return m_bConnected;
    }

    public void Close()
    {
        m_bConnected = false;
        if (m_Socket != null)
        {
            m_Socket.Close();
            m_Socket = null;
        }
        lock (m_Events)
            m_Events.Clear();
    }

    /// <summary>
    /// Sends the frame header and the first length bytes of body as one frame.
    /// </summary>
    public bool Send(byte[] body, int length, ushort msgId)
    {
        int total = HEADER_LEN + length;
        if (!m_bConnected || length < 0 || total > ushort.MaxValue)
            return false;
        byte[] frame = new byte[total];
        frame[0] = (byte)(msgId >> 8);
        frame[1] = (byte)msgId;
        frame[2] = (byte)(total >> 8);
        frame[3] = (byte)total;
        Array.Copy(body, 0, frame, HEADER_LEN, length);
        try
        {
            m_Socket.Send(frame);
            return true;
        }
        catch (SocketException e)
        {
            Post(m_Socket, EventType.Error, null, (int)e.SocketErrorCode);
            return false;
        }
    }

    /// <summary>
    /// Raises the events that arrived since the last call; those of a socket closed since are dropped.
    /// </summary>
    public void Run()
    {
        while (true)
        {
            NetEvent ev;
            lock (m_Events)
            {
                if (m_Events.Count == 0)
                    return;
                ev = m_Events.Dequeue();
            }
            if (ev.socket != m_Socket)
                continue;
            switch (ev.type)
            {
                case EventType.Connect:
                    m_bConnected = true;
                    OnConnect();
                    break;
                case EventType.Recv:
                    OnRecv(ev.frame, ev.frame.Length);
                    break;
                case EventType.Error:
                    OnError(ev.error);
                    break;
                case EventType.Close:
                    bool wasConnected = m_bConnected;
                    Close();
                    if (wasConnected)
                        OnClose();
                    break;
            }
        }
    }

    private void Post(Socket socket, EventType type, byte[] frame, int error)
    {
        NetEvent ev = new NetEvent();
        ev.socket = socket;
        ev.type = type;
        ev.frame = frame;
        ev.error = error;
        lock (m_Events)
            m_Events.Enqueue(ev);
    }

    // Background thread of one connection.
    private void Work(Socket socket, string ip, int port)
    {
        try
        {
            socket.Connect(ip, port);
            Post(socket, EventType.Connect, null, 0);
            byte[] header = new byte[HEADER_LEN];
            while (ReadFull(socket, header, 0, HEADER_LEN))
            {
                int total = (header[2] << 8) | header[3];
                if (total < HEADER_LEN)
                {
                    Post(socket, EventType.Error, null, (int)SocketError.ProtocolNotSupported);
                    break;
                }
                byte[] frame = new byte[total];
                Array.Copy(header, frame, HEADER_LEN);
                if (!ReadFull(socket, frame, HEADER_LEN, total - HEADER_LEN))
                    break;
                Post(socket, EventType.Recv, frame, 0);
            }
        }
        catch (SocketException e)
        {
            Post(socket, EventType.Error, null, (int)e.SocketErrorCode);
        }
        catch (ObjectDisposedException)
        {
        }
        Post(socket, EventType.Close, null, 0);
    }

    private static bool ReadFull(Socket socket, byte[] buf, int offset, int count)
    {
        while (count > 0)
        {
            int n = socket.Receive(buf, offset, count, SocketFlags.None);
            if (n <= 0)
                return false;
            offset += n;
            count -= n;
        }
        return true;
    }
}
