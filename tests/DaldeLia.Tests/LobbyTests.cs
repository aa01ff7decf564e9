using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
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
            NlhTable6Max01 Table = Servers.Open_Table(0);
            try
            {
                Assert.Equal("Mesa 1", Table.Title);
                Assert.Same(Global_Variables.GametableList, ((Xamarin.Forms.NavigationPage)Xamarin.Forms.Application.Current.MainPage).CurrentPage);
                Assert.Same(Table, Global_Variables.GametableList.CurrentPage);
            }
            finally
            {
                Servers.Close_Tables();
            }
        }

        [Fact]
        public void Lobby_Lists_The_Open_Tables_And_Takes_The_Server_Address()
        {
            Global_Variables.Host = null;
            NlhGames Lobby = Servers.Open_Lobby();

            var Tables = Lobby.FindByName<SfListView>("nlhgameslst").ItemsSource.Cast<GameInfo>().Select(g => (g.Tablename, g.Blinddescr, g.BuyIn, g.Playerscount));
            Assert.Equal(new[] { ("Mesa 1", "0.25/0.50", "50.00", "2"), ("Mesa 2", "0.25/0.50", "50.00", "0") }, Tables);
            Assert.Equal("127.0.0.1", Global_Variables.Host);
        }

        [Fact]
        public void A_Table_Refused_Or_Silent_Gives_Its_Alert()
        {
            const string Recent = "Alerta|Puede que hallas estado en esta mesa recientemente", Unavailable = "Alerta|la mesa no se encuentra disponible";
            NlhGames Lobby = Servers.Open_Lobby();
            SfListView List = Lobby.FindByName<SfListView>("nlhgameslst");
            Command_Pull Pull = new Command_Pull(1, 1, "UserTest01");
            TcpListener Listener = new TcpListener(IPAddress.Loopback, 0);
            Listener.Start();
            Global_Variables.Port = ((IPEndPoint)Listener.LocalEndpoint).Port;
            try
            {
                // null: the server says nothing and the lobby gives up after its ~30 s wait
                foreach (var (Answer, Alert) in new[] { ("SI", Recent), ("LB", Recent), ("ER", Unavailable), (null, Unavailable) })
                {
                    lock (Servers.Alerts)
                    {
                        Servers.Alerts.Clear();
                    }
                    Servers.On_Main(() => Program.Do("pick nlhgameslst 0"));
                    using TcpClient Link = Listener.AcceptTcpClient();
                    StreamWriter Writer = new StreamWriter(Link.GetStream()) { AutoFlush = true };
                    PanPokerDbStructure Sent = JsonConvert.DeserializeObject<PanPokerDbStructure>(new StreamReader(Link.GetStream()).ReadLine());
                    Assert.Equal("REGPL", new string(Sent.Command).Trim());
                    if (Answer != null)
                    {
                        Writer.Write(JsonConvert.SerializeObject(Pull.SetCommandValues("STASIT", Answer, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", new byte[1024])) + "\n");
                    }
                    Servers.Wait_Until(() => Servers.Alerted(Alert) && List.IsEnabled, 60);
                }
                Assert.Empty(Global_Variables.GametableList.Children);
                Assert.Same(Lobby, Servers.On_Main(Program.Shown_Page));
            }
            finally
            {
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
                Servers.On_Main(() => Program.Do("tap HomeBtn"));
                Servers.Wait_Until(() => Program.Shown_Page() is NlhGames Lobby && Lobby.FindByName<SfListView>("nlhgameslst").ItemsSource != null);
                Servers.On_Main(() => Program.Do("pick nlhgameslst 0"));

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
