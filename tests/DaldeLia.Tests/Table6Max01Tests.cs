/*
 * Exercises the table page that the lobby opens by acting on it as a player would and by pushing
 * game commands from the test game server. Each test logs in, goes through the lobby and opens the
 * first table through Servers.Open_Table. Most tests then take seat 1. Some add a second player,
 * the nested Rival class, which connects through the program's own ComunicationLayer and
 * Command_Pull so that it both sends commands and reads what the server relays. Screen reads
 * happen on the UI thread, and Until polls for anything that arrives over the network. Every test
 * closes all open tables in finally, because the tables stay in a static list shared by the whole
 * assembly.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Microsoft.Data.Sqlite;
using Syncfusion.ListView.XForms;
using Syncfusion.XForms.AvatarView;
using Syncfusion.XForms.BadgeView;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.Chat;
using Xamarin.Forms;
using Xunit;
using Program = DaldeLia.Example.Program;

namespace DaldeLia.Tests
{
    // The table the lobby opens (NlhTable6Max01), driven as a person and the game server do.
    public class Table6Max01Tests
    {
        /// <summary>
        /// Set by Open in each test; the view helpers below read named elements from this page.
        /// </summary>
        private NlhTable6Max01 Table;

        private static void Do(string line)
        {
            // Commands must run on the UI thread because they touch Xamarin.Forms views.
            Servers.On_Main(() => Program.Do(line));
        }

        private static void Type(string line)
        {
            // Sends a command line from the game server to the connected clients, always with the
            // table size appended, e.g. "UPDPB Player_Pos=1 PlayerBalance=20.00
            // MaxTablePlayers=6".
            Servers.Game.Send_Line(line + " MaxTablePlayers=6");
        }

        private void Until(Func<bool> condition)
        {
            Servers.Wait_Until(condition);
        }

        private T View<T>(string name)
        {
            // Looks up an element by the name given in the page's markup; it returns null when no
            // element has that name, and the wrappers below would then throw.
            return Table.FindByName<T>(name);
        }

        private string Text(string name)
        {
            return View<Label>(name).Text;
        }

        private bool Shows(string name)
        {
            // VisualElement covers labels, buttons and layouts alike, so one helper reads
            // visibility for any named view.
            return View<VisualElement>(name).IsVisible;
        }

        private string Image(string name)
        {
            // File image sources print as "File: name", which is the form every image assertion
            // uses; an empty source gives null.
            return View<Image>(name).Source?.ToString();
        }

        // Opens "Mesa 1" and, when seat > 0, sits there.
        private void Open(int seat)
        {
            // Index 0 is the lobby's first table, titled "Mesa 1".
            Table = Servers.Open_Table(0);
            if (seat > 0)
            {
                // Builds the seat button name, e.g. seat 1 gives "EntrarBtn01".
                Do("tap EntrarBtn0" + seat);
                // Once seated, the page shows the own player in slot 01 whatever seat was taken,
                // so that is the signal the seat was granted.
                Until(() => Text("playername01") == "UserTest01");
            }
        }


        // Enables the menu as the server does once the game starts, and opens it.
        private void Open_Menu()
        {
            // CLRSMG is the command that enables the menu buttons; waiting for ChatBtn avoids
            // tapping the menu before its buttons work.
            Servers.Game.Send_Line("CLRSMG");
            Until(() => View<SfButton>("ChatBtn").IsEnabled);
            Do("tap MenuExp");
        }

        [Fact]
        public void Taking_A_Seat_Shows_Me_First_And_A_Taken_Seat_Is_Refused()
        {
            Open(0);
            try
            {
                using Rival Other = new Rival(Table, 2);
                // The Rival already holds seat 2, so this tap is refused with an alert.
                Do("tap EntrarBtn02");
                Until(() => Servers.Alerted("No se pudo obtener el lugar!"));
                // A second tap before the server answers takes no other seat
                Servers.On_Main(() => { Program.Do("tap EntrarBtn03"); Program.Do("tap EntrarBtn04"); });
                // Seated at 3, the view rotates: seat n is shown as ((n − 3 + 6) mod 6) + 1, so
                // the rival at seat 2 appears in slot 06; free-seat buttons are hidden once
                // seated.
                Until(() => Text("playername01") == "UserTest01" && Text("playername06") == "UserTest02" && !Shows("EntrarBtn01") && !Shows("EntrarBtn04"));
                Servers.On_Main(() =>
                {
                    Assert.Equal("0.00", Text("playerbalance01"));
                    Assert.True(Shows("PlayerBlock06"));
                    Assert.Equal(AbsoluteLayoutFlags.PositionProportional, View<StackLayout>("PlayerBlock06").GetValue(AbsoluteLayout.LayoutFlagsProperty));
                });
            }
            finally
            {
                Servers.Close_Tables();
            }
        }

        [Fact]
        public void Seats_Are_Shown_Relative_To_Mine_Once_Seated_And_As_Sent_In_The_Lobby()
        {
            Open(0);
            try
            {
                // Before taking a seat, positions are shown as sent: position 4 fills slot 04.
                Type("USRST SubCommand=Lobby User_cd=UserTest03 Player_Pos=4 PlayerBalance=5.00");
                Until(() => Text("playername04") == "UserTest03");
                using Rival Other = new Rival(Table, 2);
                // The Rival's CALL, sent while the user is not seated, lands in slot 02, its real
                // seat.
                Other.Send("PACTI", "CALL", "", "0.50");
                Until(() => Text("ActionTxt02") == "CALL");
                Do("tap EntrarBtn03");
                Until(() => Text("playername01") == "UserTest01");
                // After sitting at 3 the Rival's actions map to slot 06 by the same rotation.
                Other.Send("PACTI", "FOLD", "", "0.00");
                Until(() => Text("ActionTxt06") == "FOLD");
                // Blinds map the same way: position 5 gives ((5 − 3 + 6) mod 6) + 1 = 3 and
                // position 3 gives 1, hence BetLbl03 = 0.50 and BetLbl01 = 0.25.
                Type("PUTBI Player_Pos=5 Big_Blind=0.50");
                Type("PUTSM Player_Pos=3 Small_Blind=0.25 PlayerBalance=9.75");
                Until(() => Text("playerbalance01") == "9.75");
                Servers.On_Main(() =>
                {
                    Assert.Equal(("0.50", "0.25"), (Text("BetLbl03"), Text("BetLbl01")));
                    // The CALL label set before seating still reads CALL after the seats shift.
                    Assert.Equal("CALL", Text("ActionTxt02"));
                });
            }
            finally
            {
                Servers.Close_Tables();
            }
        }

        [Fact]
        public void The_Table_Shows_What_The_Server_Deals()
        {
            Open(1);
            try
            {
                using Rival Other = new Rival(Table, 2);
                Until(() => Text("playername02") == "UserTest02");
                // With the user at seat 1, server positions match slot numbers, so position 2 is
                // slot 02.
                Type("MOBT Button_Pos=2");
                Type("PUTSM Player_Pos=1 Small_Blind=0.25 PlayerBalance=99.75");
                Type("PUTBI Player_Pos=2 Big_Blind=0.50 PlayerBalance=0.00");
                // Cards arrive as "rank-suit" and are shown with images named "suit_rank.png",
                // e.g. A-Corazon → Corazon_A.png.
                Type("DEALP Card=A-Corazon CardNUmber=1 Player_Pos=1");
                Type("DEALP Card=K-Corazon CardNUmber=2 Player_Pos=1");
                Type("DEALP Card=10-Espada CardNUmber=1 Player_Pos=2");
                Type("DEALP Card=10-Trebol CardNUmber=2 Player_Pos=2");
                // The other player's cards are shown as one face-down image, not as the dealt
                // faces.
                Until(() => Shows("PlyActiveCard02") && Image("PlyActiveCard02") == "File: TwoCards.png");
                Servers.On_Main(() =>
                {
                    Assert.True(Shows("ButtonIcon02") && !Shows("ButtonIcon01"));
                    Assert.Equal(("0.25", "99.75", "0.50"), (Text("BetLbl01"), Text("playerbalance01"), Text("BetLbl02")));
                    Assert.Equal(("File: Corazon_A.png", "File: Corazon_K.png"), (Image("Player01Card01"), Image("Player01Card02")));
                    Assert.False(Shows("Player02Card01"));
                });

                Type("FLOP Flop_Card_1=10-Diamante Flop_Card_2=7-Trebol Flop_Card_3=2-Corazon");
                Type("TURN Turn=J-Espada");
                Type("RIVER River=Q-Diamante");
                // POTBL fills the main pot label and each ADDSP fills the next side-pot slot, here
                // slot 1.
                Type("POTBL PotAmount=0.75");
                Type("ADDSP PotAmount=3.00");
                Type("SHCRD Player_Pos=2");
                // After WINAM, BetLbl02 reads 5.50, the 0.50 big blind plus the 5.00 that WINAM
                // carries.
                Type("WINAM Player_Pos=2 PlayerBalance=5.00");
                Until(() => Text("playerbalance02") == "5.00");
                Servers.On_Main(() =>
                {
                    Assert.Equal(new[] { "File: Diamante_10.png", "File: Trebol_7.png", "File: Corazon_2.png", "File: Espada_J.png", "File: Diamante_Q.png" },
                        Enumerable.Range(1, 5).Select(i => Image("Boardcard0" + i)));
                    Assert.Equal(("0.75", "3.00", "5.50"), (Text("SidePot0Txt"), Text("SidePot1Txt"), Text("BetLbl02")));
                    Assert.True(Shows("SidePot1Txt") && Shows("Poticon1"));
                    Assert.Equal(("File: Espada_10.png", "File: Trebol_10.png"), (Image("Player02Card01"), Image("Player02Card02")));
                    // SHCRD turns the other player's hidden back into its two real cards.
                    Assert.True(Shows("Player02Card01") && Shows("Player02Card02") && !Shows("PlyActiveCard02"));
                });

                // Two side pots that arrive before the screen is updated each take their own slot
                FieldInfo Pot_Index = typeof(NlhTable6Max01).GetField("SidePotIndex", BindingFlags.Instance | BindingFlags.NonPublic);
                // Holding the UI thread while both pots arrive means neither screen update can run
                // yet; the loop waits up to 500 × 10 ms for the index to reach 3, showing that
                // each pot takes its own slot before drawing.
                Servers.On_Main(() =>
                {
                    Type("ADDSP PotAmount=4.00");
                    Type("ADDSP PotAmount=5.00");
                    for (int i = 0; i < 500 && (int)Pot_Index.GetValue(Table) < 3; i++)
                    {
                        Thread.Sleep(10);
                    }
                });
                Until(() => Text("SidePot3Txt") == "5.00");
                Assert.Equal("4.00", Servers.On_Main(() => Text("SidePot2Txt")));

                // CLRTB resets the table for a new hand.
                Type("CLRTB");
                Until(() => !Shows("SidePot1Txt"));
                Servers.On_Main(() =>
                {
                    Assert.False(Shows("Boardcard01") || Shows("Boardcard05") || Shows("BetLbl02") || Shows("ButtonIcon02") || Shows("Player01Card01") || Shows("SidePot1Txt"));
                    // The main pot label is reset to "0.00" rather than hidden.
                    Assert.Equal("0.00", Text("SidePot0Txt"));
                });
            }
            finally
            {
                Servers.Close_Tables();
            }
        }

        [Fact]
        public void On_My_Turn_The_Allowed_Buttons_Act_And_The_Server_Echoes_The_Action()
        {
            Open(1);
            try
            {
                Type("UPDPB Player_Pos=1 PlayerBalance=20.00");
                // A non-numeric amount is typed first; the Call case then expects the page to
                // replace it with a number.
                Do("type ActionAmountTxt veinte");
                // Each case is the options string the server allows, the button to tap and the
                // action label expected back. "CA|RA|FO" shows Call, Raise and Fold, and "CH|BE"
                // shows Check and Bet.
                foreach ((string Options, string Button, string Action) in new[] { ("CA|RA|FO", "CallBtn", "CALL"), ("CH|BE", "CheckBtn", "CHECK"),
                    ("CH|BE", "BetBtn", "BET"), ("CA|RA|FO", "FoldBtn", "FOLD"), ("CA|RA|FO", "RaiseBtn", "RAISE") })
                {
                    // A fresh WPACT per case reopens the action panel for the user at position 1.
                    Type("WPACT Player_Pos=1 Command_Sequential=" + Options + " PlayerActionAmount=0.50 Player_Bet_Total_Amt=1.00 NextPlayerMinBet=0.50 PlayerMaxTimetoAct=20");
                    Until(() => Shows("ActionPanel") && Shows(Button));
                    Servers.On_Main(() =>
                    {
                        Assert.Equal(Options == "CH|BE", Shows("CheckBtn") && Shows("BetBtn"));
                        Assert.Equal(Options != "CH|BE", Shows("CallBtn") && Shows("FoldBtn") && Shows("RaiseBtn"));
                    });
                    if (Button == "CallBtn")
                    {
                        // The Call button shows the amount to call, and the amount entry is set to
                        // 1.00, replacing the text typed earlier.
                        Assert.Equal(("CALL 0.50", "1.00"), Servers.On_Main(() => (View<SfButton>("CallBtn").Text, View<Entry>("ActionAmountTxt").Text)));
                    }
                    Do("tap " + Button);
                    // The action label and the hidden panel together confirm that the tap was sent
                    // and echoed back.
                    Until(() => Text("ActionTxt01") == Action && !Shows("ActionPanel"));
                    if (Button == "CallBtn" || Button == "RaiseBtn")
                    {
                        // Only Call and Raise put chips in, and their bet labels are expected at
                        // 0.50 and 1.50.
                        Assert.Equal(Button == "CallBtn" ? "0.50" : "1.50", Servers.On_Main(() => Text("BetLbl01")));
                    }
                }
                Assert.Equal("BET 0.50", Servers.On_Main(() => View<SfButton>("BetBtn").Text));
            }
            finally
            {
                Servers.Close_Tables();
            }
        }

        [Fact]
        public void The_Raise_Amount_Keeps_Above_The_Minimum_Within_The_Balance_In_Big_Blind_Steps()
        {
            Open(1);
            try
            {
                Type("UPDPB Player_Pos=1 PlayerBalance=20.00");
                // The other player raises to 1.50, so the user faces a raise when the WPACT prompt
                // arrives.
                Type("PLACT Player_Pos=2 PlayerAction=RAISE PlayerActionAmount=1.50 Player_Bet_Total_Amt=1.50 PlayerBalance=10.00");
                Type("WPACT Player_Pos=1 Command_Sequential=CA|RA|FO PlayerActionAmount=1.50 Player_Bet_Total_Amt=2.00 NextPlayerMinBet=0.50 PlayerMaxTimetoAct=20");
                Until(() => Shows("ActionPanel"));
                // Reads the amount entry and the Raise button label together on the UI thread, so
                // both come from the same moment.
                Func<(string, string)> Raise = () => Servers.On_Main(() => (View<Entry>("ActionAmountTxt").Text, View<SfButton>("RaiseBtn").Text));
                Assert.Equal(("2.00", "RAISE"), Raise());

                Do("type ActionAmountTxt 1.00");
                // An amount typed below the minimum raise is lifted to 3.00.
                Until(() => Raise() == ("3.00", "RAISE"));
                // Plus adds one big blind step of 0.50 (3.00 → 3.50), and minus takes it back.
                Do("tap +");
                Assert.Equal("3.50", Raise().Item1);
                Do("tap -");
                Assert.Equal("3.00", Raise().Item1);
                Do("type ActionAmountTxt 2.40");
                Do("tap -");
                // Minus leaves 2.40 as it is, so an amount already under the minimum is not
                // stepped lower.
                Assert.Equal("2.40", Raise().Item1);

                // With the entry empty, Raise, plus and minus must neither act nor throw, so the
                // panel stays open.
                Do("type ActionAmountTxt");
                Do("tap RaiseBtn");
                Do("tap +");
                Do("tap -");
                Assert.True(Servers.On_Main(() => Shows("ActionPanel")));

                Do("type ActionAmountTxt 25");
                // An amount above the 20.00 balance is capped at the balance, and the button then
                // reads ALLIN.
                Until(() => Raise() == ("20.00", "ALLIN"));
                Do("tap RaiseBtn");
                Until(() => Text("ActionTxt01") == "ALLIN" && Text("BetLbl01") == "20.00");
            }
            finally
            {
                Servers.Close_Tables();
            }
        }

        [Fact]
        public void Chat_Sends_And_Receives_Messages_And_Counts_Them_Until_Closed()
        {
            Open(1);
            try
            {
                using Rival Other = new Rival(Table, 2);
                Open_Menu();
                Do("tap ChatBtn");
                Until(() => Shows("ChattFrm"));
                Do("type MessageSent Hola mesa");
                Do("tap Enviar");
                Until(() => View<SfBadgeView>("MsgQty").BadgeText == "1");
                // Chat text travels in a fixed 1024-byte buffer that holds the UTF-8 message.
                byte[] Data = new byte[1024];
                System.Text.Encoding.UTF8.GetBytes("Buenas").CopyTo(Data, 0);
                // Sends CHATT directly to fill the avatar slot; the long run of empty strings
                // matches SetCommandValues' positional parameters.
                Other.Link.Send(Other.Pull.SetCommandValues("CHATT", "6", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "File: Avatar03.png", Data), Other.Pull);
                Until(() => View<SfBadgeView>("MsgQty").BadgeText == "2");
                Servers.On_Main(() =>
                {
                    TextMessage[] Messages = View<SfChat>("sfChat").Messages.Cast<TextMessage>().ToArray();
                    Assert.Equal(new[] { "UserTest01: Hola mesa", "UserTest02: Buenas" }, Messages.Select(m => m.Author.Name + ": " + m.Text));
                    Assert.Equal("File: Avatar03.png", Messages[1].Author.Avatar.ToString());
                    // The message box is cleared after sending.
                    Assert.Equal("", View<Editor>("MessageSent").Text);
                });
                Do("tap Cerrar");
                Until(() => !Shows("ChattFrm"));
                // Closing the chat resets the unread badge to an empty string.
                Assert.Equal("", Servers.On_Main(() => View<SfBadgeView>("MsgQty").BadgeText));
            }
            finally
            {
                Servers.Close_Tables();
            }
        }

        [Fact]
        public void A_Picked_Avatar_Shows_At_Once_And_Reaches_The_Other_Players()
        {
            Open(1);
            try
            {
                using Rival Other = new Rival(Table, 2);
                Open_Menu();
                Do("tap AvatarBtn");
                Until(() => Shows("AvatarFrm"));
                Assert.Equal(12, Servers.On_Main(() => ((IList)View<SfListView>("AvatarListview").ItemsSource).Count));
                // The list index is zero-based, so index 4 is the fifth avatar, Avatar05.
                Do("pick AvatarListview 4");
                Until(() => !Shows("AvatarFrm"));
                Assert.Equal("File: Avatar05.png", Servers.On_Main(() => View<SfAvatarView>("Avatar01").ImageSource.ToString()));
                // The choice is broadcast: the Rival receives SHWAV with the file name and the
                // user's position 1, padded in fixed-width char fields, hence Trim.
                PanPokerDbStructure Shown = Other.Wait("SHWAV");
                Assert.Equal(("Avatar05.png", "1"), (new string(Shown.Avatar).Trim(), new string(Shown.Player_Pos).Trim()));

                // An ADDAV from the other player updates that player's avatar in slot 02.
                Other.Send("ADDAV", "", "Avatar07.png", "");
                Until(() => View<SfAvatarView>("Avatar02").ImageSource.ToString() == "File: Avatar07.png");
            }
            finally
            {
                Servers.Close_Tables();
            }
        }

        [Fact]
        public void Last_Hands_Show_Players_Cards_Amounts_And_Board_And_Step_Between_Hands()
        {
            // Seeds one finished hand (hand code 2) for the user, with hole cards, a final amount
            // of 4.0 and a full board.
            Run_Sql("insert into Player_Card_History values('UserTest01', '2-Trebol', '3-Trebol', 2, 10, 1, 1);" +
                "insert into Final_Hand_Active_Player values(10, 1, 1, 'UserTest01', 2, 4.0);" +
                "insert into Board_Card_History values(2, 'A-Espada', 'K-Espada', 'Q-Espada', 'J-Espada', '9-Espada', 10, 1, 1);");
            Open(1);
            try
            {
                Open_Menu();
                Do("tap LastHandBtn");
                Until(() => Shows("LastHandfrm"));
                // Flattens the history list to "user card1 card2 amount" per player, then appends
                // the first and fifth board images, so one string captures a whole hand.
                Func<string> Hand = () => Servers.On_Main(() => string.Join(" ", ((IEnumerable)View<SfListView>("lastHandLst").ItemsSource).Cast<GlobalModels.LastHand>()
                    .Select(h => h.User_cd + " " + h.Source_card_01 + " " + h.Source_card_02 + " " + h.Amt.ToString("0.00"))) + " | " + Image("card1Img") + " " + Image("card5Img"));
                // The seeded hand is the latest one shown, and its amount is formatted as 4.00.
                Assert.Equal("UserTest01 Trebol_2 Trebol_3 4.00 | File: Espada_A File: Espada_9", Hand());
                Do("tap Anterior");
                // Anterior moves to the earlier hand already in the database, with two players and
                // a partial board.
                Assert.Equal("UserTest01 Corazon_A Corazon_K 0.00 UserTest02 Espada_10 Trebol_10 2.50 | File: Diamante_10 File: ", Hand());
                Do("tap Anterior");
                // At the oldest hand Anterior stays put; likewise Siguiente at the newest hand
                // stays on the seeded one.
                Assert.StartsWith("UserTest01 Corazon_A", Hand());
                Do("tap Siguiente");
                Assert.StartsWith("UserTest01 Trebol_2", Hand());
                Do("tap Siguiente");
                Assert.StartsWith("UserTest01 Trebol_2", Hand());

                // A last hand with no board row shows an empty board, not the one seen before
                Run_Sql("insert into Player_Card_History values('UserTest01', '4-Trebol', '5-Trebol', 3, 10, 1, 1);");
                Do("tap MenuExp");
                Do("tap LastHandBtn");
                // Cards read "Clear", the amount falls back to 0.00 and both board images are
                // empty, so nothing is carried over from the hand shown before.
                Assert.Equal("UserTest01 Clear Clear 0.00 | File:  File: ", Hand());
            }
            finally
            {
                Servers.Close_Tables();
                // Removes only the seeded hands, leaving any other history rows in place.
                Run_Sql("delete from Player_Card_History where Hand_cd in (2, 3); delete from Final_Hand_Active_Player where Hand_cd = 2; delete from Board_Card_History where hand_cd = 2;");
            }
        }

        [Fact]
        public void Funds_Show_The_Balance_And_Are_Added_Only_Within_The_Table_Limit()
        {
            Open(1);
            try
            {
                Open_Menu();
                Do("tap FondosBtn");
                Until(() => Shows("AddFoundsFrm"));
                // The label reads "Saldo Actual: <amount>"; it is parsed with the invariant
                // culture because the app formats amounts with a dot.
                decimal Balance = decimal.Parse(Servers.On_Main(() => Text("ActualAccountFoundsLbl")).Replace("Saldo Actual: ", ""), System.Globalization.CultureInfo.InvariantCulture);
                Do("type FoundsAmountEntry 30");
                Do("tap Añadir");
                // A successful top-up closes the form and enables FondosBtn again.
                Until(() => Text("playerbalance01") == "30.00" && !Shows("AddFoundsFrm") && View<SfButton>("FondosBtn").IsEnabled);

                Do("tap MenuExp");
                Do("tap FondosBtn");
                Until(() => Shows("AddFoundsFrm"));
                // The account balance drops by exactly the 30 moved to the table.
                Assert.Equal("Saldo Actual: " + (Balance - 30).ToString("0.00"), Servers.On_Main(() => Text("ActualAccountFoundsLbl")));
                Do("type FoundsAmountEntry 30");
                Do("tap Añadir");
                // A second 30 would go over what the table allows, so it is refused with an alert
                // and the table balance stays 30.00.
                Until(() => Servers.Alerted("El monto sobrepasa lo permitido"));
                Assert.Equal("30.00", Servers.On_Main(() => Text("playerbalance01")));
            }
            finally
            {
                Servers.Close_Tables();
            }
        }

        [Fact]
        public void Waiting_For_The_Big_Blind_And_Coming_Back_Are_Told_To_The_Server()
        {
            TextWriter Console_Out = Console.Out;
            StringWriter Log = new StringWriter();
            // The game server prints to the console from its own threads, so the log writer is
            // made thread-safe.
            TextWriter Synced = TextWriter.Synchronized(Log);
            Console.SetOut(Synced);
            // The synchronized writer locks itself while it writes: read the log under the same lock.
            Func<string> Logged = () => { lock (Synced) { return Log.ToString(); } };
            Open(1);
            try
            {
                // BIGWAI is sent without the table-size suffix that Type adds.
                Servers.Game.Send_Line("BIGWAI");
                Until(() => Shows("WaitForBigChk") && View<SfCheckBox>("WaitForBigChk").IsChecked);
                // The page tells the server it is waiting by sending ONWAI, which shows up in the
                // server's printed log.
                Until(() => Logged().Contains("received ONWAI"));
                Do("tap WaitForBigChk");
                // Unticking sends OFFWAI; the checkbox hides only after the server echoes OFFWAI
                // back.
                Until(() => Logged().Contains("received OFFWAI"));
                Type("OFFWAI Player_Pos=1");
                Until(() => !Shows("WaitForBigChk"));

                Type("IMBCK Player_Pos=1");
                Until(() => Shows("ImBackBtn"));
                Do("tap ImBackBtn");
                Until(() => !Shows("ImBackBtn") && Logged().Contains("received IMBCK"));
            }
            finally
            {
                // Console output is restored before the tables close, so later tests print to the
                // real console again.
                Console.SetOut(Console_Out);
                Servers.Close_Tables();
            }
        }

        [Fact]
        public void The_Cashier_Opens_With_The_Users_Page_And_Back_Returns_To_The_Table()
        {
            Open(1);
            try
            {
                Open_Menu();
                Do("tap CashBtn");
                Until(() => Program.Shown_Page() is WebViewpage);
                WebViewpage Cashier = (WebViewpage)Servers.On_Main(Program.Shown_Page);
                // The cashier page loads a web address that carries the current user code as the
                // Payer_User query value.
                Assert.Equal("http://payments.example/Cajero.aspx?Payer_User=UserTest01", ((UrlWebViewSource)Cashier.FindByName<WebView>("WebViewvar").Source).Url);
                Do("back");
                // Going back returns to the very same table instance.
                Until(() => Program.Shown_Page() == Table);
            }
            finally
            {
                Servers.Close_Tables();
            }
        }

        [Fact]
        public void The_Lobby_Button_Keeps_The_Table_Open_And_The_Arrows_Move_Between_Open_Tables()
        {
            Open(0);
            try
            {
                Do("tap MenuExp");
                Do("tap HomeBtn");
                Until(() => Program.Shown_Page() is NlhGames Lobby && Lobby.FindByName<SfListView>("nlhgameslst").ItemsSource != null);
                // The lobby button keeps the table open in the shared table list.
                Assert.Contains(Table, Global_Variables.GametableList.Children);
                Do("pick nlhgameslst 1");
                Until(() => Program.Shown_Page() is NlhTable6Max01 Shown && Shown.Title == "Mesa 2");
                Do("tap <");
                Until(() => Program.Shown_Page() == Table);
                Do("tap HomeBtn");
                Until(() => Program.Shown_Page() is NlhGames Lobby && Lobby.FindByName<SfListView>("nlhgameslst").ItemsSource != null);
                Do("pick nlhgameslst 0");
                // Picking an already open table shows its existing page instead of a new one.
                Until(() => Program.Shown_Page() == Table);

                // The arrows step through the open tables in the shared list, here from Mesa 1 to
                // Mesa 2 and back.
                Do("tap >");
                Until(() => Program.Shown_Page() is NlhTable6Max01 Shown && Shown.Title == "Mesa 2");
                Do("tap <");
                Until(() => Program.Shown_Page() == Table);
            }
            finally
            {
                Servers.Close_Tables();
            }
        }

        [Fact]
        public void Leaving_Asks_First_Then_Closes_The_Link_And_Returns_To_The_Lobby()
        {
            Open(1);
            try
            {
                using Rival Other = new Rival(Table, 2);
                Do("back");
                // With no queued answer the confirm returns false, so the table stays shown.
                Until(() => Servers.Alerted("Desea salir.?"));
                Assert.Same(Table, Servers.On_Main(Program.Shown_Page));
                // The queued true confirms the Salir prompt.
                Servers.Answers.Enqueue(true);
                Do("tap MenuExp");
                Do("tap Salir");
                Until(() => Program.Shown_Page() is NlhGames);
                Assert.DoesNotContain(Table, Global_Variables.GametableList.Children);
                // Leaving tells the server, which relays CLSIT for position 1 to the other player.
                Assert.Equal("1", new string(Other.Wait("CLSIT").Player_Pos).Trim());
            }
            finally
            {
                Servers.Close_Tables();
            }
        }

        [Fact]
        public void Losing_The_Game_Server_Ends_The_Table_With_Its_Message()
        {
            Open(1);
            try
            {
                // Stopping the game server drops the table's link; a new server is started on the
                // same port so that later tests find one.
                Servers.Game.Stop();
                Servers.Game = new GameServer.Server();
                Servers.Game.Start(Global_Variables.Port);
                // The page reacts to the lost link by showing the disconnect alert and returning
                // to the lobby.
                Until(() => Program.Shown_Page() is NlhGames && Servers.Alerted("Se ha desconectado del servidor"));
                Assert.DoesNotContain(Table, Global_Variables.GametableList.Children);
            }
            finally
            {
                Servers.Close_Tables();
            }
        }

        private static void Run_Sql(string sql)
        {
            using SqliteConnection Db = new SqliteConnection("Data Source=" + Servers.Db_Path + ";Pooling=False");
            Db.Open();
            using SqliteCommand Cmd = new SqliteCommand(sql, Db);
            // Microsoft.Data.Sqlite runs every statement in a semicolon-separated batch, so one
            // call can seed or clean several tables.
            Cmd.ExecuteNonQuery();
        }

        // A second player ("UserTest02") at the same table through the program's own game link.
        private sealed class Rival : IDisposable
        {
            public readonly Command_Pull Pull;
            public readonly ComunicationLayer Link;

            public Rival(NlhTable6Max01 table, int seat)
            {
                // The Rival joins the same game and table as the page under test, under its own
                // user code.
                Pull = new Command_Pull(table.game_cd, table.tables_cd, "UserTest02");
                Link = new ComunicationLayer(Pull);
                Link.Start_Conexion("127.0.0.1", Global_Variables.Port);
                Send("REGPL", "", "", "");
                Wait("STASIT");
                // Registering is answered with STASIT, and so is the seat request; only an "OK"
                // sub-command means the seat was granted.
                Send("PRTEC", "", "", "", seat.ToString());
                Assert.Equal("OK", new string(Wait("STASIT").SubCommand).Trim());
            }

            public void Send(string command, string subCommand, string avatar, string amount, string seat = "")
            {
                // The amount goes into two positional fields and the seat into another; "6" and
                // the 1024-byte buffer fill the remaining positions SetCommandValues expects.
                Link.Send(Pull.SetCommandValues(command, subCommand, "", "", "", "", "", "", "", "", "", "", amount, "", "", "", "", "", seat, "", "", amount, "", "6", "", "", "", avatar, new byte[1024]), Pull);
            }

            // Waits for the next record of that command and takes it from the queue.
            public PanPokerDbStructure Wait(string command)
            {
                // T is assigned inside the polled lambda, so it holds the found record once the
                // wait ends.
                PanPokerDbStructure T = null;
                Servers.Wait_Until(() => (T = Pull.Get_First_Command_By_Descr(command)) != null);
                // Removing the record lets a later Wait for the same command find the next one,
                // not this one again.
                Pull.Remove_Command(T);
                return T;
            }

            public void Dispose()
            {
                // Closing the link on dispose makes the server drop the Rival when each using
                // block ends.
                Link.Close_Conexion();
            }
        }
    }
}
