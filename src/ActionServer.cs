using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using ActionServerNetwork;

/// <summary>
/// The game's client of the action (relay) server that passes the players' battle actions
/// between the two sides of a multiplayer battle (Game.ActionServer; PO sends and receives
/// through it, Battle connects and restarts it). Actions to send wait in an outgoing buffer and
/// the actions received wait in an incoming buffer until PO reads them.
/// Two channels lead to the server: a TCP session (ActionServerTCPRecord: hello, ping, bye) and
/// UDP datagrams in the ActionServerUDPMessage framing, each message confirmed by the other end
/// and resent until it is; long ones go as fragments. There is no thread: every call Battle and
/// PO make each frame (G, daw, C) polls the sockets.
/// </summary>
public class ActionServer
{
    private readonly Game game;

    private readonly StringBuilder outgoing = new StringBuilder();

    private readonly StringBuilder incoming = new StringBuilder();

    private bool connected;

    private bool connecting;

    private bool reconnectRequested;

    private TcpClient tcpClient;

    private System.Threading.Tasks.Task connectTask;

    private UdpClient udpClient;

    private readonly List<byte> tcpBuffer = new List<byte>();

    // Sent messages waiting for their confirm, by number; a fragmented one until every
    // fragment is confirmed.
    private readonly Dictionary<int, ActionServerUDPMessage> unconfirmed = new Dictionary<int, ActionServerUDPMessage>();

    // Fragmented messages being received, by number.
    private readonly Dictionary<int, ActionServerUDPMessage> fragmented = new Dictionary<int, ActionServerUDPMessage>();

    // Whole messages that came before their turn, by number; the next number to hand on. A copy
    // of a message already handed on (a lower number) is confirmed and dropped.
    private readonly Dictionary<int, ActionServerUDPMessage> held = new Dictionary<int, ActionServerUDPMessage>();

    private int nextNumber = Global.Consts.ActionServer.UDPDefaultConnectionNumber + 1;

    private bool numberingStarted;

    private int lastConnectionNumber;

    // Tells the server a new client (a new battle) from this one coming back after a reconnect.
    private int instance = Environment.TickCount;

    private DateTime lastPingSent = DateTime.MinValue;

    private DateTime lastServerContact = DateTime.MinValue;

    public ActionServer(Game game)
    {
        this.game = game;
    }

    /// <summary>
    /// Raised with the records and messages read from the server in one poll.
    /// </summary>
    public event EventHandler<ActionServerReceiveDataEventArgs> DataReceived;

    /// <summary>
    /// Raised for a record or datagram that cannot be read.
    /// </summary>
    public event EventHandler<ActionServerErrorEventArgs> Error;

    /// <summary>
    /// Raised when a message has been resent NumberOfConnectionAttempts times unconfirmed; it is
    /// still kept and resent, and a restart of the connection is asked for.
    /// </summary>
    public event EventHandler<ActionServerUDPTimeOutEventArgs> UDPTimeOut;

    /// <summary>
    /// Raised when connecting or sending fails.
    /// </summary>
    public event EventHandler<ActionServerCannotSendDataEventArgs> CannotSendData;

    /// <summary>
    /// Whether the multiplayer battle runs through the server: PO plays the actions in the
    /// server's frame order while it is set, and clears it when the battle's result arrives.
    /// Set when the connection is made.
    /// </summary>
    public bool D { get; set; }

    /// <summary>
    /// Set to ask Battle for a restart of the connection (lost pings, a timed-out message, a
    /// closed session, or the waiting panel's button).
    /// </summary>
    public bool ReconnectRequested
    {
        get { return reconnectRequested; }
        set { reconnectRequested = value; }
    }

