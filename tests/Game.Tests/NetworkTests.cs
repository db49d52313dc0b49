using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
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

    // The client hands the server's messages on in number order: one that comes early is held
    // (and confirmed) until those before it are in, and a resent copy of one handed on is dropped.
    // Each poll stops at the ping's hidden constant after the datagrams are read.
    [Fact]
    public void MessagesAreHandedOnInNumberOrder()
    {
        using TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        using UdpClient server = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
        server.Client.ReceiveTimeout = 3000;
        Environment.SetEnvironmentVariable("ACTION_SERVER_TCP_PORT", ((IPEndPoint)listener.LocalEndpoint).Port.ToString());
        Environment.SetEnvironmentVariable("ACTION_SERVER_UDP_PORT", ((IPEndPoint)server.Client.LocalEndPoint).Port.ToString());
        // Game's and SharedState's constructors read the hidden tables; the client reads only the
        // side, so both are made without them.
        T Bare<T>() => (T)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(T));
        Game game = Bare<Game>();
        game.SharedState = Bare<SharedState>();
        ActionServer client = new ActionServer(game);
        List<string> handedOn = new List<string>();
        client.DataReceived += (sender, e) => { if (e.vecRawMessageControlBytes[0] == '#') handedOn.AddRange(e.vecRawMessages); };
        IPEndPoint from = null;
        // Polls the client until it sends a datagram (its first confirm, then one per message).
        void PollUntilDatagram()
        {
            for (int i = 0; i < 400 && server.Available == 0; i++)
            {
                try { client.G(); } catch (TypeInitializationException) { }
                Thread.Sleep(5);
            }
            server.Receive(ref from);
        }

        client.Connect();
        using TcpClient session = listener.AcceptTcpClient();
        byte[] welcome = ActionServerTCPRecord.Print(ActionServerTCPRecord.WELCOME, "1");
        session.GetStream().Write(welcome, 0, welcome.Length);
        PollUntilDatagram();
        foreach ((string raw, string[] expected) in new[] { ("relay$#2{b", new string[0]), ("relay$#1{", new[] { "", "b" }), ("relay$#1{", new[] { "", "b" }) })
        {
            byte[] data = System.Text.Encoding.UTF8.GetBytes(raw);
            server.Send(data, data.Length, from);
            PollUntilDatagram();
            Assert.Equal(expected, handedOn);
        }
        client.Disconnect();
    }

    // The UDP framing (ActionServerUDPMessage): what one end prints the other parses back, body
    // text holding the framing characters included; a malformed datagram, one with no brace
    // included, is not valid.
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

        foreach (string raw in new[] { "Order$#7", "Order#7{x", "Order$#", "Order$?7{x", "Order$#x{y", "Order$#7:2{x", "Order$#7:a/3{x", "Order$[x", "Order$[7:2" })
            Assert.False(new ActionServerUDPMessage(raw).IsValid(), raw);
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
