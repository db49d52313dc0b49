using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using ActionServerNetwork;
using Xunit;

// The action server's session channel (ActionServerTCPRecord): one control byte, the text and a
// newline per record; the client reads whole records and keeps a partial one for the next read.
public class NetworkTests
{
    [Fact]
    public void RecordsParseWholeAndKeepAPartialOne()
    {
        List<byte> buffer = new List<byte>();
        buffer.AddRange(ActionServerTCPRecord.Print(ActionServerTCPRecord.HELLO, "Order:7"));
        buffer.AddRange(ActionServerTCPRecord.Print(ActionServerTCPRecord.PING, ""));
        buffer.Add((byte)'\n');
        byte[] welcome = ActionServerTCPRecord.Print(ActionServerTCPRecord.WELCOME, "héllo");
        buffer.AddRange(welcome[..4]);

        List<string> texts = new List<string>();
        List<int> controls = new List<int>();
        ActionServerTCPRecord.Parse(buffer, texts, controls);
        Assert.Equal(new[] { "Order:7", "" }, texts);
        Assert.Equal(new[] { 1, 3 }, controls);
        Assert.Equal(4, buffer.Count);

        buffer.AddRange(welcome[4..]);
        ActionServerTCPRecord.Parse(buffer, texts, controls);
        Assert.Equal("héllo", texts[2]);
        Assert.Equal(2, controls[2]);
        Assert.Empty(buffer);
    }

    // Against the relay stand-in on loopback: the first player to say hello is welcomed as the
    // host, and a ping is answered.
    [Fact]
    public void SessionWithTheRelay()
    {
        int tcpPort, udpPort;
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        tcpPort = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        using (UdpClient udpProbe = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            udpPort = ((IPEndPoint)udpProbe.Client.LocalEndPoint).Port;

        MethodInfo main = Assembly.Load(new AssemblyName("Relay")).EntryPoint;
        Task relay = Task.Run(() => main.Invoke(null, new object[] { new[] { "--tcp", tcpPort.ToString(), "--udp", udpPort.ToString(), "--seconds", "4" } }));

        using TcpClient client = new TcpClient();
        DateTime until = DateTime.UtcNow.AddSeconds(3);
        while (true)
        {
            try { client.Connect(IPAddress.Loopback, tcpPort); break; }
            catch (SocketException) when (DateTime.UtcNow < until) { Thread.Sleep(50); }
        }
        NetworkStream stream = client.GetStream();
        stream.ReadTimeout = 3000;
        List<byte> buffer = new List<byte>();
        List<string> texts = new List<string>();
        List<int> controls = new List<int>();

        void Exchange(byte control, string text)
        {
            byte[] record = ActionServerTCPRecord.Print(control, text);
            stream.Write(record, 0, record.Length);
            int expected = controls.Count + 1;
            byte[] chunk = new byte[256];
            while (controls.Count < expected)
            {
                int n = stream.Read(chunk, 0, chunk.Length);
                Assert.True(n > 0, "the relay closed the session");
                for (int i = 0; i < n; i++) buffer.Add(chunk[i]);
                ActionServerTCPRecord.Parse(buffer, texts, controls);
            }
        }

        Exchange(ActionServerTCPRecord.HELLO, "Order:1");
        Assert.Equal((int)ActionServerTCPRecord.WELCOME, controls[0]);
        Assert.Equal("1", texts[0]);
        Exchange(ActionServerTCPRecord.PING, "");
        Assert.Equal((int)ActionServerTCPRecord.PONG, controls[1]);

        byte[] bye = ActionServerTCPRecord.Print(ActionServerTCPRecord.BYE, "");
        stream.Write(bye, 0, bye.Length);
        Assert.True(relay.Wait(TimeSpan.FromSeconds(10)));
    }
}
