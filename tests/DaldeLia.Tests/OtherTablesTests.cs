/*
 * Exercises the table screens NlhTable6Max04 and Nlh10PlayersTable against the test game server
 * Servers.Game, which the tests drive with text lines such as "DEALP Card=A-Corazon CardNUmber=1
 * Player_Pos=3". Open registers a fresh ComunicationLayer and Command_Pull at the table, builds
 * the page on a worker thread from a '|'-separated table description, then adds it to the open
 * tables and shows it. Each test taps and types through Program.Do and polls named controls until
 * the expected text, visibility or image appears. Each test ends with Leave or
 * Servers.Close_Tables, so no table stays open for the next.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.Chat;
using Xamarin.Forms;
using Xunit;
using Program = DaldeLia.Example.Program;

namespace DaldeLia.Tests
{
    // The table screens of other versions, opened with the arguments the lobby gives a table.
    public class OtherTablesTests
    {
        // Logs in, connects and registers at the table as NlhGames.EnterToLobby02 does, builds the page and shows it.
        private static T Open<T>(int table, string rest, Func<ComunicationLayer, Command_Pull, string, T> make) where T : ContentPage
        {
            Servers.Open_Lobby();
            // Game 1, the requested table and the global user make up the pull whose records the
            // page will read.
            Command_Pull Pull = new Command_Pull(1, table, Global_Variables.Global_user_cd);
            ComunicationLayer Link = new ComunicationLayer(Pull);
            // Connects to the game server on Global_Variables.Port.
            Link.Start_Conexion("localhost", Global_Variables.Port);
            Link.Send(Pull.SetCommandValues("REGPL", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", new byte[1024]), Pull);
            // Waits for the server's STASIT answer and then takes it out of the queue before the
            // page gets the pull.
            Servers.Wait_Until(() => Pull.Get_First_Command_By_Descr("STASIT") != null);
            Pull.Remove_Command(Pull.Get_First_Command_By_Descr("STASIT"));
            // Built on a worker thread, with Result blocking until the constructor ends; the fifth
            // field of the description is the title ("Mesa 7" for table 7), and rest differs per
            // screen: "6|0|0" for six seats, "10" for ten.
            T Table = Task.Run(() => make(Link, Pull, "1|1|" + table + "|NLH|Mesa " + table + "|1.00/2.00|2|200|2|0|" + rest)).Result;
            // Joining the open tables and replacing MainPage both run on the main thread.
            Servers.On_Main(() =>
            {
                Global_Variables.GametableList.Children.Add(Table);
                Application.Current.MainPage = new NavigationPage(Global_Variables.GametableList);
            });
            return Table;
        }

        // Leaves NlhTable6Max04 by its Salir button: closing its link under it would only make its IsConnected loop reconnect.
        private static void Leave(NlhTable6Max04 Table)
        {
            // Does nothing for a table that is no longer open, such as one the test itself ended.
            if (Servers.On_Main(() => Global_Variables.GametableList.Children.Contains(Table)))
            {
                // Queues true as the answer to the question the Salir tap is expected to raise.
                Servers.Answers.Enqueue(true);
                Servers.On_Main(() => Table.FindByName<SfButton>("SalirBtn").SendClicked());
                Servers.Wait_Until(() => !Global_Variables.GametableList.Children.Contains(Table));
            }
        }

        private static string Source(Page Table, string name)
        {
            // Gives null for a hidden image, so a check on a card's file also checks that it is
            // shown; the source reads like "File: Corazon_A.png".
            Image View = Table.FindByName<Image>(name);
            return View.IsVisible ? View.Source?.ToString() : null;
        }

        [Fact]
        public void NlhTable6Max04_Sits_Shows_Cards_Acts_And_Chats()
        {
            NlhTable6Max04 Table = Open(7, "6|0|0", (l, p, i) => new NlhTable6Max04(l, p, i));
            try
            {
                Assert.Equal("Mesa 7", Table.Title);
                // Sits at seat 3: my name then shows in seat 1 on screen, and all six Entrar
                // buttons hide.
                Servers.On_Main(() => Program.Do("tap EntrarBtn03"));
                Servers.Wait_Until(() => Table.FindByName<Label>("playername01").Text == "UserTest01"
                    && Enumerable.Range(1, 6).All(n => !Table.FindByName<SfButton>("EntrarBtn0" + n).IsVisible));

                // Seats are relative to mine (3): seat 5 is the third from me.
                Servers.Game.Send_Line("DEALP Card=A-Corazon CardNUmber=1 Player_Pos=3 MaxTablePlayers=6");
                // Seat 5 is the third from seat 3, so its card lands on PlyActiveCard03 and shows
                // only Clear.png, while my A-Corazon shows its face as Corazon_A.png.
                Servers.Game.Send_Line("DEALP Card=K-Trebol CardNUmber=1 Player_Pos=5 MaxTablePlayers=6");
                // The actions CH|FO|BE with a minimum bet of 2.00 must show Check, Fold and "BET
                // 2.00", and hide Call and Raise.
                Servers.Game.Send_Line("WPACT Player_Pos=3 MaxTablePlayers=6 Command_Sequential=CH|FO|BE NextPlayerMinBet=2.00 PlayerMaxTimetoAct=30");
                Servers.Wait_Until(() => Source(Table, "Player01Card01") == "File: Corazon_A.png" && Source(Table, "PlyActiveCard03") == "File: Clear.png"
                    && Table.FindByName<Grid>("ActionPanel").IsVisible && Table.FindByName<SfButton>("BetBtn").Text == "BET 2.00");
                Assert.True(Servers.On_Main(() => Table.FindByName<SfButton>("CheckBtn").IsVisible && Table.FindByName<SfButton>("FoldBtn").IsVisible
                    && !Table.FindByName<SfButton>("CallBtn").IsVisible && !Table.FindByName<SfButton>("RaiseBtn").IsVisible));

                // Betting shows BET and 2.00 at my on-screen seat and hides the action panel.
                Servers.On_Main(() => Program.Do("tap BetBtn"));
                Servers.Wait_Until(() => Table.FindByName<Label>("ActionTxt01").Text == "BET" && Table.FindByName<Label>("BetLbl01").Text == "2.00"
                    && !Table.FindByName<Grid>("ActionPanel").IsVisible);

                // Opens the chat, types Hola and sends it; the message must appear under
                // UserTest01 and the badge must count 1.
                Servers.On_Main(() => Program.Do("tap ChatBtn"));
                Servers.On_Main(() => Program.Do("type MessageSent Hola"));
                Servers.On_Main(() => Program.Do("tap Enviar"));
                Servers.Wait_Until(() => Table.FindByName<SfChat>("sfChat").Messages?.OfType<TextMessage>().Any(m => m.Author.Name == "UserTest01" && m.Text == "Hola") == true
                    && Table.FindByName<Syncfusion.XForms.BadgeView.SfBadgeView>("MsgQty").BadgeText == "1");
            }
            finally
            {
                Leave(Table);
            }
        }

        [Fact]
        public void NlhTable6Max04_Heartbeat_Keeps_It_Open_And_A_Lost_Link_Reconnects_To_Its_Seat()
        {
            NlhTable6Max04 Table = Open(7, "6|0|0", (l, p, i) => new NlhTable6Max04(l, p, i));
            try
            {
                // Sits at seat 2, which the reconnect below must take again.
                Servers.On_Main(() => Program.Do("tap EntrarBtn02"));
                Servers.Wait_Until(() => Table.FindByName<Label>("playername01").Text == "UserTest01");
                // The monitor waits 5 s, sends HRTBT and ends the table if no HRTBT comes back within 3 s.
                Thread.Sleep(9000);
                // Nine seconds cover the 5 s wait and the 3 s reply window, so a table still open
                // shows the heartbeat was answered.
                Assert.True(Servers.On_Main(() => Global_Variables.GametableList.Children.Contains(Table)));

                // The server drops every link and comes back: the IsConnected loop opens a new link and takes the seat again.
                Servers.Game.Stop();
                Servers.Game.Start(Global_Variables.Port);
                // Resent on every poll, since a line sent before the new link exists reaches no
                // one; Player_Pos=2 is my seat, so the card shows in Player01Card01.
                Servers.Wait_Until(() =>
                {
                    Servers.Game.Send_Line("DEALP Card=A-Corazon CardNUmber=1 Player_Pos=2 MaxTablePlayers=6");
                    return Source(Table, "Player01Card01") == "File: Corazon_A.png";
                });
                // After reconnecting, a tap must still act at the seat.
                Servers.On_Main(() => Program.Do("tap CheckBtn"));
                Servers.Wait_Until(() => Table.FindByName<Label>("ActionTxt01").Text == "CHECK");
                Assert.True(Servers.On_Main(() => Global_Variables.GametableList.Children.Contains(Table)));
            }
            finally
            {
                Leave(Table);
            }
        }

        [Fact]
        public void NlhTable6Max04_Raise_Takes_The_Typed_Amount_And_An_Emptied_Or_Wrong_One_Does_Nothing()
        {
            NlhTable6Max04 Table = Open(7, "6|0|0", (l, p, i) => new NlhTable6Max04(l, p, i));
            try
            {
                // Sits at seat 4, which the WPACT and UPDPB lines below address.
                Servers.On_Main(() => Program.Do("tap EntrarBtn04"));
                Servers.Wait_Until(() => Table.FindByName<Label>("playername01").Text == "UserTest01"
                    && Enumerable.Range(1, 6).All(n => !Table.FindByName<SfButton>("EntrarBtn0" + n).IsVisible));
                // A value that is not an amount is typed before the turn comes.
                Servers.On_Main(() => Program.Do("type ActionAmountTxt x"));
                // My turn, with Call, Raise and Fold offered, 2.00 to call and 4.00 bet in total.
                Servers.Game.Send_Line("WPACT Player_Pos=4 MaxTablePlayers=6 Command_Sequential=CA|RA|FO PlayerActionAmount=2.00 Player_Bet_Total_Amt=4.00 PlayerMaxTimetoAct=30");
                // The seat's state that answers UTONEW may still come after the balance: send it until it stays.
                Servers.Wait_Until(() =>
                {
                    Servers.Game.Send_Line("UPDPB Player_Pos=4 MaxTablePlayers=6 PlayerBalance=100.00");
                    return Table.FindByName<Grid>("ActionPanel").IsVisible && Table.FindByName<Label>("playerbalance01").Text == "100.00";
                });

                // The type command without a value empties the box; Raise, + and - then must not
                // act.
                Servers.On_Main(() => Program.Do("type ActionAmountTxt"));
                Servers.On_Main(() => Program.Do("tap RaiseBtn"));
                Servers.On_Main(() => Program.Do("tap +"));
                Servers.On_Main(() => Program.Do("tap -"));
                // The panel stays open and no action shows at my seat.
                Assert.True(Servers.On_Main(() => Table.FindByName<Grid>("ActionPanel").IsVisible && Table.FindByName<Label>("ActionTxt01").Text == ""));

                // With 10.00 typed, Raise acts with exactly that amount and closes the panel.
                Servers.On_Main(() => Program.Do("type ActionAmountTxt 10.00"));
                Servers.On_Main(() => Program.Do("tap RaiseBtn"));
                Servers.Wait_Until(() => Table.FindByName<Label>("ActionTxt01").Text == "RAISE" && Table.FindByName<Label>("BetLbl01").Text == "10.00"
                    && !Table.FindByName<Grid>("ActionPanel").IsVisible);
            }
            finally
            {
                Leave(Table);
            }
        }

        [Fact]
        public void NlhTable6Max04_Funds_Wait_For_A_Slow_Balance_Without_Freezing_The_Screen()
        {
            NlhTable6Max04 Table = Open(7, "6|0|0", (l, p, i) => new NlhTable6Max04(l, p, i));
            try
            {
                // Sits at seat 5 before asking for funds.
                Servers.On_Main(() => Program.Do("tap EntrarBtn05"));
                Servers.Wait_Until(() => Table.FindByName<Label>("playername01").Text == "UserTest01");
                // The game server is busy for a while before it answers the balance.
                object Busy = typeof(GameServer.Server).GetField("gate", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Servers.Game);
                lock (Busy)
                {
                    // The Fondos tap is queued on the main thread, followed by a trivial call; if
                    // the trivial call completes within 1 s, the tap did not hold the main thread
                    // while waiting for the balance.
                    Device.BeginInvokeOnMainThread(() => Program.Do("tap FondosBtn"));
                    Task<bool> Answered = Device.InvokeOnMainThreadAsync(() => true);
                    Assert.True(SpinWait.SpinUntil(() => Answered.IsCompleted, 1000), "la pantalla quedó congelada");
                }
                // Once the lock is released, the funds frame appears with the balance text.
                Servers.Wait_Until(() => Table.FindByName<Frame>("AddFoundsFrm").IsVisible && Table.FindByName<Label>("ActualAccountFoundsLbl").Text.StartsWith("Saldo Actual: "));
            }
            finally
            {
                Leave(Table);
            }
        }

        [Fact]
        public void NlhTable6Max04_Side_Pots_Arriving_Together_Show_Each_In_Its_Own_Place()
        {
            NlhTable6Max04 Table = Open(7, "6|0|0", (l, p, i) => new NlhTable6Max04(l, p, i));
            try
            {
                // Both side pots arrive while the screen is still busy.
                Servers.On_Main(() =>
                {
                    // Sent from the main thread, which then sleeps 1 s, so both pots are read
                    // while the screen cannot yet update.
                    Servers.Game.Send_Line("ADDSP PotAmount=10.00");
                    Servers.Game.Send_Line("ADDSP PotAmount=20.00");
                    Thread.Sleep(1000);
                });
                // The first pot must show in SidePot1Txt as 10.00 and the second in SidePot2Txt as
                // 20.00, neither overwriting the other.
                Servers.Wait_Until(() => Table.FindByName<Label>("SidePot1Txt").Text == "10.00" && Table.FindByName<Label>("SidePot1Txt").IsVisible
                    && Table.FindByName<Label>("SidePot2Txt").Text == "20.00");
            }
            finally
            {
                Leave(Table);
            }
        }

        [Fact]
        public void Nlh10PlayersTable_Sits_By_Name_Shows_Cards_Acts_And_Receives_Chat()
        {
            Nlh10PlayersTable Table = Open(8, "10", (l, p, i) => new Nlh10PlayersTable(l, p, i));
            try
            {
                Assert.Equal("Mesa 8", Table.Title);
                // The table image carries PositionProportional flags, read back from the attached
                // property.
                Assert.Equal(AbsoluteLayoutFlags.PositionProportional, Table.FindByName<Image>("PokerTableImg").GetValue(AbsoluteLayout.LayoutFlagsProperty));
                // SHWNE with SubCommand Lobby turns a free seat's name into "Entrar".
                Servers.Game.Send_Line("SHWNE SubCommand=Lobby");
                Servers.Wait_Until(() => Table.FindByName<Label>("playername03").Text == "Entrar");
                // Before I sit, seats come in the server's numbering.
                Servers.Game.Send_Line("USRST SubCommand=Lobby User_cd=Otro Player_Pos=10 MaxTablePlayers=10 PlayerBalance=50.00");
                Servers.Wait_Until(() => Table.FindByName<Label>("playername10").Text == "Otro");
                Servers.On_Main(() => Program.Do("tap playername03"));
                Servers.Wait_Until(() => Table.FindByName<Label>("playername01").Text == "UserTest01" && Table.FindByName<Label>("playername03").Text == "Libre");

                // Seat 2 is the last of ten from mine (3).
                Servers.Game.Send_Line("DEALP Card=A-Corazon CardNUmber=1 Player_Pos=3 MaxTablePlayers=10");
                Servers.Game.Send_Line("DEALP Card=K-Trebol CardNUmber=1 Player_Pos=2 MaxTablePlayers=10");
                // Only CA|FO with 2.00: Call reads "CALL 2.00" and Fold shows, but Check stays
                // hidden.
                Servers.Game.Send_Line("WPACT Player_Pos=3 MaxTablePlayers=10 Command_Sequential=CA|FO PlayerActionAmount=2.00 PlayerMaxTimetoAct=30");
                Servers.Wait_Until(() => Source(Table, "Player01Card01") == "File: Corazon_A.png" && Source(Table, "Player10Card01") == "File: Clear.png"
                    && Table.FindByName<Grid>("ActionPanel").IsVisible && Table.FindByName<SfButton>("CallBtn").Text == "CALL 2.00");
                Assert.True(Servers.On_Main(() => Table.FindByName<SfButton>("FoldBtn").IsVisible && !Table.FindByName<SfButton>("CheckBtn").IsVisible));

                // Calling shows CALL and 2.00 at my seat.
                Servers.On_Main(() => Program.Do("tap CallBtn"));
                Servers.Wait_Until(() => Table.FindByName<Label>("ActionTxt01").Text == "CALL" && Table.FindByName<Label>("BetLbl01").Text == "2.00");

                // Side pots read while the screen is busy each keep their own place.
                FieldInfo Pots = typeof(Nlh10PlayersTable).GetField("SidePotIndex", BindingFlags.Instance | BindingFlags.NonPublic);
                // The four lines are sent and awaited within one main-thread call, so the screen
                // cannot update until all four are read; afterwards each n.00 must sit in
                // SidePot{n}Txt.
                Servers.On_Main(() =>
                {
                    foreach (string Amount in new[] { "1.00", "2.00", "3.00", "4.00" })
                    {
                        Servers.Game.Send_Line("ADDSP PotAmount=" + Amount);
                    }
                    Servers.Wait_Until(() => (int)Pots.GetValue(Table) == 4);
                });
                Servers.Wait_Until(() => Enumerable.Range(1, 4).All(n => Table.FindByName<Label>("SidePot" + n + "Txt").Text == n + ".00"));

                // The chat text travels base64-encoded in Binary_Data; the test expects it read
                // out as "Hola" under Otro's name with Avatar02.
                Servers.Game.Send_Line("CHATT SubCommand=4 User_cd=Otro Avatar=\"File: Avatar02.png\" Binary_Data=SG9sYQ==");
                // The messages live in the private view model Gsvm, read by reflection.
                GettingStartedViewModel Chat = (GettingStartedViewModel)typeof(Nlh10PlayersTable).GetField("Gsvm", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Table);
                Servers.Wait_Until(() => Chat.Messages.OfType<TextMessage>().Any(m => m.Author.Name == "Otro" && m.Author.Avatar?.ToString() == "File: Avatar02.png" && m.Text == "Hola"));
            }
            finally
            {
                Servers.Close_Tables();
            }
        }

        [Fact]
        public void Nlh10PlayersTable_Lost_Connection_Ends_The_Table()
        {
            Nlh10PlayersTable Table = Open(8, "10", (l, p, i) => new Nlh10PlayersTable(l, p, i));
            try
            {
                // Stopping the game server drops the link; the table must alert, leave the open
                // tables and return to the lobby.
                Servers.Game.Stop();
                Servers.Wait_Until(() => Servers.Alerted("Se ha desconectado del servidor") && !Global_Variables.GametableList.Children.Contains(Table)
                    && Program.Shown_Page() is NlhGames);
            }
            finally
            {
                // Restarts the game server on the shared port for the tests that follow.
                Servers.Game.Start(Global_Variables.Port);
                Servers.Close_Tables();
            }
        }

        [Fact]
        public void Nlh10PlayersTable_Left_Toggle_Shows_The_Previous_Table()
        {
            Nlh10PlayersTable Table = Open(8, "10", (l, p, i) => new Nlh10PlayersTable(l, p, i));
            ContentPage Before = Servers.On_Main(() => new ContentPage { Title = "Mesa 1" });
            try
            {
                // Shown as the lobby shows a table: the current page of the open tables.
                Servers.On_Main(() =>
                {
                    // Inserted ahead of the table, so it is the previous page that the "<" toggle
                    // must show.
                    Global_Variables.GametableList.Children.Insert(0, Before);
                    Global_Variables.GametableList.SelectedItem = Table;
                    Program.Do("tap <");
                });
                Assert.Same(Before, Servers.On_Main(Program.Shown_Page));
            }
            finally
            {
                // Removes the extra page before closing the tables.
                Servers.On_Main(() => Global_Variables.GametableList.Children.Remove(Before));
                Servers.Close_Tables();
            }
        }

        [Fact]
        public void Nlh10PlayersTable_Funds_Wait_For_The_Balance_Off_The_Screen()
        {
            Nlh10PlayersTable Table = Open(8, "10", (l, p, i) => new Nlh10PlayersTable(l, p, i));
            try
            {
                // Free seats show "Entrar", then seat 4 is taken by tapping its name, and the test
                // waits until Fondos is enabled.
                Servers.Game.Send_Line("SHWNE SubCommand=Lobby");
                Servers.Wait_Until(() => Table.FindByName<Label>("playername04").Text == "Entrar");
                Servers.On_Main(() => Program.Do("tap playername04"));
                Servers.Wait_Until(() => Table.FindByName<SfButton>("FondosBtn").IsEnabled);
                Servers.On_Main(() => Program.Do("tap FondosBtn"));
                // The first tap must show the funds frame with the balance.
                Servers.Wait_Until(() => Table.FindByName<Frame>("AddFoundsFrm").IsVisible && Table.FindByName<Label>("ActualAccountFoundsLbl").Text.StartsWith("Saldo Actual: "));

                // A balance that never comes (the table no longer reads the server) leaves the screen free.
                typeof(Nlh10PlayersTable).GetField("Command_Stop_Flag", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Table, 1);
                // The second tap must complete within 5 s even though no balance can come.
                Task Tap = Device.InvokeOnMainThreadAsync(() => Program.Do("tap FondosBtn"));
                Assert.True(SpinWait.SpinUntil(() => Tap.IsCompleted, 5000));
            }
            finally
            {
                typeof(Nlh10PlayersTable).GetField("Flag_Userbalance", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Table, true);
                Servers.Close_Tables();
            }
        }
    }
}
