// Stand-in for the game's relay/action server: the host the game's ActionServer (src/ActionServer.cs)
// connects to in a multiplayer battle. It listens on 127.0.0.1 only, takes each player's TCP session
// (ActionServerTCPRecord: hello, welcome, ping, pong, bye) and UDP datagrams in the framing of
// src/ActionServerNetwork/AActionServer.cs (ActionServerUDPMessage), confirms every message and
// fragment, and on every frame tick sends both players one message: the frame marker followed by
// the action batches that came in since the last tick, joined by the separator (each batch goes
// to both sides, the sender included, so both replay it on the same frame). Frames start once both
// players' first batches (their rules) are in, so both get them on the same frame, and advance only
// while both players are connected. Either player leaving ends the match.
// Only what the relay needs of the framing is written again here; nothing of the game is referenced.
//
// Usage: dotnet run --project stubs/Relay -- --separator TEXT [--tcp PORT] [--udp PORT]
//            [--frame-ms MS] [--marker TEXT] [--wrapper-size N] [--seconds N]
// Each option may also come from the environment: ACTION_SERVER_TCP_PORT, ACTION_SERVER_UDP_PORT
// (the ones the game reads), RELAY_FRAME_MS, RELAY_FRAME_MARKER, RELAY_SEPARATOR,
// RELAY_WRAPPER_SIZE (the game's client splits its own messages by it too, with the same default:
// Consts.ActionServer.UDPWrapperSize), RELAY_SECONDS. A port of 0 (the default) lets the system choose; the chosen
// ports are printed as the lines to export for the game. The frame marker's prefix and the batch
// separator are the game's own texts (PO's frame prefix and PO.ccd, kept in its hidden string
// table): the relay has no value of its own for them. Without --marker no frame marker is sent and
// playback does not advance; without --separator the relay does not start.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Relay
{
    // The framing characters (Global.Consts.Character in the game).
    static class Framing
    {
        public const char Dollar = '$';
        public const char Message = '#';
        public const char Confirm = '[';
        public const char Brace = '{';
        public const char Colon = ':';
        public const char Slash = '/';

        public const byte Hello = 1;
        public const byte Welcome = 2;
        public const byte Ping = 3;
        public const byte Pong = 4;
        public const byte Bye = 5;
        public const byte EndOfRecord = (byte)'\n';

        public const string Query = "relay";

        public static string PrintMessage(int number, string text)
        {
            return Query + Dollar + Message + number + Brace + text;
        }

        public static string PrintFragment(int number, int index, int total, string text)
        {
            return Query + Dollar + Message + number + Colon + index + Slash + total + Brace + text;
        }

        public static string PrintConfirm(int number)
        {
            return Query + Dollar + Confirm + number;
        }

        public static string PrintConfirm(int number, int index, int total)
        {
            return Query + Dollar + Confirm + number + Colon + index + Slash + total;
        }

        public static byte[] PrintRecord(byte control, string text)
        {
            byte[] body = Encoding.UTF8.GetBytes(text);
            byte[] record = new byte[body.Length + 2];
            record[0] = control;
            Array.Copy(body, 0, record, 1, body.Length);
            record[record.Length - 1] = EndOfRecord;
            return record;
        }
    }

    // One datagram read: "query$#number{text", "query$#number:index/total{text",
    // "query$[number" or "query$[number:index/total".
    sealed class Datagram
    {
        public string Query;
        public char Command;
        public int Number;
        public int Index;
        public int Total;
        public string Text;

        public static Datagram Parse(string raw)
        {
            int dollar = raw.IndexOf(Framing.Dollar);
            if (dollar < 0 || raw.Length - dollar < 3)
            {
                return null;
            }
            Datagram d = new Datagram();
            d.Query = raw.Substring(0, dollar);
            d.Command = raw[dollar + 1];
            string rest = raw.Substring(dollar + 2);
            string header = rest;
            if (d.Command == Framing.Message)
            {
                int brace = rest.IndexOf(Framing.Brace);
                if (brace < 0)
                {
                    return null;
                }
                header = rest.Substring(0, brace);
                d.Text = rest.Substring(brace + 1);
            }
            else if (d.Command != Framing.Confirm)
            {
                return null;
            }
            int colon = header.IndexOf(Framing.Colon);
            if (colon < 0)
            {
                d.Index = 1;
                d.Total = 1;
                return int.TryParse(header, out d.Number) ? d : null;
            }
            int slash = header.IndexOf(Framing.Slash);
            if (slash < colon)
            {
                return null;
            }
            bool ok = int.TryParse(header.Substring(0, colon), out d.Number)
                && int.TryParse(header.Substring(colon + 1, slash - colon - 1), out d.Index)
                && int.TryParse(header.Substring(slash + 1), out d.Total);
            return ok ? d : null;
        }
    }

    // A message to one player, kept until every fragment is confirmed.
    sealed class Outgoing
    {
        public int Number;
        public Dictionary<int, string> Fragments = new Dictionary<int, string>();
        public int Total;
        public DateTime Due = DateTime.MinValue;
    }

    sealed class Player
    {
        public string Side;
        public string Instance;
        public TcpClient Tcp;
        public readonly List<byte> Buffer = new List<byte>();
        public IPEndPoint Udp;
        public readonly HashSet<int> Delivered = new HashSet<int>();
        public readonly Dictionary<int, Dictionary<int, string>> Partial = new Dictionary<int, Dictionary<int, string>>();
        public readonly Dictionary<int, Outgoing> Unconfirmed = new Dictionary<int, Outgoing>();
        public int LastNumber;
        public bool SentFirstBatch;
        public bool Connected { get { return Tcp != null && Udp != null; } }
    }

    static class Program
    {
        static readonly Dictionary<string, Player> players = new Dictionary<string, Player>();
        static readonly List<TcpClient> unnamed = new List<TcpClient>();
        static readonly Dictionary<TcpClient, List<byte>> unnamedBuffers = new Dictionary<TcpClient, List<byte>>();
        static readonly List<string> batches = new List<string>();
        static UdpClient udp;
        static int frame;
        static string hostSide;
        static string marker;
        static string separator;
        static int wrapperSize;
        static readonly TimeSpan resendDelay = TimeSpan.FromMilliseconds(500);

        static string Option(string[] args, string name, string variable, string fallback)
        {
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == name)
                {
                    return args[i + 1];
                }
            }
            string value = Environment.GetEnvironmentVariable(variable);
            return string.IsNullOrEmpty(value) ? fallback : value;
        }

        static int Main(string[] args)
        {
            int tcpPort = int.Parse(Option(args, "--tcp", "ACTION_SERVER_TCP_PORT", "0"));
            int udpPort = int.Parse(Option(args, "--udp", "ACTION_SERVER_UDP_PORT", "0"));
            int frameMs = int.Parse(Option(args, "--frame-ms", "RELAY_FRAME_MS", "100"));
            marker = Option(args, "--marker", "RELAY_FRAME_MARKER", null);
            separator = Option(args, "--separator", "RELAY_SEPARATOR", null);
            if (separator == null)
            {
                Console.Error.WriteLine("--separator TEXT (or RELAY_SEPARATOR) is required");
                return 2;
            }
            wrapperSize = int.Parse(Option(args, "--wrapper-size", "RELAY_WRAPPER_SIZE", "1000"));
            double seconds = double.Parse(Option(args, "--seconds", "RELAY_SECONDS", "0"), System.Globalization.CultureInfo.InvariantCulture);

            TcpListener listener = new TcpListener(IPAddress.Loopback, tcpPort);
            listener.Start();
            udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, udpPort));
            // A datagram to a closed client port must not end the receive loop (Windows reports it).
            Console.WriteLine("export ACTION_SERVER_ADDRESS=127.0.0.1");
            Console.WriteLine("export ACTION_SERVER_TCP_PORT=" + ((IPEndPoint)listener.LocalEndpoint).Port);
            Console.WriteLine("export ACTION_SERVER_UDP_PORT=" + ((IPEndPoint)udp.Client.LocalEndPoint).Port);
            if (marker == null)
            {
                Console.WriteLine("# no --marker: frames are counted but no frame marker is sent");
            }
            Console.Out.Flush();

            DateTime start = DateTime.UtcNow;
            DateTime nextFrame = DateTime.UtcNow;
            while (seconds <= 0 || (DateTime.UtcNow - start).TotalSeconds < seconds)
            {
                while (listener.Pending())
                {
                    TcpClient client = listener.AcceptTcpClient();
                    client.NoDelay = true;
                    unnamed.Add(client);
                    unnamedBuffers[client] = new List<byte>();
                }
                ReadSessions();
                ReadDatagrams();
                if (DateTime.UtcNow >= nextFrame)
                {
                    nextFrame = DateTime.UtcNow.AddMilliseconds(frameMs);
                    Tick();
                }
                Resend();
                Thread.Sleep(2);
            }
            listener.Stop();
            udp.Close();
            return 0;
        }

        static void Log(string text)
        {
            Console.WriteLine(DateTime.UtcNow.ToString("HH:mm:ss.fff") + " " + text);
            Console.Out.Flush();
        }

        // Whole records off the front of a buffer.
        static List<KeyValuePair<byte, string>> TakeRecords(TcpClient client, List<byte> buffer, out bool closed)
        {
            List<KeyValuePair<byte, string>> records = new List<KeyValuePair<byte, string>>();
            closed = false;
            try
            {
                Socket socket = client.Client;
                if (socket.Poll(0, SelectMode.SelectRead) && socket.Available == 0)
                {
                    closed = true;
                }
                while (!closed && socket.Available > 0)
                {
                    byte[] data = new byte[socket.Available];
                    int count = socket.Receive(data);
                    for (int i = 0; i < count; i++)
                    {
                        buffer.Add(data[i]);
                    }
                }
            }
            catch (Exception)
            {
                closed = true;
            }
            int end;
            while ((end = buffer.IndexOf(Framing.EndOfRecord)) >= 0)
            {
                if (end > 0)
                {
                    records.Add(new KeyValuePair<byte, string>(buffer[0], Encoding.UTF8.GetString(buffer.GetRange(1, end - 1).ToArray())));
                }
                buffer.RemoveRange(0, end + 1);
            }
            return records;
        }

        static void SendRecord(TcpClient client, byte control, string text)
        {
            try
            {
                byte[] record = Framing.PrintRecord(control, text);
                client.GetStream().Write(record, 0, record.Length);
            }
            catch (Exception)
            {
            }
        }

        static void ReadSessions()
        {
            foreach (TcpClient client in unnamed.ToArray())
            {
                bool closed;
                foreach (KeyValuePair<byte, string> record in TakeRecords(client, unnamedBuffers[client], out closed))
                {
                    if (record.Key == Framing.Hello && unnamed.Contains(client))
                    {
                        unnamed.Remove(client);
                        unnamedBuffers.Remove(client);
                        Join(client, record.Value);
                    }
                }
                if (closed && unnamed.Contains(client))
                {
                    unnamed.Remove(client);
                    unnamedBuffers.Remove(client);
                    client.Close();
                }
            }
            foreach (Player player in new List<Player>(players.Values))
            {
                if (player.Tcp == null)
                {
                    continue;
                }
                bool closed;
                foreach (KeyValuePair<byte, string> record in TakeRecords(player.Tcp, player.Buffer, out closed))
                {
                    if (record.Key == Framing.Ping)
                    {
                        SendRecord(player.Tcp, Framing.Pong, string.Empty);
                    }
                    else if (record.Key == Framing.Bye)
                    {
                        Leave(player);
                        closed = false;
                        break;
                    }
                }
                if (closed)
                {
                    // Lost: the player may come back with the same instance; frames wait.
                    Log(player.Side + " lost its session");
                    player.Tcp.Close();
                    player.Tcp = null;
                    player.Buffer.Clear();
                }
            }
        }

        // "Side:instance". The same instance coming back is a reconnect and keeps its state; a new
        // one is a new player on that side.
        static void Join(TcpClient client, string hello)
        {
            int colon = hello.LastIndexOf(Framing.Colon);
            string side = colon < 0 ? hello : hello.Substring(0, colon);
            string instance = colon < 0 ? string.Empty : hello.Substring(colon + 1);
            Player player;
            if (!players.TryGetValue(side, out player) || player.Instance != instance)
            {
                if (player != null && player.Tcp != null)
                {
                    player.Tcp.Close();
                }
                player = new Player();
                player.Side = side;
                player.Instance = instance;
                players[side] = player;
                Log(side + " joined");
            }
            else
            {
                if (player.Tcp != null)
                {
                    player.Tcp.Close();
                }
                Log(side + " came back");
            }
            player.Tcp = client;
            if (hostSide == null)
            {
                hostSide = side;
            }
            SendRecord(client, Framing.Welcome, hostSide == side ? "1" : "0");
        }

        // The match ends: the other player's session is closed with a bye, and the next players
        // start a new match.
        static void Leave(Player player)
        {
            Log(player.Side + " left");
            foreach (Player other in players.Values)
            {
                if (other != player && other.Tcp != null)
                {
                    SendRecord(other.Tcp, Framing.Bye, string.Empty);
                }
                if (other.Tcp != null)
                {
                    other.Tcp.Close();
                    other.Tcp = null;
                }
            }
            players.Clear();
            frame = 0;
            batches.Clear();
            hostSide = null;
        }

        static void SendDatagram(Player player, string raw)
        {
            if (player.Udp == null)
            {
                return;
            }
            byte[] data = Encoding.UTF8.GetBytes(raw);
            try
            {
                udp.Send(data, data.Length, player.Udp);
            }
            catch (SocketException)
            {
            }
        }

        static void ReadDatagrams()
        {
            while (udp.Available > 0)
            {
                IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                byte[] data;
                try
                {
                    data = udp.Receive(ref from);
                }
                catch (SocketException)
                {
                    continue;
                }
                Datagram d = Datagram.Parse(Encoding.UTF8.GetString(data));
                Player player;
                if (d == null || !players.TryGetValue(d.Query, out player))
                {
                    continue;
                }
                player.Udp = from;
                if (d.Command == Framing.Confirm)
                {
                    Outgoing sent;
                    if (player.Unconfirmed.TryGetValue(d.Number, out sent))
                    {
                        sent.Fragments.Remove(d.Index);
                        if (sent.Fragments.Count == 0)
                        {
                            player.Unconfirmed.Remove(d.Number);
                        }
                    }
                    continue;
                }
                if (d.Total > 1)
                {
                    SendDatagram(player, Framing.PrintConfirm(d.Number, d.Index, d.Total));
                }
                else
                {
                    SendDatagram(player, Framing.PrintConfirm(d.Number));
                }
                if (player.Delivered.Contains(d.Number))
                {
                    continue;
                }
                string text = d.Text;
                if (d.Total > 1)
                {
                    Dictionary<int, string> parts;
                    if (!player.Partial.TryGetValue(d.Number, out parts))
                    {
                        parts = new Dictionary<int, string>();
                        player.Partial[d.Number] = parts;
                    }
                    if (!parts.ContainsKey(d.Index))
                    {
                        parts[d.Index] = d.Text;
                    }
                    if (parts.Count < d.Total)
                    {
                        continue;
                    }
                    StringBuilder whole = new StringBuilder();
                    for (int i = 1; i <= d.Total; i++)
                    {
                        string part;
                        if (parts.TryGetValue(i, out part))
                        {
                            whole.Append(part);
                        }
                    }
                    player.Partial.Remove(d.Number);
                    text = whole.ToString();
                }
                player.Delivered.Add(d.Number);
                if (text.Length > 0)
                {
                    player.SentFirstBatch = true;
                    batches.Add(text);
                    Log(player.Side + " sent " + text.Length + " characters");
                }
            }
        }

        // One frame: both players get the marker and the batches waiting in one message, in the same
        // order.
        static void Tick()
        {
            if (players.Count < 2)
            {
                return;
            }
            foreach (Player player in players.Values)
            {
                if (!player.Connected || !player.SentFirstBatch)
                {
                    return;
                }
            }
            frame++;
            List<string> texts = new List<string>();
            if (marker != null)
            {
                texts.Add(marker + frame);
            }
            texts.AddRange(batches);
            batches.Clear();
            if (texts.Count == 0)
            {
                return;
            }
            foreach (Player player in players.Values)
            {
                Queue(player, string.Join(separator, texts));
            }
        }

        static void Queue(Player player, string text)
        {
            Outgoing message = new Outgoing();
            message.Number = ++player.LastNumber;
            int index = 0;
            do
            {
                string part = text.Substring(0, Math.Min(text.Length, wrapperSize));
                text = text.Substring(part.Length);
                message.Fragments.Add(++index, part);
            }
            while (text.Length > 0);
            message.Total = index;
            player.Unconfirmed.Add(message.Number, message);
        }

        static void Resend()
        {
            DateTime now = DateTime.UtcNow;
            foreach (Player player in players.Values)
            {
                if (player.Udp == null)
                {
                    continue;
                }
                List<int> numbers = new List<int>(player.Unconfirmed.Keys);
                numbers.Sort();
                foreach (int number in numbers)
                {
                    Outgoing message = player.Unconfirmed[number];
                    if (now < message.Due)
                    {
                        continue;
                    }
                    message.Due = now + resendDelay;
                    foreach (KeyValuePair<int, string> part in message.Fragments)
                    {
                        SendDatagram(player, message.Total > 1
                            ? Framing.PrintFragment(number, part.Key, message.Total, part.Value)
                            : Framing.PrintMessage(number, part.Value));
                    }
                }
            }
        }
    }
}
