using System;
using System.Text;

/// <summary>
/// The game's client of the action (relay) server that passes the players' battle actions
/// between the two sides of a multiplayer battle (Game.ActionServer; PO sends and receives
/// through it, Battle connects and restarts it). Actions to send wait in an outgoing buffer and
/// the actions received wait in an incoming buffer until PO reads them.
/// </summary>
public class ActionServer
{
    private readonly Game game;

    private readonly StringBuilder outgoing = new StringBuilder();

    private readonly StringBuilder incoming = new StringBuilder();

    private bool connected;

    private bool connecting;

    private int connectionAttempts;

    private DateTime lastConnectTime = DateTime.MinValue;

    private bool reconnectRequested;

    public ActionServer(Game game)
    {
        this.game = game;
    }

    /// <summary>
    /// Whether the multiplayer battle runs through the server: PO plays the actions in the
    /// server's frame order while it is set, and clears it when the battle's result arrives.
    /// </summary>
    public bool D { get; set; }

    /// <summary>
    /// Set to ask Battle for a restart of the connection.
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
    /// Whether the client is connected to the server.
    /// </summary>
    public bool IsConnected
    {
        get { return connected; }
    }

    public bool G()
    {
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
        connectionAttempts++;
        lastConnectTime = DateTime.Now;
    }

    public void C()
    {
        Connect();
    }

    /// <summary>
    /// Drops the connection and connects again. Battle calls it under the name D, which C# cannot
    /// give a method beside the property D.
    /// </summary>
    public void Restart()
    {
        Disconnect();
        Connect();
    }

    /// <summary>
    /// Drops the connection and any attempt; the buffers are emptied.
    /// </summary>
    public void Disconnect()
    {
        connected = false;
        connecting = false;
        outgoing.Length = 0;
        incoming.Length = 0;
    }

    /// <summary>
    /// Queues a batch of actions for the server.
    /// </summary>
    public void Send(string actions)
    {
        outgoing.Append(actions);
    }

    public void C(string actions)
    {
        Send(actions);
    }

    /// <summary>
    /// The actions received since the last call (empty when none); the buffer is emptied.
    /// </summary>
    public string Receive()
    {
        string text = incoming.ToString();
        incoming.Length = 0;
        return text;
    }

    public string daw()
    {
        return Receive();
    }
}
