using System;
using A;

/// <summary>
/// The game's client of the main game server (Game.MainServerCommunications; EO in the letter
/// files): statistics and currency events, purchase reports and receipt checks, login flags,
/// server time, gifts, global scores and the multiplayer battle on the server, and the Facebook
/// session.
/// The client has no transport: it never gets connected. Event reports wait in
/// SharedState.UnsentServerMessagesList
/// for a connection; requests that want an answer get none (server time stays unknown, there are
/// no gifts, sub-modes or server battle, no new version, a receipt check ends with no response
/// code) and score requests fail at once.
/// </summary>
public class MainServerCommunications
{
    /// <summary>
    /// Set when an Open Graph story request finished (KH).
    /// </summary>
    public static bool cag;

    /// <summary>
    /// Separates the fields of one queued event report.
    /// </summary>
    private const string FieldSeparator = "|";

    private readonly Game game;

    private bool connected;

    private bool connecting;

    private bool requestRunning;

    private int responseCode;

    private string responseText = string.Empty;

    private event EventHandler<FO> allCountriesReceived;

    private event EventHandler<GO> allCountriesFailed;

    private event EventHandler<HO> countryReceived;

    private event EventHandler<IO> countryFailed;

    public MainServerCommunications(Game game)
    {
        this.game = game;
    }

    /// <summary>
    /// The Facebook plug-in of the platform; Game sets it at start (QM.PM.das()).
    /// </summary>
    public IFacebookBinding FacebookBinding { get; set; }

    public bool IsConnected
    {
        get { return connected; }
    }

    //////////////////
    // CONNECTION   //
    //////////////////

    /// <summary>
    /// Starts connecting to the server (the splash screen does this once). Without a transport the
    /// attempt stays pending and the client stays disconnected.
    /// </summary>
    public void InvokeConnectToServer()
    {
        if (!connected)
        {
            connecting = true;
        }
    }

    /// <summary>
    /// Drops the connection and any attempt, on pause and before exit.
    /// </summary>
    public void KillClient()
    {
        connected = false;
        connecting = false;
        requestRunning = false;
    }

    /// <summary>
    /// Ends the client before the application quits.
    /// </summary>
    public void Shutdown()
    {
        KillClient();
    }

    //////////////////
    // EVENTS       //
    //////////////////

    /// <summary>
    /// Reports an event: what happened, the action, the item or cause, a detail, the amount
    /// (negative for spending) and the currency code ("g" gold, "d" diamonds). The report is
    /// queued in SharedState and goes out with the next SendPendingStats while connected.
    /// </summary>
    public void SendEvent(string eventName, string action, string subject, string detail, long amount, string currency)
    {
        string message = string.Join(FieldSeparator, new string[] { eventName, action, subject, detail, amount.ToString(), currency });
        game.SharedState.UnsentServerMessagesList.AddLast(message);
    }

    public void C(string eventName, string action, string subject, string detail, int amount, string currency)
    {
        SendEvent(eventName, action, subject, detail, amount, currency);
    }

    public void SendRequest(string eventName, string action, string subject, string detail, long amount, string currency)
    {
        SendEvent(eventName, action, subject, detail, amount, currency);
    }

    public void SaveStatsToDB(string eventName, string action, string subject, string detail, int amount, string currency)
    {
        SendEvent(eventName, action, subject, detail, amount, currency);
    }

    public void QueueModifyCurrency(string eventName, string action, string subject, string detail, int amount, string currency)
    {
        SendEvent(eventName, action, subject, detail, amount, currency);
    }

    /// <summary>
    /// Sends the queued event reports, oldest first, while connected; without a connection they
    /// stay queued.
    /// </summary>
    public void SendPendingStats()
    {
        if (!connected)
        {
            return;
        }
        game.SharedState.UnsentServerMessagesList.Clear();
    }

    /// <summary>
    /// CampaignMap sends the queued reports before it leaves for a battle.
    /// </summary>
    public void K()
    {
        SendPendingStats();
    }

    //////////////////
    // PLAYER DATA  //
    //////////////////

    /// <summary>
    /// Saves the player's social login flags on the server. Needs a connection.
    /// </summary>
    public void SaveLoginFlags()
    {
    }

    public void Q()
    {
        SaveLoginFlags();
    }

    /// <summary>
    /// Saves the player's progress and currencies on the server. Needs a connection.
    /// </summary>
    public void SavePersistence()
    {
    }

    /// <summary>
    /// Sends the device location just found (CampaignMap). Needs a connection.
    /// </summary>
    public void SendDeviceLocation()
    {
    }

    public void O()
    {
        SendDeviceLocation();
    }

    /// <summary>
    /// Tells the server the shop closed, so it pauses its coin packages. Needs a connection.
    /// </summary>
    public void SendPauseCoinsPackages()
    {
    }