    [System.Runtime.CompilerServices.SpecialName]
    public bool get_E()
    {
        return ReconnectRequested;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void set_E(bool value)
    {
        ReconnectRequested = value;
    }

    /// <summary>
    /// Whether this client joined the match first (the server's welcome says so): the host sends
    /// the shared random seed and its rules.
    /// </summary>
    public bool IsHost { get; private set; }

    /// <summary>
    /// Whether the server has welcomed this client into the match (IsHost is known from then).
    /// </summary>
    public bool IsWelcomed { get; private set; }

    /// <summary>
    /// Whether the client is connected to the server.
    /// </summary>
    public bool IsConnected
    {
        get { return connected; }
    }

    public bool G()
    {
        Poll();
        return IsConnected;
    }

    /// <summary>
    /// Starts connecting, unless connected or already connecting.
    /// </summary>
    public void Connect()
    {
        if (connected || connecting)
        {
            return;
        }
        connecting = true;
        try
        {
            string address = ActionServerSettings.Address;
            tcpClient = new TcpClient(AddressFamily.InterNetwork);
            tcpClient.NoDelay = true;
            connectTask = tcpClient.ConnectAsync(address, ActionServerSettings.PortTCP);
            udpClient = new UdpClient(AddressFamily.InterNetwork);
            udpClient.Connect(address, ActionServerSettings.PortUDP);
        }
        catch (Exception exception)
        {
            CloseConnection();
            RaiseCannotSendData(exception.Message, string.Empty);
        }
    }

    public void C()
    {
        Connect();
    }

    /// <summary>
    /// Drops the connection and connects again. Battle calls it under the name D, which C# cannot
    /// give a method beside the property D. The actions not yet confirmed or read are kept, so
    /// the battle goes on where it was.
    /// </summary>
    public void Restart()
    {
        CloseConnection();
        Connect();
    }

    /// <summary>
    /// Drops the connection and any attempt, telling the server this client leaves; the buffers
    /// are emptied and the next connection starts a new match.
    /// </summary>
    public void Disconnect()
    {
        if (connected)
        {
            SendRecord(ActionServerTCPRecord.BYE, string.Empty);
        }
        CloseConnection();
        outgoing.Length = 0;
        incoming.Length = 0;
        unconfirmed.Clear();
        fragmented.Clear();
        held.Clear();
        nextNumber = Global.Consts.ActionServer.UDPDefaultConnectionNumber + 1;
        numberingStarted = false;
        instance++;
        IsHost = false;
        IsWelcomed = false;
        D = false;
    }

    /// <summary>
    /// Queues a batch of actions for the server; batches queued before the next send are joined
    /// with PO's separator.
    /// </summary>
    public void Send(string actions)
    {
        if (outgoing.Length > 0 && actions.Length > 0)
        {
            outgoing.Append(A.PO.ccd);
        }
        outgoing.Append(actions);
        Poll();
    }

    public void C(string actions)
    {
        Send(actions);
    }

    /// <summary>
    /// The actions received since the last call (empty when none); the buffer is emptied.
    /// Batches that came in separate messages are joined with PO's separator.
    /// </summary>
    public string Receive()
    {
        Poll();
        string text = incoming.ToString();
        incoming.Length = 0;
        return text;
    }

    public string daw()
    {
        return Receive();
    }

    // The sender's name in every message: this player's side.
    private string QueryString
    {
        get { return game.SharedState.Side.ToString(); }
    }

    private ESide Side
    {
        get { return game.SharedState.Side; }
    }

    /// <summary>
    /// One step of the connection: finishes connecting, reads the session and the datagrams,
    /// sends what waits, resends what is due and pings.
    /// </summary>
    private void Poll()
    {
        if (connecting && connectTask != null && connectTask.IsCompleted)
        {
            connecting = false;
            if (connectTask.IsFaulted || !tcpClient.Connected)
            {
                string reason = connectTask.Exception != null ? connectTask.Exception.GetBaseException().Message : string.Empty;
                CloseConnection();
                RaiseCannotSendData(reason, string.Empty);
                return;
            }
            connected = true;
            D = true;
            reconnectRequested = false;
            lastServerContact = DateTime.UtcNow;
            lastPingSent = DateTime.UtcNow;
            SendRecord(ActionServerTCPRecord.HELLO, QueryString + Global.Consts.Character.COLON + instance);
        }
        if (!connected)
        {
            return;
        }
        ReadSession();
        ReadDatagrams();
        if (!connected)
        {
            return;
        }
        if (outgoing.Length > 0)
        {
            if (!numberingStarted)
            {
                lastConnectionNumber = Global.Consts.ActionServer.UDPDefaultConnectionNumber;
                numberingStarted = true;
            }
            int number = ++lastConnectionNumber;
            unconfirmed.Add(number, new ActionServerUDPMessage(QueryString, number, outgoing.ToString()));
            outgoing.Length = 0;
        }
        ResendDue();
        DateTime now = DateTime.UtcNow;
        if ((now - lastPingSent).TotalSeconds > Global.Consts.ActionServer.MaxDelayToSendPing)
        {
            lastPingSent = now;
            SendRecord(ActionServerTCPRecord.PING, string.Empty);
        }
        if ((now - lastServerContact).TotalSeconds > Global.Consts.ActionServer.MaxTimeBetweenPings)
        {
            reconnectRequested = true;
        }
    }

    private void ReadSession()
    {
        List<string> records = new List<string>();
        List<int> controlBytes = new List<int>();
        try
        {
            Socket socket = tcpClient.Client;
            if (socket.Poll(0, SelectMode.SelectRead) && socket.Available == 0)
            {
                // The server closed the session.
                LoseConnection();
                return;
            }
            while (socket.Available > 0)
            {
                byte[] data = new byte[socket.Available];
                int count = socket.Receive(data);
                for (int i = 0; i < count; i++)
                {
                    tcpBuffer.Add(data[i]);
                }
            }
        }
        catch (Exception exception)
        {
            RaiseCannotSendData(exception.Message, string.Empty);
            LoseConnection();
            return;
        }
        ActionServerTCPRecord.Parse(tcpBuffer, records, controlBytes);
        if (records.Count == 0)
        {
            return;
        }
        lastServerContact = DateTime.UtcNow;
        for (int i = 0; i < records.Count; i++)
        {
            switch (controlBytes[i])
            {
            case ActionServerTCPRecord.PING:
                SendRecord(ActionServerTCPRecord.PONG, string.Empty);
                break;
            case ActionServerTCPRecord.PONG:
                break;
            case ActionServerTCPRecord.WELCOME:
                IsHost = records[i] == "1";
                IsWelcomed = true;
                // A confirm of no message shows the server where this client's datagrams come from.
                SendDatagram(new ActionServerUDPMessage(QueryString, Global.Consts.ActionServer.UDPDefaultConnectionNumber).PrintSelf());
                break;
            case ActionServerTCPRecord.BYE:
                LoseConnection();
                break;
            default:
                RaiseError(records[i], records.ToArray(), controlBytes.ToArray());
                break;
            }
        }
        EventHandler<ActionServerReceiveDataEventArgs> handler = DataReceived;
        if (handler != null)
        {
            handler(this, new ActionServerReceiveDataEventArgs(records.ToArray(), controlBytes.ToArray(), Side));
        }
    }

    private void ReadDatagrams()
    {
        List<string> messages = new List<string>();
        List<int> controlBytes = new List<int>();
        while (connected && udpClient.Available > 0)
        {
            string raw;
            try
            {
                System.Net.IPEndPoint from = null;
                raw = Encoding.UTF8.GetString(udpClient.Receive(ref from));
            }
            catch (SocketException exception)
            {
                // A datagram refused by a closed port on the other side lands here.
                RaiseCannotSendData(exception.Message, string.Empty);
                continue;
            }
            lastServerContact = DateTime.UtcNow;
            ActionServerUDPMessage message;
            try
            {
                message = new ActionServerUDPMessage(raw);
            }
            catch (ArgumentOutOfRangeException)
            {
                message = null;
            }
            if (message == null || !message.IsValid())
            {
                RaiseError(raw, new string[] { raw }, new int[] { 0 });
                continue;
            }
            if (message.QueryStringTemplate == ActionServerUDPMessage.EQueryStringTemplate.CONFIRM)
            {
                ActionServerUDPMessage sent;
                if (!unconfirmed.TryGetValue(message.connectionNumber, out sent))
                {
                    continue;
                }
                if (message.IsLarge())
                {
                    sent.RemoveID(message.minimumIndex);
                    if (sent.IsLargeAndComplete())
                    {
                        unconfirmed.Remove(message.connectionNumber);
                    }
                }
                else
                {
                    unconfirmed.Remove(message.connectionNumber);
                }
                continue;
            }
            int number = message.connectionNumber;
            if (message.IsLarge())
            {
                SendDatagram(new ActionServerUDPMessage(QueryString, number, message.minimumIndex, message.maximumIndex).PrintSelf());
                if (number < nextNumber || held.ContainsKey(number))
                {
                    continue;
                }
                ActionServerUDPMessage whole;
                if (fragmented.TryGetValue(number, out whole))
                {
                    whole.AddFragment(message.minimumIndex, message.GetFragment(message.minimumIndex));
                }
                else
                {
                    whole = message;
                    fragmented.Add(number, whole);
                }
                if (!whole.IsComplete())
                {
                    continue;
                }
                fragmented.Remove(number);
                message = whole;
            }
            else
            {
                SendDatagram(new ActionServerUDPMessage(QueryString, number).PrintSelf());
            }
            if (number >= nextNumber)
            {
                held[number] = message;
            }
            // Messages are handed on in number order; one is dropped from the held ones only once
            // its text is in the incoming buffer.
            while (held.TryGetValue(nextNumber, out message))
            {
                string text = message.message;
                if (incoming.Length > 0 && text.Length > 0)
                {
                    incoming.Append(A.PO.ccd);
                }
                incoming.Append(text);
                held.Remove(nextNumber++);
                messages.Add(text);
                controlBytes.Add(Global.Consts.Character.UDP_COMMAND_BASIC);
            }
        }
        if (messages.Count > 0)
        {
            EventHandler<ActionServerReceiveDataEventArgs> handler = DataReceived;
            if (handler != null)
            {
                handler(this, new ActionServerReceiveDataEventArgs(messages.ToArray(), controlBytes.ToArray(), Side));
            }
        }
    }

    /// <summary>
    /// Sends every message (or every unconfirmed fragment) whose resend time has come; a newly
    /// made message is due at once.
    /// </summary>
    private void ResendDue()
    {
        foreach (ActionServerUDPMessage message in unconfirmed.Values)
        {
            if (!message.IsParsed())
            {
                continue;
            }
            if (message.IsLarge())
            {
                foreach (int index in new List<int>(message.UnorderedIDs()))
                {
                    SendDatagram(message.PrintFragment(index));
                }
            }
            else
            {
                SendDatagram(message.PrintSelf());
            }
            message.OnResend();
            if (message.retryCount == Global.Consts.ActionServer.NumberOfConnectionAttempts)
            {
                reconnectRequested = true;
                EventHandler<ActionServerUDPTimeOutEventArgs> handler = UDPTimeOut;
                if (handler != null)
                {
                    handler(this, new ActionServerUDPTimeOutEventArgs(message.PrintSelf(), Side));
                }
            }
        }
    }

    private void SendDatagram(string raw)
    {
        try
        {
            byte[] data = Encoding.UTF8.GetBytes(raw);
            udpClient.Send(data, data.Length);
        }
        catch (Exception exception)
        {
            RaiseCannotSendData(exception.Message, raw);
        }
    }

    private void SendRecord(byte controlByte, string text)
    {
        try
        {
            byte[] record = ActionServerTCPRecord.Print(controlByte, text);
            tcpClient.GetStream().Write(record, 0, record.Length);
        }
        catch (Exception exception)
        {
            RaiseCannotSendData(exception.Message, text);
            LoseConnection();
        }
    }

    // The session ended without this client asking: Battle is asked to restart it.
    private void LoseConnection()
    {
        CloseConnection();
        reconnectRequested = true;
    }

    private void CloseConnection()
    {
        connected = false;
        connecting = false;
        connectTask = null;
        tcpBuffer.Clear();
        if (tcpClient != null)
        {
            tcpClient.Close();
            tcpClient = null;
        }
        if (udpClient != null)
        {
            udpClient.Close();
            udpClient = null;
        }
    }

    private void RaiseCannotSendData(string exceptionMessage, string rawMessage)
    {
        EventHandler<ActionServerCannotSendDataEventArgs> handler = CannotSendData;
        if (handler != null)
        {
            handler(this, new ActionServerCannotSendDataEventArgs(exceptionMessage, rawMessage, Side));
        }
    }

    private void RaiseError(string rawMessage, string[] rawMessages, int[] controlBytes)
    {
        EventHandler<ActionServerErrorEventArgs> handler = Error;
        if (handler != null)
        {
            handler(this, new ActionServerErrorEventArgs(rawMessage, rawMessages, controlBytes, Side));
        }
    }
}

/// <summary>
/// Where the action server is: the address and the two ports, read from the environment
/// (ACTION_SERVER_ADDRESS, ACTION_SERVER_TCP_PORT, ACTION_SERVER_UDP_PORT). The address defaults
/// to this machine; a port not set comes from the game's constants (Consts.ActionServer.PortTCP,
/// PortUDP).
/// </summary>
public static class ActionServerSettings
{
    public static string Address
    {
        get
        {
            string address = Environment.GetEnvironmentVariable("ACTION_SERVER_ADDRESS");
            return string.IsNullOrEmpty(address) ? "127.0.0.1" : address;
        }
    }

    public static int PortTCP
    {
        get
        {
            int port;
            return int.TryParse(Environment.GetEnvironmentVariable("ACTION_SERVER_TCP_PORT"), out port) ? port : Global.Consts.ActionServer.PortTCP;
        }
    }

    public static int PortUDP
    {
        get
        {
            int port;
            return int.TryParse(Environment.GetEnvironmentVariable("ACTION_SERVER_UDP_PORT"), out port) ? port : Global.Consts.ActionServer.PortUDP;
        }
    }

    /// <summary>
    /// The longest text of one datagram fragment (Consts.ActionServer.UDPWrapperSize): the relay
    /// stand-in's setting RELAY_WRAPPER_SIZE, with the relay's default when it is not set.
    /// </summary>
    public static int WrapperSize
    {
        get
        {
            int size;
            return int.TryParse(Environment.GetEnvironmentVariable("RELAY_WRAPPER_SIZE"), out size) ? size : 1000;
        }
    }
}
