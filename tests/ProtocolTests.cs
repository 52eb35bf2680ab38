/*
 * Checks the client message codecs, the NetData buffer cursor and the socket's wire framing.
 * Messages are encoded into a byte buffer, decoded back into a new object and compared field by
 * field through reflection in AssertSame. The socket test drives the CSocket singleton against a
 * loopback listener: SetNetHandler comes before Connect, and a dealer is registered before its
 * frame is written. Pump calls Run on the calling thread until a condition holds, so each network
 * step is waited on explicitly.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ProtocolTests
{
    // Field-for-field comparison; string fields (byte[]) compare as text, unset parts of a are skipped.
    static void AssertSame(object a, object b)
    {
        if (a == null)
            return;
        Assert.NotNull(b);
        // This branch must come before the Array branch, because a byte[] is also an Array and
        // would otherwise be compared element by element instead of as text.
        if (a is byte[] s)
            Assert.Equal(Utility.BytesToString(s), Utility.BytesToString((byte[])b));
        else if (a is Array x)
            for (int i = 0; i < x.Length; i++)
                AssertSame(x.GetValue(i), ((Array)b).GetValue(i));
        else if (a.GetType().IsPrimitive)
            Assert.Equal(a, b);
        else
            foreach (FieldInfo f in a.GetType().GetFields())
                AssertSame(f.GetValue(a), f.GetValue(b));
    }

    static object RoundTrip(int id, object msg)
    {
        byte[] buf = new byte[81920];
        // Encode must report more than zero bytes. Decode reads from the start of the same buffer
        // and returns 1 when it produced an object in back.
        Assert.True(PacketBuilder.GetCliProto().Encode(id, msg, buf) > 0);
        object back = null;
        Assert.Equal(1, PacketBuilder.GetCliProto().Decode(id, ref back, buf));
        return back;
    }

    static GC_SNATCH_PLACE_LIST_ACK Ack()
    {
        // 0xFFFFFFF0 sets the top bit of a uint, so a decode that read the value as signed would
        // not round-trip.
        GC_SNATCH_PLACE_LIST_ACK ack = new GC_SNATCH_PLACE_LIST_ACK { dwErrCode = 7, dwBuffType = 3, byOpen = 1,
            dwLeftSeconds = 600, dwCurAward = 0xFFFFFFF0, dwAwardPerSec = 12, wCount = 2 };
        // Assigning by index needs stPlaces to already exist with at least two slots. dwBuffParam
        // = i makes the two entries differ, so swapped entries would fail the comparison.
        for (uint i = 0; i < 2; i++)
            ack.stPlaces[i] = new SNATCH_PLACE_INFO { dwPlaceId = 10 + i, dwRoleId = 77, dwLeftSeconds = 5, dwBuffType = 2, dwBuffParam = i };
        return ack;
    }

    [Fact]
    public void RequestAndAckComeBackFieldForField()
    {
        PacketBuilder pb = new PacketBuilder();
        int id = pb.CGCreateReq("Hero", 1, 2, "{\"type\":0}");
        object req = pb.GetPacket();
        AssertSame(req, RoundTrip(id, req));
        // AssertSame only proves both sides agree; this also pins the decoded name to the literal
        // it was built from.
        Assert.Equal("Hero", Utility.BytesToString(((CG_CREATE_REQ)RoundTrip(id, req)).szName));

        GC_SNATCH_PLACE_LIST_ACK ack = Ack();
        AssertSame(ack, RoundTrip(1591, ack));
    }

    [Fact]
    public void HeadProtoNoticeComesBackFieldForField()
    {
        NTF_Chat ntf = new NTF_Chat { stMSg = new ChatMsg { dwRecvId = 5, byType = 1, dwSendTime = 1700000000, dwSeq = 9,
            szMsg = Utility.StringToBytes("hello"), stBaseInfo = new PlayerDisBaseInfo { dwRoleId = 42, wLevel = 30 } } };
        byte[] buf = new byte[8192];
        Assert.True(PacketBuilder.GetHeadProto().Encode(26, ntf, buf) > 0);
        object back = null;
        Assert.Equal(1, PacketBuilder.GetHeadProto().Decode(26, ref back, buf));
        AssertSame(ntf, back);
    }

    [Fact]
    public void NetDataRefusesReadAndWritePastTheBuffer()
    {
        NetData data = new NetData();
        data.Prepare(new byte[6]);
        Assert.Equal(4, data.AddDword(1));
        // A refused write returns -1 and leaves the offset at 4, which is why the following
        // two-byte write still fits and ends at 6.
        Assert.Equal(-1, data.AddDword(2));
        Assert.Equal(6, data.AddWord(3));
        Assert.Equal(-1, data.AddByte(4));
        // Preparing again restarts the cursor at offset 0 for reading. An eight-byte read needs
        // more than 6 bytes and is refused, while one four-byte read fits.
        data.Prepare(new byte[6]);
        uint dw = 0;
        ulong qw = 0;
        Assert.Equal(-1, data.DelUint64(ref qw));
        Assert.Equal(4, data.DelDword(ref dw));
        Assert.Equal(-1, data.DelDword(ref dw));
    }

    class TestNet : INetManager
    {
        public object got;
        /// <summary>
        /// The dealer stores whatever object is decoded for that message id, so the test can poll
        /// got.
        /// </summary>
        public void Listen(int id) { AllDealers[id] = new PacketDealer(obj => got = obj); }
        public override void OnConnect() { }
        public override void OnDisconnect() { }
    }

    static void Pump(Func<bool> done)
    {
        Stopwatch sw = Stopwatch.StartNew();
        // The loop polls every 5 ms for at most 5 s. The final assert turns a timeout into a test
        // failure.
        while (!done() && sw.ElapsedMilliseconds < 5000)
        {
            CSocket.Instance().Run();
            System.Threading.Thread.Sleep(5);
        }
        Assert.True(done());
    }

    [Fact]
    public void CSocketFramesAreIdLengthBody()
    {
        // Port 0 lets the system pick a free port, which is read from LocalEndpoint after Start.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        TestNet net = new GameObject("net").AddComponent<TestNet>();
        CSocket.Instance().SetNetHandler(net);
        CSocket.Instance().Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
        using (TcpClient peer = listener.AcceptTcpClient())
        {
            Pump(() => CSocket.Instance().IsConnect());
            NetworkStream stream = peer.GetStream();
            PacketBuilder pb = new PacketBuilder();
            Assert.True(CSocket.Instance().SendData(pb.CGBuyItemReq(1234, 5), pb.GetPacket()));
            byte[] frame = new byte[12];
            stream.ReadExactly(frame, 0, 12);
            // Each frame is a big-endian 2-byte id and a 2-byte length of 12 that counts the 4
            // header bytes. The body holds little-endian fields: 1234 = 0x04D2 gives D2 04 00 00,
            // and 5 gives 05 00 00 00.
            Assert.Equal(new byte[] { 1200 >> 8, 1200 & 0xFF, 0, 12, 0xD2, 0x04, 0, 0, 5, 0, 0, 0 }, frame);

            byte[] body = new byte[1024];
            int len = PacketBuilder.GetCliProto().Encode(1591, Ack(), body);
            // The dealer is registered before any bytes are written, so it is in place when the
            // frame is decoded.
            net.Listen(1591);
            // The length field again includes the header: for a 44-byte body it would be 48,
            // written as 0x00, 0x30.
            stream.Write(new byte[] { 1591 >> 8, 1591 & 0xFF, (byte)((len + 4) >> 8), (byte)(len + 4) }, 0, 4);
            stream.Write(body, 0, len);
            Pump(() => net.got != null);
            AssertSame(Ack(), net.got);
        }
        CSocket.Instance().Close();
        listener.Stop();
    }
}
