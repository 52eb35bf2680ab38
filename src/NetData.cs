using System;
using System.Buffers.Binary;

/// <summary>
/// Byte cursor over a caller-owned buffer, used by every codec in CliProto*.cs / HeadProto.cs.
/// Prepare binds the buffer and rewinds; Add* write at the cursor, Del* read from it. Each call
/// returns the new position, or RET_ERROR (-1) when it would run past the buffer. Integers are
/// little-endian both ways; a string goes as a u16 length and that many bytes (at most max-1).
/// </summary>
public class NetData
{
    public enum ERROR { RET_ERROR = -1, RET_OK }

    private byte[] m_Buf;
    private int m_iSize;
    private int m_iPos;

    public void Prepare(byte[] buffer)
    {
        m_Buf = buffer;
        m_iSize = buffer.Length;
        m_iPos = 0;
    }

    public int GetDataLen()
    {
        return m_iPos;
    }

    // Moves the cursor over n bytes and gives their start, or -1 when they don't fit.
    private int Take(int n)
    {
        if (m_Buf == null || n < 0 || m_iPos + n > m_iSize)
            return -1;
        m_iPos += n;
        return m_iPos - n;
    }

    public int AddByte(byte v)
    {
        int p = Take(1);
        if (p == -1) return -1;
        m_Buf[p] = v;
        return m_iPos;
    }

    public int DelByte(ref byte v)
    {
        int p = Take(1);
        if (p == -1) return -1;
        v = m_Buf[p];
        return m_iPos;
    }

    public int AddWord(ushort v)
    {
        int p = Take(2);
        if (p == -1) return -1;
        BinaryPrimitives.WriteUInt16LittleEndian(m_Buf.AsSpan(p), v);
        return m_iPos;
    }

    public int DelWord(ref ushort v)
    {
        int p = Take(2);
        if (p == -1) return -1;
        v = BinaryPrimitives.ReadUInt16LittleEndian(m_Buf.AsSpan(p));
        return m_iPos;
    }

    public int AddDword(uint v)
    {
        int p = Take(4);
        if (p == -1) return -1;
        BinaryPrimitives.WriteUInt32LittleEndian(m_Buf.AsSpan(p), v);
        return m_iPos;
    }

    public int DelDword(ref uint v)
    {
        int p = Take(4);
        if (p == -1) return -1;
        v = BinaryPrimitives.ReadUInt32LittleEndian(m_Buf.AsSpan(p));
        return m_iPos;
    }

    public int AddInt(int v)
    {
        return AddDword((uint)v);
    }

    public int DelInt(ref int v)
    {
        uint u = 0;
        if (DelDword(ref u) == -1) return -1;
        v = (int)u;
        return m_iPos;
    }

    public int AddUint64(ulong v)
    {
        int p = Take(8);
        if (p == -1) return -1;
        BinaryPrimitives.WriteUInt64LittleEndian(m_Buf.AsSpan(p), v);
        return m_iPos;
    }

    public int DelUint64(ref ulong v)
    {
        int p = Take(8);
        if (p == -1) return -1;
        v = BinaryPrimitives.ReadUInt64LittleEndian(m_Buf.AsSpan(p));
        return m_iPos;
    }

    /// <summary>
    /// Writes the text of s up to its first NUL, cut to max-1 bytes, as u16 length + bytes.
    /// </summary>
    public int AddString(byte[] s, int max)
    {
        int len = s == null ? 0 : Array.IndexOf(s, (byte)0);
        if (len < 0) len = s.Length;
        len = Math.Min(len, max - 1);
        if (len < 0 || m_iPos + 2 + len > m_iSize || AddWord((ushort)len) == -1)
            return -1;
        Array.Copy(s ?? Array.Empty<byte>(), 0, m_Buf, Take(len), len);
        return m_iPos;
    }

    /// <summary>
    /// Reads u16 length + bytes into a new NUL-padded byte[max]; a length of max or more fails.
    /// </summary>
    public int DelString(ref byte[] s, int max)
    {
        ushort len = 0;
        if (DelWord(ref len) == -1 || len >= max)
            return -1;
        int p = Take(len);
        if (p == -1) return -1;
        s = new byte[max];
        Array.Copy(m_Buf, p, s, 0, len);
        return m_iPos;
    }
}
