/*
 * Exercises the client side of the game link. Command_Pull is used as a queue of
 * PanPokerDbStructure records, and SetCommandValues builds those records by copying each text
 * argument into a fixed-width, space-padded char field. ComunicationLayer sends records over TCP
 * and feeds the lines it receives back into the same queue. The last test plays the server itself
 * with a TcpListener on a free loopback port, so it needs no running game server.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using DaldeLia;
using Xunit;

namespace DaldeLia.Tests
{
    public class GameLinkTests
    {
        /// <summary>
        /// Fields are space-padded char arrays, so trimming gives back the value, e.g. "PACTI "
        /// becomes "PACTI".
        /// </summary>
        private static string Text(char[] Field)
        {
            return new string(Field).Trim();
        }

        [Fact]
        public void Queue_Peeks_Finds_And_Removes_That_Record()
        {
            Command_Pull Pull = new Command_Pull(1, 2, "U1");
            Pull.Enqueue_Command("SHWNE");
            Pull.Enqueue_Command("HRTBT");
            // Getting the first record only peeks: a second call gives the very same object, and
            // the queue keeps the order of Enqueue_Command.
            PanPokerDbStructure First = Pull.Get_First_Command_Struct();

            Assert.Equal("SHWNE", Text(First.Command));
            Assert.Same(First, Pull.Get_First_Command_Struct());
            // Looking up by command name skips any records ahead of the match; a name that is not
            // queued gives null.
            PanPokerDbStructure Heartbeat = Pull.Get_First_Command_By_Descr("HRTBT");
            Assert.Equal("HRTBT", Text(Heartbeat.Command));
            Assert.Null(Pull.Get_First_Command_By_Descr("CHATT"));

            // A newly built record with the same command text is not removed, so removal goes by
            // the record object itself and not by equal field values.
            Assert.False(Pull.Remove_Command(Pull.SetCommandValues("SHWNE", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", new byte[1024])));
            Assert.True(Pull.Remove_Command(First));
            // With the head removed, the heartbeat becomes first, and ClearCommandPull then leaves
            // the queue empty.
            Assert.Same(Heartbeat, Pull.Get_First_Command_Struct());
            Pull.ClearCommandPull();
            Assert.Null(Pull.Get_First_Command_Struct());
        }

        [Fact]
        public void SetCommandValues_Pads_Fields_And_Fills_Table_Defaults()
        {
            // Game 7, table 9 and the user code come from the constructor and fill Game_cd,
            // Table_cd and User_cd of every record this pull builds.
            Command_Pull Pull = new Command_Pull(7, 9, "UserTest01");
            byte[] Data = new byte[1024];
            // Arguments are positional: here the 1st is the command, the 2nd SubCommand, the 13th
            // Player_Bet_Total_Amt, the 19th Player_Pos, the 22nd PlayerActionAmount, the 23rd
            // PlayerBalance, the 28th Avatar, and the last the binary data.
            PanPokerDbStructure T = Pull.SetCommandValues("PACTI", "CALL", "", "", "", "", "", "", "", "", "", "", "10.00", "", "", "", "", "", "3", "", "", "2.00", "5.00", "", "", "", "", "Avatar03.png", Data);

            // Command is 6 chars wide, so the 5-letter "PACTI" gains one trailing space; Handle,
            // given "", is 13 spaces.
            Assert.Equal(6, T.Command.Length);
            Assert.Equal("PACTI ", new string(T.Command));
            Assert.Equal(new string(' ', 13), new string(T.Handle));
            Assert.Equal(("7", "9", "UserTest01"), (Text(T.Game_cd), Text(T.Table_cd), Text(T.User_cd)));
            Assert.Equal(("CALL", "10.00", "3", "2.00", "5.00"), (Text(T.SubCommand), Text(T.Player_Bet_Total_Amt), Text(T.Player_Pos), Text(T.PlayerActionAmount), Text(T.PlayerBalance)));
            // Avatar is 65 chars wide, and the byte array is kept as the same object, not a copy.
            Assert.Equal(65, T.Avatar.Length);
            Assert.Equal("Avatar03.png", Text(T.Avatar));
            Assert.Same(Data, T.Binary_Data);

            // The 5th argument is the user code: "AVeryLongUserCode" has 17 chars and is cut to
            // the 13-char width, "AVeryLongUser", instead of the constructor's value.
            T = Pull.SetCommandValues("ADDAV", "", "", "", "AVeryLongUserCode", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", Data);
            Assert.Equal("AVeryLongUser", new string(T.User_cd));
        }

        [Fact]
        public void Records_Travel_As_Json_Lines_Until_The_Server_Closes()
        {
            TcpListener Listener = new TcpListener(IPAddress.Loopback, 0);
            Listener.Start();
            Command_Pull Pull = new Command_Pull(1, 2, "U1");
            ComunicationLayer Comm_Layer = new ComunicationLayer(Pull);
            // The connection waits in the listener's backlog, so accepting it after Start_Conexion
            // returns still works.
            Comm_Layer.Start_Conexion("127.0.0.1", ((IPEndPoint)Listener.LocalEndpoint).Port);
            using TcpClient Server_Side = Listener.AcceptTcpClient();
            StreamReader Reader = new StreamReader(Server_Side.GetStream());
            StreamWriter Writer = new StreamWriter(Server_Side.GetStream()) { AutoFlush = true };

            Assert.True(Comm_Layer.Client_Is_Connected());
            // The 19th argument "4" becomes Player_Pos; Send must report success and the server
            // must read the record as a single JSON object on one line.
            Assert.True(Comm_Layer.Send(Pull.SetCommandValues("PRTEC", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "4", "", "", "", "", "", "", "", "", "", new byte[1024]), Pull));
            string Line = Reader.ReadLine();
            Assert.StartsWith("{", Line);
            Assert.EndsWith("}", Line);

            // The line written back by the server is read into the queue
            Writer.WriteLine(Line);
            // The echoed record reaches the queue without any call from the test, so the test
            // polls for up to 5 s.
            Assert.True(SpinWait.SpinUntil(() => Pull.Get_First_Command_Struct() != null, 5000));
            PanPokerDbStructure T = Pull.Get_First_Command_Struct();
            // User_cd stays "U1" and the 1024 bytes of data survive because the record built by
            // this pull comes back unchanged through JSON.
            Assert.Equal(("PRTEC", "4", "U1"), (Text(T.Command), Text(T.Player_Pos), Text(T.User_cd)));
            Assert.Equal(1024, T.Binary_Data.Length);

            // After the server end closes, the link must notice it and Client_Is_Connected must
            // turn false within 5 s.
            Server_Side.Close();
            Listener.Stop();
            Assert.True(SpinWait.SpinUntil(() => !Comm_Layer.Client_Is_Connected(), 5000));
        }
    }
}
