// Stand-in for the poker game server: answers the client's commands with no game logic of its own.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public class Server
    {
        // The fields of PanPokerDbStructure, in order.
        static readonly string[] Fields =
        {
            "Command", "SubCommand", "Game_cd", "Table_cd", "User_cd", "Handle", "PlayerAction", "PlayerActionAmount",
            "PlayerBalance", "NextPlayerMinBet", "PotAmount", "Card", "CardNUmber", "Small_Blind", "Big_Blind",
            "Button_Pos", "Flop_Card_1", "Flop_Card_2", "Flop_Card_3", "Turn", "River", "Player_Pos", "MaxTablePlayers",
            "PlayerMaxTimetoAct", "Player_Bet_Total_Amt", "Big_Blind_Pos", "Small_Blind_Pos", "Binary_Data",
            "Binary_Data_Length", "Command_Date_Time", "Command_Sequential", "Avatar"
        };
        static readonly string Empty_Data = Convert.ToBase64String(new byte[1024]);

        class Client
        {
            public TcpClient Tcp;
            public StreamWriter Writer;
            public string Name, Table = "", User = "", Avatar = "";
            public int Seat, Max = 6;
            public decimal Stack;
        }

        readonly object gate = new object();
        readonly List<Client> clients = new List<Client>();
        readonly Dictionary<string, decimal> balances = new Dictionary<string, decimal>();
        TcpListener listener;

        public void Start(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("listening on port " + port);
            new Thread(Accept_Loop) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Stop();
            lock (gate)
            {
                clients.ForEach(c => c.Tcp.Close());
                clients.Clear();
            }
        }

        // Same as a line typed on standard input: CMD Field=value Field="value with spaces" ...
        public void Send_Line(string typedLine)
        {
            var words = typedLine.Trim().Split(' ');
            if (words[0] == "")
            {
                return;
            }
            var kv = Regex.Matches(typedLine, "(\\w+)=(?:\"([^\"]*)\"|(\\S*))")
                .SelectMany(m => new[] { m.Groups[1].Value, m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value }).ToArray();
            Console.WriteLine("typed " + words[0]);
            lock (gate)
            {
                clients.ForEach(c => Send(c, words[0], kv));
            }
        }

        void Accept_Loop()
        {
            try
            {
                while (true)
                {
                    var tcp = listener.AcceptTcpClient();
                    var c = new Client { Tcp = tcp, Name = tcp.Client.RemoteEndPoint.ToString(), Writer = new StreamWriter(tcp.GetStream(), new UTF8Encoding(false)) };
                    lock (gate)
                    {
                        clients.Add(c);
                    }
                    Console.WriteLine("connected " + c.Name);
                    new Thread(() => Read_Loop(c)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException)
            {
            }
        }

        void Read_Loop(Client c)
        {
            try
            {
                var reader = new StreamReader(c.Tcp.GetStream(), Encoding.UTF8);
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    var m = JObject.Parse(line);
                    lock (gate)
                    {
                        Handle(c, m);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("read from " + c.Name + " ended: " + e.Message);
            }
            lock (gate)
            {
                if (clients.Remove(c))
                {
                    Console.WriteLine("disconnected " + c.Name);
                    Leave(c);
                    c.Tcp.Close();
                }
            }
        }

        static string F(JObject m, string name)
        {
            var t = m[name];
            var s = t is JArray a ? string.Concat(a.Select(x => (string)x)) : t?.Type == JTokenType.String ? (string)t : "";
            return s.Replace("\0", "").Trim();
        }

        static string Amt(decimal d) => d.ToString("0.00", CultureInfo.InvariantCulture);

        void Handle(Client c, JObject m)
        {
            var cmd = F(m, "Command");
            Console.WriteLine("received " + cmd + " from " + c.Name);
            if (int.TryParse(F(m, "MaxTablePlayers"), out var max))
            {
                c.Max = max;
            }
            var max_s = c.Max.ToString();
            switch (cmd)
            {
                case "REGPL":
                    c.Table = F(m, "Table_cd");
                    c.User = F(m, "User_cd");
                    c.Avatar = F(m, "Avatar");
                    c.Name = c.User;
                    Send(c, "STASIT", "SubCommand", "OK");
                    foreach (var p in Seated(c))
                    {
                        Send(c, "SHWNE", "Player_Pos", p.Seat.ToString(), "User_cd", p.User, "Avatar", p.Avatar, "PlayerBalance", Amt(p.Stack));
                    }
                    break;
                case "PRTEC":
                    int.TryParse(F(m, "Player_Pos"), out var seat);
                    if (seat < 1 || seat > c.Max || Seated(c).Any(p => p.Seat == seat))
                    {
                        Send(c, "STASIT", "SubCommand", "ER");
                        break;
                    }
                    c.Seat = seat;
                    Send(c, "STASIT", "SubCommand", "OK");
                    Send(c, "CLRPLY");
                    To_Table(c, true, "USRST", "User_cd", c.User, "Avatar", c.Avatar, "Player_Pos", seat.ToString(), "MaxTablePlayers", max_s, "PlayerBalance", Amt(c.Stack));
                    Send_Seats(c, max_s, Seated(c).Where(p => p != c));
                    break;
                case "UTONEW":
                    Send_Seats(c, max_s, Seated(c));
                    break;
                case "GUSRBL":
                    Send(c, "GUSRBL", "PlayerBalance", Amt(Balance(c)));
                    break;
                case "ADDFO":
                    var amount = decimal.Parse(F(m, "PlayerBalance"), CultureInfo.InvariantCulture);
                    balances[c.User] = Balance(c) - amount;
                    c.Stack += amount;
                    Send(c, "ADDFO");
                    To_Table(c, true, "UPDPB", "Player_Pos", c.Seat.ToString(), "MaxTablePlayers", max_s, "PlayerBalance", Amt(c.Stack));
                    break;
                case "HRTBT":
                    Send(c, "HRTBT");
                    break;
                case "CHATT":
                    To_Table(c, true, "CHATT", "SubCommand", F(m, "SubCommand"), "Avatar", F(m, "Avatar"), "User_cd", c.User, "Binary_Data", (string)m["Binary_Data"]);
                    break;
                case "PACTI":
                    To_Table(c, true, "PLACT", "PlayerAction", F(m, "SubCommand"), "PlayerActionAmount", F(m, "PlayerActionAmount"),
                        "Player_Bet_Total_Amt", F(m, "Player_Bet_Total_Amt"), "Player_Pos", c.Seat.ToString(), "MaxTablePlayers", max_s, "PlayerBalance", Amt(c.Stack));
                    To_Table(c, true, "STPTUR");
                    break;
                case "ADDAV":
                    c.Avatar = F(m, "Avatar");
                    To_Table(c, false, "SHWAV", "Avatar", c.Avatar, "Player_Pos", c.Seat.ToString(), "MaxTablePlayers", max_s);
                    break;
                case "EXTBL":
                    Leave(c);
                    break;
            }
        }

        decimal Balance(Client c) => balances.TryGetValue(c.User, out var b) ? b : 1000m;

        IEnumerable<Client> Seated(Client c) => clients.Where(p => p.Table == c.Table && p.Seat > 0).ToList();

        void Leave(Client c)
        {
            if (c.Seat > 0)
            {
                To_Table(c, false, "CLSIT", "Player_Pos", c.Seat.ToString(), "MaxTablePlayers", c.Max.ToString());
                c.Seat = 0;
            }
        }

        // A USRST to c for each of players.
        void Send_Seats(Client c, string max_s, IEnumerable<Client> players)
        {
            foreach (var p in players)
            {
                Send(c, "USRST", "User_cd", p.User, "Avatar", p.Avatar, "Player_Pos", p.Seat.ToString(), "MaxTablePlayers", max_s, "PlayerBalance", Amt(p.Stack));
            }
        }

        // To the table of c; a client not seated gets no seat-relative command and "Lobby" in the others with a seat.
        void To_Table(Client c, bool withSender, string cmd, params string[] kv)
        {
            foreach (var x in clients.Where(x => x.Table == c.Table && (withSender || x != c)).ToList())
            {
                if (x.Seat > 0 || !kv.Contains("Player_Pos"))
                {
                    Send(x, cmd, kv);
                }
                else if (cmd != "USRST" && cmd != "SHWAV")
                {
                    Send(x, cmd, kv.Concat(new[] { "SubCommand", "Lobby" }).ToArray());
                }
            }
        }

        void Send(Client c, string cmd, params string[] kv)
        {
            var v = new Dictionary<string, string> { ["Command"] = cmd };
            for (int i = 0; i + 1 < kv.Length; i += 2)
            {
                v[kv[i]] = kv[i + 1];
            }
            var o = new JObject();
            foreach (var f in Fields)
            {
                v.TryGetValue(f, out var s);
                o[f] = f == "Binary_Data" ? new JValue(s ?? Empty_Data) : new JArray((s ?? "").Select(ch => ch.ToString()));
            }
            try
            {
                c.Writer.Write(o.ToString(Formatting.None) + "\n");
                c.Writer.Flush();
                Console.WriteLine("sent " + cmd + (v.TryGetValue("SubCommand", out var sub) ? " " + sub : "") + " to " + c.Name);
            }
            catch (Exception e)
            {
                Console.WriteLine("send " + cmd + " to " + c.Name + " failed: " + e.Message);
            }
        }
    }
}