    /// <summary>
    /// Whether the server announced a newer version of the game; none without a connection.
    /// </summary>
    public bool dcd()
    {
        return false;
    }

    /// <summary>
    /// The store address of the newer version; empty while none was announced.
    /// </summary>
    public string dcq()
    {
        return string.Empty;
    }

    /// <summary>
    /// Whether the server's time is known.
    /// </summary>
    public bool dbt()
    {
        return false;
    }

    /// <summary>
    /// The server's time now; DateTime.MinValue while it is unknown.
    /// </summary>
    public DateTime dbp()
    {
        return DateTime.MinValue;
    }

    /// <summary>
    /// The gifts the server holds for the player, comma-terminated entries of a currency digit
    /// and an amount; empty while the server sent none.
    /// </summary>
    public string GetUnclaimedGifts()
    {
        return string.Empty;
    }

    //////////////////
    // PURCHASES    //
    //////////////////

    /// <summary>
    /// Passes a store purchase result (status and receipt, as JSON) to the server. Needs a
    /// connection.
    /// </summary>
    public void SetPurchaseResult(string resultJson)
    {
    }

    /// <summary>
    /// Reports a purchase the store completed: player, price, amount, pack, product, both order
    /// ids and the store's signature. Needs a connection.
    /// </summary>
    public void C(int playerId, XP price, int amount, int packIndex, string productId, string orderId, string pendingOrderId, string signature)
    {
    }

    /// <summary>
    /// Asks the server to check a store receipt (NQ). The check runs while dbm() is true; dbn()
    /// then holds the response code and dbr() the response text. Without a connection the check
    /// ends at once with no response code (0).
    /// </summary>
    public void C(string receipt, bool isDebugBuild)
    {
        requestRunning = false;
        responseCode = 0;
        responseText = string.Empty;
    }

    public bool dbm()
    {
        return requestRunning;
    }

    public int dbn()
    {
        return responseCode;
    }

    public string dbr()
    {
        return responseText;
    }

    //////////////////
    // MULTIPLAYER  //
    //////////////////

    /// <summary>
    /// The game modes the server opened for the player, with the players on each side; null
    /// until the server sent them.
    /// </summary>
    public ServerSubModes GetObtainedSubModes()
    {
        return null;
    }

    /// <summary>
    /// The player's battle on the server; null while there is none.
    /// </summary>
    public ServerBattle GetCurrentBattle()
    {
        return null;
    }

    /// <summary>
    /// Leaves the player's battle on the server and on this client. There is none without a
    /// connection.
    /// </summary>
    public void QuitBattleOnServerAndClient()
    {
    }

    /// <summary>
    /// Asks the server whose turn the multiplayer campaign is on. Needs a connection.
    /// </summary>
    public void GetTurnOver()
    {
    }

    /// <summary>
    /// CampaignMap asks for the turn when it switches into multiplayer.
    /// </summary>
    public void D()
    {
        GetTurnOver();
    }

    //////////////////
    // SCORES       //
    //////////////////

    /// <summary>
    /// Asks for the scores of all countries for the side; the answer comes as an FO event, a
    /// failure as a GO event. Without a connection it fails at once.
    /// </summary>
    public void C(ESide side)
    {
        if (allCountriesFailed != null)
        {
            allCountriesFailed(this, new GO(side));
        }
    }

    /// <summary>
    /// Asks for the city scores of one country for the side; the answer comes as an HO event, a
    /// failure as an IO event. Without a connection it fails at once.
    /// </summary>
    public void D(string country, ESide side)
    {
        if (countryFailed != null)
        {
            countryFailed(this, new IO(side, country));
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void add_C(EventHandler<FO> handler)
    {
        allCountriesReceived += handler;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void add_C(EventHandler<GO> handler)
    {
        allCountriesFailed += handler;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void add_C(EventHandler<HO> handler)
    {
        countryReceived += handler;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void add_C(EventHandler<IO> handler)
    {
        countryFailed += handler;
    }

    //////////////////
    // FACEBOOK     //
    //////////////////

    /// <summary>
    /// Whether a Facebook session is open.
    /// </summary>
    public bool IsAuthenticated()
    {
        return FacebookBinding != null && FacebookBinding.IsSessionValid();
    }

    public bool IsFacebookConnected()
    {
        return IsAuthenticated();
    }

    public bool dbx()
    {
        return IsAuthenticated();
    }

    /// <summary>
    /// Logs in to Facebook, then calls back. The callback also runs after a failed login, so it
    /// checks IsAuthenticated itself.
    /// </summary>
    public void Authenticate(Action onDone)
    {
        if (FacebookBinding != null)
        {
            FacebookBinding.Login();
        }
        if (onDone != null)
        {
            onDone();
        }
    }

    public void LoginToFacebook(Action onDone)
    {
        Authenticate(onDone);
    }

    public void C(Action onDone)
    {
        Authenticate(onDone);
    }
}
