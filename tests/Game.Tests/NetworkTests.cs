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

    // The UDP framing (ActionServerUDPMessage): what one end prints the other parses back, body
    // text holding the framing characters included; a malformed datagram is not valid, and one
    // with no brace throws (the client catches it).
    [Fact]
    public void DatagramsRoundTripAndMalformedOnesAreRejected()
    {
        ActionServerUDPMessage message = new ActionServerUDPMessage(new ActionServerUDPMessage("Order", 7, "Spawn:3{x}$1").PrintSelf());
        Assert.Equal((ActionServerUDPMessage.EQueryStringTemplate.MESSAGE, "Order", 7, "Spawn:3{x}$1"), (message.QueryStringTemplate, message.queryString, message.connectionNumber, message.message));
        Assert.True(message.IsComplete());

        ActionServerUDPMessage confirm = new ActionServerUDPMessage(new ActionServerUDPMessage("Chaos", 7).PrintSelf());
        Assert.Equal((ActionServerUDPMessage.EQueryStringTemplate.CONFIRM, "Chaos", 7, false), (confirm.QueryStringTemplate, confirm.queryString, confirm.connectionNumber, confirm.IsLarge()));
        ActionServerUDPMessage fragmentConfirm = new ActionServerUDPMessage(new ActionServerUDPMessage("Chaos", 7, 2, 3).PrintSelf());
        Assert.Equal((ActionServerUDPMessage.EQueryStringTemplate.CONFIRM, 7, 2, 3), (fragmentConfirm.QueryStringTemplate, fragmentConfirm.connectionNumber, fragmentConfirm.minimumIndex, fragmentConfirm.maximumIndex));

        foreach (string raw in new[] { "Order#7{x", "Order$#", "Order$?7{x", "Order$#x{y", "Order$#7:2{x", "Order$#7:a/3{x", "Order$[x", "Order$[7:2" })
            Assert.False(new ActionServerUDPMessage(raw).IsValid(), raw);
        Assert.Throws<ArgumentOutOfRangeException>(() => new ActionServerUDPMessage("Order$#7"));
    }

    // A text longer than the wrapper size (RELAY_WRAPPER_SIZE, 1000 by default, as the relay's)
    // goes as fragments; the receiver joins them in index order whatever order they come in,
    // ignoring a repeat, and the sender is done once every fragment is confirmed.
    [Fact]
    public void LongTextsGoAsFragmentsJoinedBackInOrder()
    {
        string saved = Environment.GetEnvironmentVariable("RELAY_WRAPPER_SIZE");
        try
        {
            Environment.SetEnvironmentVariable("RELAY_WRAPPER_SIZE", null);
            Assert.False(new ActionServerUDPMessage("Order", 1, new string('a', 1000)).IsLarge());
            Assert.Equal(2, new ActionServerUDPMessage("Order", 1, new string('a', 1001)).maximumIndex);

            Environment.SetEnvironmentVariable("RELAY_WRAPPER_SIZE", "4");
            ActionServerUDPMessage sent = new ActionServerUDPMessage("Order", 9, "abcdefghij");
            Assert.Equal(3, sent.maximumIndex);

            ActionServerUDPMessage whole = null;
            foreach (int index in new[] { 3, 1, 1, 2 })
            {
                ActionServerUDPMessage fragment = new ActionServerUDPMessage(sent.PrintFragment(index));
                Assert.Equal((9, index, 3), (fragment.connectionNumber, fragment.minimumIndex, fragment.maximumIndex));
                if (whole == null)
                    whole = fragment;
                else
                    whole.AddFragment(fragment.minimumIndex, fragment.GetFragment(fragment.minimumIndex));
                Assert.Equal(index == 2, whole.IsComplete());
            }
            Assert.Equal("abcdefghij", whole.message);

            foreach (int index in new[] { 2, 3, 1 })
            {
                Assert.False(sent.IsLargeAndComplete());
                ActionServerUDPMessage confirm = new ActionServerUDPMessage(new ActionServerUDPMessage("Chaos", 9, index, 3).PrintSelf());
                sent.RemoveID(confirm.minimumIndex);
            }
            Assert.True(sent.IsLargeAndComplete());
        }
        finally
        {
            Environment.SetEnvironmentVariable("RELAY_WRAPPER_SIZE", saved);
        }
    }
}
