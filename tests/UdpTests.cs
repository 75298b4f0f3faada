using System;
using System.Collections;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The UDP server on the example's network object, with a real UDP client on 127.0.0.1 (server port 7759 as the code has it).
public class UdpTests
{
    /// <summary>
    /// Every datagram from the tests goes to this fixed endpoint.
    /// </summary>
    static readonly IPEndPoint Server = new IPEndPoint(IPAddress.Loopback, 7759);

    static UDPServer Udp { get { return GameObject.Find("Network").GetComponent<UDPServer>(); } }
    static object Field(string name) { return typeof(UDPServer).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Udp); }
    /// <summary>
    /// One frame is stepped first, so the label reflects the server's table before it is read.
    /// </summary>
    static string Count() { Engine.Step(); return GameObject.Find("ResText").GetComponent<Text>().text; }

    static UdpClient Client()
    {
        // Port 0 lets the system pick a free port. The 3 s timeout makes a missing reply fail the
        // test instead of hanging it.
        UdpClient client = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
        client.Client.ReceiveTimeout = 3000;
        return client;
    }

    static void Send(UdpClient client, string msg) { Send(client, Encoding.UTF8.GetBytes(msg)); }
    static void Send(UdpClient client, byte[] bytes) { client.Send(bytes, bytes.Length, Server); }
    static string Receive(UdpClient client) { IPEndPoint from = null; return Encoding.UTF8.GetString(client.Receive(ref from)); }
    static string Ask(UdpClient client, string msg) { Send(client, msg); return Receive(client); }

    [Fact]
    public void StartAnnouncesOnTheSettingThenAConnectIsAcknowledgedAndCountedOnce()
    {
        int port = Harness.FreePort();
        using UdpClient announce = new UdpClient(new IPEndPoint(IPAddress.Loopback, port));
        announce.Client.ReceiveTimeout = 3000;
        // Starting with zero seconds lets udpPort be changed before any frame runs, so the
        // announcement "111" goes to this test's receiving socket.
        Harness.Start(seconds: 0);
        Udp.udpPort = port;
        Engine.Run(0.5f);
        Assert.True(Harness.Logged("UDPServer 创建成功 0.0.0.0:7759"));
        Assert.Equal("111", Receive(announce));

        using UdpClient a = Client(), b = Client();
        // A connect (MsgID 4) is echoed back. A second connect from the same client leaves the
        // count at 1, while a new client raises it to 2.
        Assert.Equal("{\"MsgID\":4}", Ask(a, "{\"MsgID\":4}"));
        Assert.Equal(" 连接个数：1", Count());
        Send(a, "{\"MsgID\":4}");
        Assert.Equal("{\"MsgID\":4}", Ask(b, "{\"MsgID\":4}"));
        Assert.Equal(" 连接个数：2", Count());
    }

    [Fact]
    public void HeartbeatIsAnsweredAndDataIsLoggedButNotJsonIsIgnored()
    {
        Harness.Start();
        using UdpClient client = Client();
        // A datagram that does not start as JSON is ignored, even when JSON follows the text.
        Send(client, "hello {\"MsgID\":4}");
        Send(client, "{\"MsgID\":1,\"Data\":\"云\",\"Info\":\"写字\"}");
        // The heartbeat reply is awaited before the log is checked.
        Assert.Equal("{\"MsgID\":5}", Ask(client, "{\"MsgID\":5}"));
        Assert.Equal(" 连接个数：1", Count());
        Assert.True(Harness.Logged("服务器收到的 1 ; 云 ; 写字"));
        Assert.False(Harness.Logged("开始处理的 hello"));
    }

    [Fact]
    public void AByteStreamHeaderMakesTheNextBytesTheStream()
    {
        Harness.Start();
        using UdpClient client = Client();
        byte[] stream = Enumerable.Range(0, 700).Select(i => (byte)i).ToArray();
        // The MsgID 6 header with ByteSize 700 puts the server into byte mode. The next 512 and
        // 188 bytes are joined into recvByte, and byte mode ends once all 700 have arrived.
        Send(client, "{\"MsgID\":6,\"ByteSize\":700}");
        Send(client, stream.Take(512).ToArray());
        Send(client, stream.Skip(512).ToArray());
        Assert.Equal("{\"MsgID\":5}", Ask(client, "{\"MsgID\":5}"));
        Assert.Equal(stream, Udp.recvByte);
        Assert.False(Udp.isByte);
    }

    [Fact]
    public void AHeartbeatClientSilentFor60SecondsIsRemovedButAConnectOnlyOneStays()
    {
        Harness.Start();
        using UdpClient connected = Client(), beating = Client();
        Ask(connected, "{\"MsgID\":4}");
        Ask(beating, "{\"MsgID\":5}");
        Assert.Equal(" 连接个数：2", Count());
        // Every entry's last activity is set 61 seconds back. Only the client that sent heartbeats
        // is then removed, and the connect-only client stays counted.
        foreach (ConnectionInfo info in ((Hashtable)Field("userHashtable")).Values) info.LastActivity = DateTime.Now.AddSeconds(-61);
        Engine.Run(0.1f);
        Assert.True(Harness.Logged("移除客户端" + beating.Client.LocalEndPoint));
        Assert.Equal(" 连接个数：1", Count());
    }

    [Fact]
    public void HeartbeatsWhileBroadcastWalksTheTableBreakNothing()
    {
        Harness.Start();
        UdpClient[] clients = Enumerable.Range(0, 20).Select(i => Client()).ToArray();
        // Twenty clients send 100 heartbeats each from another thread, while the test thread keeps
        // broadcasting for at least 0.5 s. No exception may surface, and all 20 must still be
        // counted.
        Thread beats = new Thread(() => { for (int i = 0; i < 100; i++) foreach (UdpClient c in clients) Send(c, "{\"MsgID\":5}"); });
        beats.Start();
        for (DateTime end = DateTime.Now.AddSeconds(0.5); DateTime.Now < end || beats.IsAlive; ) Udp.Broadcast("{\"MsgID\":1}");
        Assert.Equal(" 连接个数：20", Count());
        foreach (UdpClient c in clients) c.Dispose();
    }

    [Fact]
    public void QuitClosesTheSocketsAndEndsTheThreads()
    {
        Harness.Start();
        // The thread objects are taken before quitting, so they can be joined afterwards.
        Thread listen = (Thread)Field("listenThread"), broadcast = (Thread)Field("broadcastThread");
        Assert.False(Program.Command("quit"));
        Engine.Shutdown();
        Assert.True(Harness.Logged("UDPServer断开连接"));
        Assert.False(Harness.Logged("PlatformNotSupportedException"));
        // Both threads must end within 3 s of Engine.Shutdown.
        Assert.True(listen.Join(3000) && broadcast.Join(3000));
        // Binding port 7759 again succeeds only once the server's socket has been closed.
        new UdpClient(new IPEndPoint(IPAddress.Loopback, 7759)).Dispose();
    }
}
