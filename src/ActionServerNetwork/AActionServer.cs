/*
 * Builds and parses the text messages exchanged with an action server, and checks whether the
 * network can be reached. ActionServerUDPMessage turns an incoming string into a message, a
 * confirmation or an invalid value, or builds an outgoing one. It splits long bodies into numbered
 * fragments, reassembles them by index and pushes each resend further out. ActionServerTCPRecord
 * frames and unframes byte records made of a control byte, UTF-8 text and a newline. The event
 * args carry parsed batches, timeouts, errors and send failures with their ESide.
 * ActionServerPingSystem caches Unity's reachability, and AliveTestV3 scans local addresses across
 * repeated CheckAlive calls.
 */
using static Global;
using UnityEngine;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Net;
using System.Linq;

namespace ActionServerNetwork
{
	/// <summary>
	/// Carries one batch of received messages. Entry i of vecRawMessages goes with entry i of
	/// vecRawMessageControlBytes, the pairing ActionServerTCPRecord.Parse produces by appending to
	/// both lists in step. The arrays are handed out as stored, not copied.
	/// </summary>
	public sealed class ActionServerReceiveDataEventArgs : System.EventArgs
	{
		private readonly string[] m_vecRawMessages;
		private readonly int[] m_vecRawMessageControlBytes;
		private readonly ESide m_eSide;
		public ActionServerReceiveDataEventArgs(string[] vecRawMessages, int[] vecRawMessageControlBytes, ESide eSide)
		{
			this.m_vecRawMessages = vecRawMessages;
			this.m_vecRawMessageControlBytes = vecRawMessageControlBytes;
			this.m_eSide = eSide;
		}

		public string[] vecRawMessages { get { return this.m_vecRawMessages; } }
		public int[] vecRawMessageControlBytes { get { return this.m_vecRawMessageControlBytes; } }
		public ESide eSide { get { return this.m_eSide; } }
	}
	/// <summary>
	/// Reports a single raw UDP message whose delivery timed out, together with the side it belongs
	/// to.
	/// </summary>
	public sealed class ActionServerUDPTimeOutEventArgs : System.EventArgs
	{
		private readonly string m_rawMessage;
		private readonly ESide m_eSide;
		public ActionServerUDPTimeOutEventArgs(string rawMessage, ESide eSide)
		{
			this.m_rawMessage = rawMessage;
			this.m_eSide = eSide;
		}

		public string rawMessage { get { return this.m_rawMessage; } }
		public ESide eSide { get { return this.m_eSide; } }
    }
	/// <summary>
	/// Combines a single raw message and a parallel pair of message and control-byte arrays, so one
	/// type can describe an error from either the UDP or the TCP path.
	/// </summary>
	public sealed class ActionServerErrorEventArgs : System.EventArgs
	{
		private readonly string m_rawMessage;
		private readonly string[] m_vecRawMessages;
		private readonly int[] m_vecRawMessageControlBytes;
		private readonly ESide m_eSide;
		public ActionServerErrorEventArgs(string rawMessage, string[] vecRawMessages, int[] vecRawMessageControlBytes, ESide eSide)
		{
			this.m_rawMessage = rawMessage;
			this.m_vecRawMessages = vecRawMessages;
			this.m_vecRawMessageControlBytes = vecRawMessageControlBytes;
			this.m_eSide = eSide;
		}

		public string rawMessage { get { return this.m_rawMessage; } }
		public string[] vecRawMessages { get { return this.m_vecRawMessages; } }
		public int[] vecRawMessageControlBytes { get { return this.m_vecRawMessageControlBytes; } }
		public ESide eSide { get { return this.m_eSide; } }
	}
	/// <summary>
	/// Holds the text of the exception raised while sending, the raw message that could not be
	/// sent, and its side.
	/// </summary>
	public sealed class ActionServerCannotSendDataEventArgs : System.EventArgs
	{
		private readonly string m_strExceptionMessage;
		private readonly string m_rawMessage;
		private readonly ESide m_eSide;
		public ActionServerCannotSendDataEventArgs(string strExceptionMessage, string rawMessage, ESide eSide)
		{
			this.m_strExceptionMessage = strExceptionMessage;
			this.m_rawMessage = rawMessage;
			this.m_eSide = eSide;
		}

