/*
 * Drives the lobby (NlhGames) and the opening of tables through the Servers harness and
 * Program.Do, which takes text commands such as "tap HomeBtn" or "pick nlhgameslst 0". The tests
 * check where a tapped table ends up: as the current page of Global_Variables.GametableList inside
 * the main NavigationPage. They also check how the lobby fills its list and Host, which alert
 * appears when the web service or the game server refuses or stays silent, and that a table
 * already open is shown again instead of a second copy. Tests that change Port,
 * Global_Services_Host or Page.AlertHandler, which every test shares, put them back in finally.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using GlobalModels;
using Newtonsoft.Json;
using Syncfusion.ListView.XForms;
using Xunit;
using Program = DaldeLia.Example.Program;

namespace DaldeLia.Tests
{
    public class LobbyTests
    {
        [Fact]
        public void A_Table_Tapped_In_The_Lobby_Opens_Among_The_Open_Tables()
        {
            // Opens the first listed table; it must be titled "Mesa 1" and be the current page of
            // the open tables, itself the current page of the main NavigationPage.
            NlhTable6Max01 Table = Servers.Open_Table(0);
            try
            {
                Assert.Equal("Mesa 1", Table.Title);
                Assert.Same(Global_Variables.GametableList, ((Xamarin.Forms.NavigationPage)Xamarin.Forms.Application.Current.MainPage).CurrentPage);
                Assert.Same(Table, Global_Variables.GametableList.CurrentPage);
            }
            finally
            {
                // Closes the tables even on failure, so later tests start with no table open.
                Servers.Close_Tables();
            }
        }

        [Fact]
        public void Lobby_Lists_The_Open_Tables_And_Takes_The_Server_Address()
        {
            // Host is cleared first, so the final assertion shows the lobby itself set it while
            // loading.
            Global_Variables.Host = null;
            NlhGames Lobby = Servers.Open_Lobby();

            // Each row is reduced to name, blinds, buy-in and player count, all strings as the
            // list holds them.
            var Tables = Lobby.FindByName<SfListView>("nlhgameslst").ItemsSource.Cast<GameInfo>().Select(g => (g.Tablename, g.Blinddescr, g.BuyIn, g.Playerscount));
            Assert.Equal(new[] { ("Mesa 1", "0.25/0.50", "50.00", "2"), ("Mesa 2", "0.25/0.50", "50.00", "0") }, Tables);
            Assert.Equal("127.0.0.1", Global_Variables.Host);
        }

        [Fact]
        public void Lobby_Says_So_When_The_Web_Service_Is_Unreachable()
        {
            // Leaves the lobby for the Obnorex page, so the next MesasBtn tap has to ask the
            // service for the list again.
            Servers.Open_Lobby();
            Servers.On_Main(() => Program.Do("back"));
            Servers.Wait_Until(() => Program.Shown_Page() is Obnorex);
            // Points the service at port 1 on localhost, where the request is expected to fail,
            // until finally restores the usual address.
            Global_Variables.Global_Services_Host = "localhost:1";
            try
            {
                Servers.On_Main(() => Program.Do("tap MesasBtn"));
                Servers.Wait_Until(() => Servers.Alerted("Alerta|No se pudo obtener la lista de mesas"));
            }
            finally
            {
                Global_Variables.Global_Services_Host = "localhost:5080";
            }
        }

        [Fact]
        public void The_Table_Page_Is_Made_On_The_Main_Thread()
        {
            Servers.Open_Lobby();
            using ManualResetEventSlim Main_Free = new ManualResetEventSlim();
            try
            {
                // the main thread is held after the tap: a page made off it would join the open tables meanwhile
                Xamarin.Forms.Device.BeginInvokeOnMainThread(() => { Program.Do("pick nlhgameslst 0"); Main_Free.Wait(); });
                // Two seconds with the main thread held give a page built elsewhere time to be
                // added before the check.
                Thread.Sleep(2000);
                Assert.Empty(Global_Variables.GametableList.Children);
                // Releasing the main thread lets the pick finish, and only then may the table page
                // appear.
                Main_Free.Set();
                Servers.Wait_Until(() => Program.Shown_Page() is NlhTable6Max01);
            }
            finally
            {
                // Set again here so a failed assertion never leaves the main thread blocked.
                Main_Free.Set();
                Servers.Close_Tables();
            }
        }

        [Fact]
        public void A_Table_Refused_Or_Silent_Gives_Its_Alert()
        {
            // "SI" and "LB" answers must give the first alert; an "ER" answer or no answer at all
            // must give the second.
            const string Recent = "Alerta|Puede que hallas estado en esta mesa recientemente", Unavailable = "Alerta|la mesa no se encuentra disponible";
            NlhGames Lobby = Servers.Open_Lobby();
            SfListView List = Lobby.FindByName<SfListView>("nlhgameslst");
            Command_Pull Pull = new Command_Pull(1, 1, "UserTest01");
            TcpListener Listener = new TcpListener(IPAddress.Loopback, 0);
            Listener.Start();
            // The lobby's game link is pointed at this listener; finally puts 5090 back.
            Global_Variables.Port = ((IPEndPoint)Listener.LocalEndpoint).Port;
            // Captures the main thread by running a lambda on it, for the wrapped handler to
            // compare against.
            Thread Main = Servers.On_Main(() => Thread.CurrentThread);
            bool Alert_On_Main = false;
            var Answer_Alert = Xamarin.Forms.Page.AlertHandler;
            // Wraps rather than replaces the handler: it notes whether any alert ran on the main
            // thread and still answers through the previous handler.
            Xamarin.Forms.Page.AlertHandler = (page, title, message, accept, cancel) =>
            {
                Alert_On_Main |= Thread.CurrentThread == Main;
                return Answer_Alert(page, title, message, accept, cancel);
            };
            try
            {
                // null: the server says nothing and the lobby gives up after its ~30 s wait
                foreach (var (Answer, Alert) in new[] { ("SI", Recent), ("LB", Recent), ("ER", Unavailable), (null, Unavailable) })
                {
                    // Cleared under its lock at the start of each round, so the wait below sees
                    // only this round's alert.
                    lock (Servers.Alerts)
                    {
                        Servers.Alerts.Clear();
                    }
                    Servers.On_Main(() => Program.Do("pick nlhgameslst 0"));
                    using TcpClient Link = Listener.AcceptTcpClient();
                    // Each pick opens a new connection; the using declaration closes it at the end
                    // of the round.
                    StreamWriter Writer = new StreamWriter(Link.GetStream()) { AutoFlush = true };
                    // The lobby's first line must be a JSON record with command REGPL.
                    PanPokerDbStructure Sent = JsonConvert.DeserializeObject<PanPokerDbStructure>(new StreamReader(Link.GetStream()).ReadLine());
                    Assert.Equal("REGPL", new string(Sent.Command).Trim());
                    if (Answer != null)
                    {
                        // The answer goes back as one JSON STASIT record per line, with the answer
                        // code as its SubCommand (the 2nd argument).
                        Writer.Write(JsonConvert.SerializeObject(Pull.SetCommandValues("STASIT", Answer, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", new byte[1024])) + "\n");
                    }
                    // Allows 60 for each round so the silent round can outlast the lobby's wait;
                    // the list must also be enabled again before the next pick.
                    Servers.Wait_Until(() => Servers.Alerted(Alert) && List.IsEnabled, 60);
                }
                // No refused or silent table may join the open tables, and the lobby must still be
                // the page shown.
                Assert.Empty(Global_Variables.GametableList.Children);
                Assert.Same(Lobby, Servers.On_Main(Program.Shown_Page));
                // the silent table's alert comes from the worker that waits for the reply: it must go through the main thread
                Assert.True(Alert_On_Main);
            }
            finally
            {
                // Restores the handler, stops the listener and resets the port even when a round
                // fails.
                Xamarin.Forms.Page.AlertHandler = Answer_Alert;
                Listener.Stop();
                Global_Variables.Port = 5090;
            }
        }

        [Fact]
        public void A_Table_Already_Open_Is_Shown_Again()
        {
            NlhTable6Max01 Table = Servers.Open_Table(0);
            try
            {
                // Goes back to the lobby and waits for its list to load before picking the same
                // table again.
                Servers.On_Main(() => Program.Do("tap HomeBtn"));
                Servers.Wait_Until(() => Program.Shown_Page() is NlhGames Lobby && Lobby.FindByName<SfListView>("nlhgameslst").ItemsSource != null);
                Servers.On_Main(() => Program.Do("pick nlhgameslst 0"));

                // The page already open is shown again, and no second copy joins the open tables.
                Servers.Wait_Until(() => Program.Shown_Page() == Table);
                Assert.Single(Global_Variables.GametableList.Children);
            }
            finally
            {
                Servers.Close_Tables();
            }
        }
    }
}