		public string strExceptionMessage { get { return this.m_strExceptionMessage; } }
		public string rawMessage { get { return this.m_rawMessage; } }
		public ESide eSide { get { return this.m_eSide; } }
	}
    /* has to be final */ public sealed class ActionServerUDPMessage
    {
	    /// <summary>
	    /// MESSAGE is a data message, whole or fragmented, and CONFIRM is an acknowledgement. NO
	    /// marks a string that did not parse; IsValid, IsParsed and IsComplete all return false for
	    /// it.
	    /// </summary>
	    public enum EQueryStringTemplate
	    {
		    MESSAGE, CONFIRM, NO
	    };
	    protected int nRetryCount = 0;
	    protected int m_minimumIndex = 0;
	    protected int m_maximumIndex = 0;
	    /// <summary>
	    /// Assigned by its initializer before any constructor body runs, so the fragmenting
	    /// constructor always splits by the configured size.
	    /// </summary>
	    public int wrapperSize = Consts.ActionServer.UDPWrapperSize;
	    /// <summary>
	    /// Starts at construction time, so a valid message passes IsParsed at once; only OnResend
	    /// moves it forward.
	    /// </summary>
	    protected System.DateTime dtResendTime = System.DateTime.UtcNow;
	    protected EQueryStringTemplate eQueryStringTemplate = EQueryStringTemplate.NO;
	    protected string m_queryString = string.Empty;
	    protected int m_connectionNumber = Consts.ActionServer.UDPDefaultConnectionNumber;
	    /// <summary>
	    /// Fragment text keyed by index, counting from 1. A whole message keeps its body under key
	    /// 1, and a fragment received alone is stored under its own index.
	    /// </summary>
	    protected System.Collections.Generic.Dictionary<int, string> m_dictWrappers = new System.Collections.Generic.Dictionary<int, string>();
	    /// <summary>
	    /// Parses received text of the form query string, dollar, command character, then a header
	    /// and optional body. A string with no dollar, with fewer than two characters after it, or
	    /// with an unknown command character becomes NO and keeps an empty fragment map.
	    /// </summary>
	    public ActionServerUDPMessage(string rawMessage)
	    {
		    this.eQueryStringTemplate = EQueryStringTemplate.NO;
		    this.m_queryString = string.Empty;
		    this.m_connectionNumber = Consts.ActionServer.UDPDefaultConnectionNumber;
		    this.m_dictWrappers = new System.Collections.Generic.Dictionary<int, string>();
		    int nIndexOfDollar = rawMessage.IndexOf(Consts.Character.DOLLAR);
		    if (nIndexOfDollar < 0)
		    {
			    this.eQueryStringTemplate = EQueryStringTemplate.NO;
			    return;
		    }
		    this.m_queryString = rawMessage.Substring(0, nIndexOfDollar);
		    string messageBody = rawMessage.Substring(nIndexOfDollar + 1);
		    // At least the command character and one more character must follow the dollar before
		    // any header is read.
		    if (messageBody.Length < 2)
		    {
			    this.eQueryStringTemplate = EQueryStringTemplate.NO;
			    return;
		    }
		    switch(messageBody[0])
		    {
		    case Consts.Character.UDP_COMMAND_BASIC:
		    {
			    // A message without an opening brace is rejected as NO.
			    int nIndexOfBegin = messageBody.IndexOf(Consts.Character.CURLY_BRACE_BEGIN);
			    // The brace must come after at least one header character, so a brace right after
			    // the command character is rejected as well.
			    if (nIndexOfBegin < 1)
			    {
				    this.eQueryStringTemplate = EQueryStringTemplate.NO;
				    return;
			    }
			    string connectionNumberString = messageBody.Substring(1, nIndexOfBegin - 1);
			    string rawMessageBody = messageBody.Substring(nIndexOfBegin + 1);
			    int nIndexOfColon = connectionNumberString.IndexOf(Consts.Character.COLON);
			    if (nIndexOfColon == -1)
			    {
				    string strIndex = connectionNumberString;
				    // Plain header: for a header of 7 and a body of hello, connection 7 is stored
				    // and hello goes under key 1, raising maximumIndex from 0 to 1. The body is
				    // stored even when the number fails to parse and the template becomes NO.
				    this.eQueryStringTemplate = int.TryParse(strIndex, out this.m_connectionNumber) ? EQueryStringTemplate.MESSAGE : EQueryStringTemplate.NO;
				    this.m_dictWrappers.Add(++this.m_maximumIndex, rawMessageBody);
			    }
			    else
			    {
				    int nIndexOfSlash = connectionNumberString.IndexOf(Consts.Character.SLASH);
				    if (nIndexOfSlash == -1)
				    {
					    this.eQueryStringTemplate = EQueryStringTemplate.NO;
					    return;
				    }
				    // Fragment header number:index/total. For 7:2/5 this gives connection 7,
				    // minimumIndex 2 and maximumIndex 5, and the body is then stored under key 2.
				    string strIndex = connectionNumberString.Substring(0, nIndexOfColon);
				    string strMinimumIndex = connectionNumberString.Substring(nIndexOfColon + 1, nIndexOfSlash - nIndexOfColon - 1);
				    string strMaximumIndex = connectionNumberString.Substring(nIndexOfSlash + 1);
				    bool isConnectionValid = int.TryParse(strIndex, out this.m_connectionNumber);
				    bool isMinValid = int.TryParse(strMinimumIndex, out this.m_minimumIndex);
				    bool isMaxValid = int.TryParse(strMaximumIndex, out this.m_maximumIndex);
				    if (!isConnectionValid || !isMinValid || !isMaxValid)
				    {
					    this.eQueryStringTemplate = EQueryStringTemplate.NO;
					    return;
				    }
				    this.eQueryStringTemplate = EQueryStringTemplate.MESSAGE;
				    this.m_dictWrappers.Add(this.m_minimumIndex, rawMessageBody);
			    }
			    break;
		    }
		    // Confirmations have no brace or body. Either a bare number, or number:min/max
		    // acknowledging a fragment range, as PrintSelf writes them.
		    case Consts.Character.UDP_COMMAND_CONFIRM:
		    {
			    string rawMessageBody = messageBody.Substring(1);
			    int nIndexOfColon = rawMessageBody.IndexOf(Consts.Character.COLON);
			    if (nIndexOfColon == -1)
			    {
				    string strCommandNumber = rawMessageBody;
				    this.eQueryStringTemplate = int.TryParse(strCommandNumber, out this.m_connectionNumber) ? EQueryStringTemplate.CONFIRM : EQueryStringTemplate.NO;
			    }
			    else
			    {
				    int nIndexOfSlash = rawMessageBody.IndexOf(Consts.Character.SLASH);
				    if (nIndexOfSlash == -1)
				    {
					    this.eQueryStringTemplate = EQueryStringTemplate.NO;
					    return;
				    }
				    string strCommandNumber = rawMessageBody.Substring(0, nIndexOfColon);
				    string strMinimumIndex = rawMessageBody.Substring(nIndexOfColon + 1, nIndexOfSlash - nIndexOfColon - 1);
				    string strMaximumIndex = rawMessageBody.Substring(nIndexOfSlash + 1);
				    bool isCommandValid = int.TryParse(strCommandNumber, out this.m_connectionNumber);
				    bool isMinValid = int.TryParse(strMinimumIndex, out this.m_minimumIndex);
				    bool isMaxValid = int.TryParse(strMaximumIndex, out this.m_maximumIndex);
				    this.eQueryStringTemplate = isCommandValid && isMinValid && isMaxValid ? EQueryStringTemplate.CONFIRM : EQueryStringTemplate.NO;
			    }
			    break;
		    }
		    default:
		    {
			    this.eQueryStringTemplate = EQueryStringTemplate.NO;
			    return;
		    }
		    }
	    }
	    /// <summary>
	    /// Builds an outgoing acknowledgement for a whole message. maximumIndex stays 0, so IsLarge
	    /// is false and PrintSelf writes the short form.
	    /// </summary>
	    public ActionServerUDPMessage( string queryString, int connectionNumber )
	    {
		    this.eQueryStringTemplate = EQueryStringTemplate.CONFIRM;
		    this.m_queryString = queryString;
		    this.m_connectionNumber = connectionNumber;
	    }
	    /// <summary>
	    /// Builds an outgoing acknowledgement for fragments. With a maximumIndex above 1 PrintSelf
	    /// writes the number:min/max form.
	    /// </summary>
	    public ActionServerUDPMessage(string queryString, int connectionNumber, int minimumIndex, int maximumIndex)
	    {
		    this.eQueryStringTemplate = EQueryStringTemplate.CONFIRM;
		    this.m_queryString = queryString;
		    this.m_connectionNumber = connectionNumber;
		    this.m_minimumIndex = minimumIndex;
		    this.m_maximumIndex = maximumIndex;
	    }
        /// <summary>
        /// Splits the body into chunks of wrapperSize stored under keys 1..n, leaving maximumIndex
        /// at n. A 10-character body with a size of 4 gives three chunks of 4, 4 and 2 characters.
        /// Because the loop is do-while, an empty body still stores one empty chunk under key 1.
        /// </summary>
        public ActionServerUDPMessage(string queryString, int connectionNumber, string stringToSplit) // Fragments
	    {
		    this.eQueryStringTemplate = EQueryStringTemplate.MESSAGE;
		    this.m_queryString = queryString;
		    this.m_connectionNumber = connectionNumber;
		    do
		    {
			    string wrapper = stringToSplit.Substring(0, System.Math.Min(stringToSplit.Length, this.wrapperSize));
			    stringToSplit = stringToSplit.Substring(wrapper.Length);
			    this.m_dictWrappers.Add(++this.m_maximumIndex, wrapper);
		    }
		    while(stringToSplit.Length > 0);
	    }

	    /// <summary>
	    /// True once a valid message's resend time has come; OnResend pushes that time forward.
	    /// </summary>
	    public bool IsParsed()
	    {
		    if (!this.IsValid())
			    return false;
		    return System.DateTime.UtcNow >= this.dtResendTime;
	    }
	    /// <summary>
	    /// Spacing grows linearly with the retry count: with a multiplier of 2 seconds, the first
	    /// resend waits 2 s and the second 4 s. Fragmented messages use their own multiplier.
	    /// </summary>
	    public void OnResend()
	    {
		    ++this.nRetryCount;
		    float fResendMultiplier = this.IsLarge() ? Consts.ActionServer.UDPResendMultiplierForFragmentedMessages : Consts.ActionServer.UDPResendMultiplierForSmallMessages;
		    this.dtResendTime = System.DateTime.UtcNow + System.TimeSpan.FromSeconds(fResendMultiplier * this.nRetryCount);
	    }

	    public EQueryStringTemplate QueryStringTemplate { get { return this.eQueryStringTemplate; } }
	    public string queryString { get { return this.m_queryString; } }
	    public int connectionNumber { get { return this.m_connectionNumber; } }
	    /// <summary>
	    /// A large message joins keys 1..maximumIndex in index order and silently skips any missing
	    /// index. Any other message reads key 1 directly, so the lookup throws if key 1 is absent,
	    /// for example on a confirmation.
	    /// </summary>
	    public string message
	    {
		    get
			{
				if (this.IsLarge())
				{
				    System.Text.StringBuilder message = new System.Text.StringBuilder();
				    for (int fragmentId = 1; fragmentId <= this.m_maximumIndex; fragmentId += 1)
				    {
					    if (this.m_dictWrappers.ContainsKey(fragmentId))
						    message.Append(this.m_dictWrappers[fragmentId]);
					}
				    return message.ToString();
				}
			    return this.m_dictWrappers[1];
			}
	    }
	    /// <summary>
	    /// Keeps the first copy of each index and ignores repeats, so a retransmitted fragment
	    /// cannot make IsComplete count one index twice.
	    /// </summary>
	    public void AddFragment(int connectionNumber, string fragment)
	    {
		    if (!this.m_dictWrappers.ContainsKey(connectionNumber))
			    this.m_dictWrappers.Add(connectionNumber, fragment);
	    }
	    /// <summary>
	    /// Returns the live key view, so keys must be copied before calling RemoveID in a loop over
	    /// it; removing during enumeration throws.
	    /// </summary>
	    public System.Collections.Generic.Dictionary<int,string>.KeyCollection UnorderedIDs() { return this.m_dictWrappers.Keys; }
	    public void RemoveID(int connectionNumber) { this.m_dictWrappers.Remove(connectionNumber); }
	    public int retryCount { get { return this.nRetryCount; } }
	    public int minimumIndex { get { return this.m_minimumIndex; } }
	    public int maximumIndex { get { return this.m_maximumIndex; } }
	    public bool IsValid() { return this.QueryStringTemplate != EQueryStringTemplate.NO; }
	    /// <summary>
	    /// Only a data message is checked: it counts as complete when the number of stored
	    /// fragments equals maximumIndex, e.g. 5 distinct indexes for a total of 5.
	    /// </summary>
	    public bool IsComplete()
	    {
		    if (!this.IsValid())
			    return false;
		    if (this.QueryStringTemplate != EQueryStringTemplate.MESSAGE)
			    return false;
		    return this.m_dictWrappers.Count == this.maximumIndex;
	    }
	    public bool IsLarge() { return this.m_maximumIndex > 1; }
	    /// <summary>
	    /// True only for a fragmented data message whose map has been emptied, e.g. after RemoveID
	    /// has been called for every index.
	    /// </summary>
	    public bool IsLargeAndComplete()
	    {
		    if (!this.IsLarge() || this.QueryStringTemplate != EQueryStringTemplate.MESSAGE)
			    return false;
		    return this.m_dictWrappers.Count == 0;
	    }
	    /// <summary>
	    /// Writes the message back in the format the parsing constructor reads. Any other template,
	    /// i.e. NO, yields an empty string.
	    /// </summary>
	    public string PrintSelf()
	    {
		    switch (this.eQueryStringTemplate)
			{
		    case EQueryStringTemplate.MESSAGE:
			    // Wire format for a whole message: the query string, the dollar sign, the command
			    // character, the number, one opening brace and the body, as the parser reads it.
			    return string.Format("{0}{1}{2}{3}{4}{5}", this.queryString, Consts.Character.DOLLAR, Consts.Character.UDP_COMMAND_BASIC, this.connectionNumber.ToString(), Consts.Character.CURLY_BRACE_BEGIN, this.message);
		    case EQueryStringTemplate.CONFIRM:
			    if (this.IsLarge()) return string.Format("{0}{1}{2}{3}{4}{5}{6}{7}", this.queryString, Consts.Character.DOLLAR, Consts.Character.UDP_COMMAND_CONFIRM, this.connectionNumber.ToString(), Consts.Character.COLON, this.minimumIndex.ToString(), Consts.Character.SLASH, this.maximumIndex.ToString());
			    return string.Format("{0}{1}{2}{3}", this.queryString, Consts.Character.DOLLAR, Consts.Character.UDP_COMMAND_CONFIRM, this.connectionNumber.ToString());
		    }
		    return string.Empty;
	    }
	    public string GetFragment(int connectionNumber)
	    {
		    if (!this.m_dictWrappers.ContainsKey(connectionNumber))
			    return string.Empty;
		    return this.m_dictWrappers[connectionNumber];
	    }
	    public string PrintFragment(int connectionNumber)
	    {
		    if (!this.m_dictWrappers.ContainsKey(connectionNumber))
			    return string.Empty;
			// One fragment is sent with its own index and the total, e.g. index 2 of 5, followed
			// by a brace and its text: a message command with the number:index/total header.
			return string.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8}{9}", this.queryString, Consts.Character.DOLLAR, Consts.Character.UDP_COMMAND_BASIC, this.connectionNumber.ToString(), Consts.Character.COLON, connectionNumber.ToString(), Consts.Character.SLASH, this.maximumIndex.ToString(), Consts.Character.CURLY_BRACE_BEGIN, this.m_dictWrappers[connectionNumber]);
	    }
    }
    /// <summary>
    /// The session channel beside the UDP messages (ActionServer and the relay): over TCP each
    /// record is one control byte, its text in UTF-8 and a closing newline; the text holds no
    /// newline. The control bytes are the vecRawMessageControlBytes of the event args.
    /// </summary>
    public static class ActionServerTCPRecord
    {
	    public const byte HELLO = 1;	// text: query string, ':' and the client's instance number
	    public const byte WELCOME = 2;	// text: "1" for the first of the two players (the host), else "0"
	    public const byte PING = 3;	// answered by PONG
	    public const byte PONG = 4;
	    public const byte BYE = 5;	// the sender leaves the match
	    public const byte END_OF_RECORD = (byte)'\n';
	    /// <summary>
	    /// The record is two bytes longer than the UTF-8 text: PING with empty text gives the two
	    /// bytes 3 and 10.
	    /// </summary>
	    public static byte[] Print(byte controlByte, string text)
	    {
		    byte[] body = System.Text.Encoding.UTF8.GetBytes(text);
		    byte[] record = new byte[body.Length + 2];
		    record[0] = controlByte;
		    System.Array.Copy(body, 0, record, 1, body.Length);
		    record[record.Length - 1] = ActionServerTCPRecord.END_OF_RECORD;
		    return record;
	    }
	    /// <summary>
	    /// Takes every whole record off the front of the buffer; a partial record stays for the
	    /// next read.
	    /// </summary>
	    public static void Parse(List<byte> buffer, List<string> rawMessages, List<int> controlBytes)
	    {
		    int nEnd;
		    // A record is taken only when a newline is present. The control byte must therefore
		    // never be 10, and the constants above never are.
		    while ((nEnd = buffer.IndexOf(ActionServerTCPRecord.END_OF_RECORD)) >= 0)
		    {
			    // A newline at position 0 is an empty record: it is dropped without adding
			    // anything. A record of only a control byte yields that byte with an empty string.
			    if (nEnd > 0)
			    {
				    controlBytes.Add(buffer[0]);
				    rawMessages.Add(System.Text.Encoding.UTF8.GetString(buffer.GetRange(1, nEnd - 1).ToArray()));
			    }
			    // The newline is removed along with the record, so the next search starts at the
			    // next record.
			    buffer.RemoveRange(0, nEnd + 1);
		    }
	    }
    }
    /// <summary>
    /// Reports connectivity from Unity's reachability flag, not from a network round trip.
    /// </summary>
    public static class ActionServerPingSystem
    {
	    public static bool IsOnline()
	    {
		    // Only local-area reachability counts as online; reachability over a carrier data
		    // network returns false.
		    return ActionServerPingSystem.GetCurrentInternetStatus() == NetworkReachability.ReachableViaLocalAreaNetwork;
	    }
	    private static NetworkReachability internetStatus;
	    /// <summary>
	    /// Starting at float.MinValue makes the first elapsed-time check huge, so the first call
	    /// always reads the real status.
	    /// </summary>
	    private static float fLastAccessTime = float.MinValue;
	    static NetworkReachability GetCurrentInternetStatus()
	    {
		    // The reachability value is refreshed at most once every 5 seconds of real time; calls
		    // in between return the cached value.
		    if (UnityEngine.Time.realtimeSinceStartup - ActionServerPingSystem.fLastAccessTime > 5f)
		    {
			    ActionServerPingSystem.internetStatus = UnityEngine.Application.internetReachability;
			    ActionServerPingSystem.fLastAccessTime = UnityEngine.Time.realtimeSinceStartup;
		    }
		    return ActionServerPingSystem.internetStatus;
	    }
	    /// <summary>
	    /// When offline, shows the localized error text to the player before returning false.
	    /// </summary>
	    public static bool IsConnected(Game game)
	    {
		    if (!ActionServerPingSystem.IsOnline())
		    {
			    Game.Wrappers.ShowMessage(game.SharedState.Texts.Get("TEXT_ERROR_CONNECT_AND_TRY_AGUIN"));
			    return false;
		    }
		    return true;
	    }
	    // The online gate the store, Twitter and server actions check: LO.C(game) in the letter
	    // files, Connectivity.IsThereInternetConnectionAvailable and SocialNetworks.IsAvailable in
	    // the readable ones.
	    public static bool C(Game game)
	    {
		    return IsConnected(game);
	    }
	    public static bool IsThereInternetConnectionAvailable(Game game)
	    {
		    return IsConnected(game);
	    }
	    public static bool IsAvailable(Game game)
	    {
		    return IsConnected(game);
	    }
    }
    public static class ActionServerManualPingSystem
    {
	    /// <summary>
	    /// The last IPv4 address in the host's list wins. With no IPv4 address an empty string
	    /// comes back.
	    /// </summary>
	    public static string GetLocalIPAddress()
	    {
	        string strLocalIPAddress = string.Empty;
	        System.Net.IPHostEntry host = System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName());
	        foreach (System.Net.IPAddress ip in host.AddressList)
	        {
	            if (ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
	            {
	                strLocalIPAddress = ip.ToString();
	            }
	        }
	        return strLocalIPAddress;
	    }
	    /// <summary>
	    /// Usage: call GeneratePing once, then call CheckAlive repeatedly until it returns a
	    /// non-empty address.
	    /// </summary>
	    public sealed class AliveTestV3
	    {
		    protected string strAcceptedServerAddress = string.Empty;
		    protected readonly System.Collections.Generic.Dictionary<string, UnityEngine.Ping> m_dictPings = new System.Collections.Generic.Dictionary<string, UnityEngine.Ping>();
		    protected readonly System.Collections.Generic.Dictionary<string, System.Net.Sockets.TcpClient> m_dictConnectedClients = new System.Collections.Generic.Dictionary<string, System.Net.Sockets.TcpClient>();
		    public AliveTestV3() {}
		    /// <summary>
		    /// Keeps the first two octets of the local address and pings 21 third-octet values
		    /// (100..200 in steps of 5) times 31 fourth-octet values (46..196), 651 addresses in
		    /// all. Calling it again while earlier pings are still stored makes Dictionary.Add
		    /// throw on the repeated key.
		    /// </summary>
		    public void GeneratePing()
		    {
			    string strLocalIPAddress = ActionServerManualPingSystem.GetLocalIPAddress();
			    string[] vecIPArray = strLocalIPAddress.Split('.');
			    // An empty local address splits into a single element, so nothing is pinged.
			    if (vecIPArray.Length < 4)
				    return;
			    string sourceIPAddress = vecIPArray[0] + '.' + vecIPArray[1] + '.';
			    const int ipSubnetSecondToLastMax = 200;
			    const int ipSubnetLastMax = 200; 
			    const int ipSubnetSize = 5;
			    for (int ipSubnetSecondToLast = 100; ipSubnetSecondToLast <= ipSubnetSecondToLastMax; ipSubnetSecondToLast += ipSubnetSize)
			    {
				    for (int ipSubnetLast = 46; ipSubnetLast <= ipSubnetLastMax; ipSubnetLast += ipSubnetSize)
				    {
					    string strPingAddress = sourceIPAddress + ipSubnetSecondToLast.ToString() + '.' + ipSubnetLast.ToString();
					    Debug.Log ("Pinging " + strPingAddress);
					    UnityEngine.Ping ping = new UnityEngine.Ping(strPingAddress);
					    this.m_dictPings.Add(strPingAddress, ping);
				    }
			    }
		    }
		    /// <summary>
		    /// Each call checks the pings that have finished since the last call and opens an
		    /// asynchronous TCP connect to port 80 for each one, whether or not the ping got a
		    /// reply. Finished pings are removed only after the loop, because the dictionary cannot
		    /// change while it is enumerated.
		    /// </summary>
		    public string CheckAlive()
		    {
			    System.Collections.Generic.List<string> vecRemoveIPAddress = new System.Collections.Generic.List<string>();
			    foreach (System.Collections.Generic.KeyValuePair<string, UnityEngine.Ping> kvp in this.m_dictPings)
			    {
				    if (!kvp.Value.isDone)
					    continue;
				    string strPingAddress = kvp.Key;
				    vecRemoveIPAddress.Add(strPingAddress);
				    Debug.Log($"Checking is done at {kvp.Value.time} for {strPingAddress}");
				    // The callback swallows connect failures. Success is therefore observed only
				    // through Connected on a later call.
				    TcpClient tcpClient = new TcpClient();
				    tcpClient.BeginConnect(strPingAddress, 80, ar =>
				    {
					    try
					    {
						    tcpClient.EndConnect(ar);
					    }
					    catch (System.Exception)
					    {
						    return;
					    }
					    Debug.Log ("Connected");
				    }, tcpClient);
				    this.m_dictConnectedClients.Add(strPingAddress, tcpClient);
			    }
			    foreach (string strRemoveIPAddress in vecRemoveIPAddress)
			    {
				    this.m_dictPings.Remove(strRemoveIPAddress);
			    }
			    // The first connected client found is kept; once chosen, the address is returned
			    // on every later call.
			    if (strAcceptedServerAddress.Length <= 0)
			    {
				    foreach (System.Collections.Generic.KeyValuePair<string, TcpClient> kvp in this.m_dictConnectedClients)
				    {
					    if (!kvp.Value.Connected)
						    continue;
					    strAcceptedServerAddress = kvp.Key;
					    break;
				    }
			    }
			    // Once an address has been accepted, every probe client is closed and forgotten,
			    // including the connected one.
			    if (strAcceptedServerAddress.Length > 0)
			    {
				    foreach (System.Collections.Generic.KeyValuePair<string, TcpClient> kvp in this.m_dictConnectedClients)
				    {
					    kvp.Value.Close();
				    }
				    this.m_dictConnectedClients.Clear();
			    }
			    return strAcceptedServerAddress;
		    }
	    };
    };
}
