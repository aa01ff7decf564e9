/*
 * Runs the background loops that keep a poker table page in step with the server, and turns each
 * queued server message into changes on the table's controls. Start_Process_Command takes messages
 * from Cmm_Pull one at a time and hands them to Process_Commands, which picks a handler by the
 * trimmed command code. Listen_Connection_Status sends a heartbeat every five seconds and shares
 * Command_Stop_Flag with the command loop, so either loop noticing a lost connection stops both
 * and returns the app to the games list. Handlers parse fixed-width char fields and convert seat
 * numbers with Get_Table_Relative_Pos, then queue UI changes on the main thread, since the loops
 * run on worker threads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.XForms.Chat;
using Syncfusion.ListView.XForms;
using System.Runtime.CompilerServices;
using System.Timers;
using Syncfusion.XForms.ProgressBar;
using GlobalModels;
using Xamarin.Essentials;
using Plugin.SimpleAudioPlayer;
using Syncfusion.XForms.Buttons;

namespace DaldeLia
{
    public partial class NlhTable6Max01 : ContentPage
    {
        /// <summary>
        /// Starts the worker loop that drains the incoming command queue. The loop runs until
        /// Command_Stop_Flag becomes nonzero, and Command_Stopped is set to 1 only after the loop
        /// has exited.
        /// </summary>
        void Start_Process_Command()
        {
            DatalayerCls DataLayer = new DatalayerCls();
            Task.Run(() =>
            {
                while (Command_Stop_Flag == 0)
                {

                    // Errors from any single pass are logged and the loop carries on with the next
                    // pass, so one bad message does not stop the table.
                    try
                    {
                        if (Comm_Layer.Client_Is_Connected())
                        {
                            // Set_Locks is resolved per pass through DependencyService; the
                            // null-conditional call means platforms with no ISet_Locks
                            // implementation just skip it.
                            DependencyService.Get<ISet_Locks>()?.Set_Locks();
                            PanPokerDbStructure mystruct = Cmm_Pull.Get_First_Command_Struct();
                            if (mystruct != null)
                            {
                                // A command whose code trims to SNDSTA is neither dispatched nor
                                // removed by this loop. Every other command is removed only after
                                // its handler returns, so a handler that throws leaves the message
                                // in the queue for the next pass.
                                if (new String(mystruct.Command).Trim() != "SNDSTA")
                                {
                                    Process_Commands(mystruct);
                                    Cmm_Pull.Remove_Command(mystruct);//Removing the evaluated command
                                }
                            }
                        }
                        else
                        {
                            // On disconnect, the table page to drop is found by matching Title
                            // against the open table pages. If several match, the last one wins.
                            ContentPage onDelete = null;
                            foreach (var cont in Global_Variables.GametableList.Children)
                            {
                                if (cont.Title == this.Title)
                                {
                                    onDelete = cont;
                                }
                            }

                            // Removing the page, showing the alert and swapping MainPage all touch
                            // the UI, so they are queued to the main thread together in this
                            // order.
                            Device.BeginInvokeOnMainThread(() =>
                            {

                                Global_Variables.GametableList.Children.Remove(onDelete);
                                DisplayAlert("Información", "Se ha desconectado del servidor", "OK");
                                Application.Current.MainPage = new NavigationPage(new DaldeLia.NlhGames());
                            });

                            // Setting the flag ends this loop after the current pass and also ends
                            // Listen_Connection_Status, which checks the same flag.
                            Command_Stop_Flag = 1;
                        }
                    }
                    catch (Exception e)
                    {
                        DataLayer.Insert_Error(e.Message, "Start_Process_Command");
                    }

                }
                Command_Stopped = 1;
            });
            // This runs on the calling thread right after the task is queued, marking the loop as
            // running.
            Command_Stopped = 0;
        }

        /// <summary>
        /// Starts the connection watchdog. Each pass waits five seconds first, so the first check
        /// happens five seconds after start. The loop exits when WakeUp_Stop_Flag is cleared or
        /// Command_Stop_Flag becomes nonzero.
        /// </summary>
        void Listen_Connection_Status()
        {
            DatalayerCls DataLayer = new DatalayerCls();
            Task.Run(() =>
            {
                // The flag is raised inside the task, so clearing it from outside only takes
                // effect once the task has started.
                WakeUp_Stop_Flag = true;
                while (WakeUp_Stop_Flag && Command_Stop_Flag == 0)
                {
                    try
                    {
                        Task.Delay(5000).Wait();
                        DependencyService.Get<ISet_Locks>()?.Set_Locks();

                        if (!Comm_Layer.Client_Is_Connected())
                        {
                            // The flags are checked again after the delay so that a stop requested
                            // during the wait does not produce a second alert and page swap.
                            if (WakeUp_Stop_Flag && Command_Stop_Flag == 0)
                            {
                                // Setting the shared stop flag also ends the command loop in
                                // Start_Process_Command.
                                Command_Stop_Flag = 1;

                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    DisplayAlert("Error", "Se ha desconectado del servidor", "OK");
                                });

                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    Application.Current.MainPage = new NavigationPage(new DaldeLia.NlhGames());
                                    Global_Variables.GametableList.Children.Remove(this);
                                });
                            }
                        }
                        else
                        {
                            // While connected, each pass sends an HRTBT heartbeat with all text
                            // fields empty and a 1024-byte zeroed data buffer.
                            PanPokerDbStructure mystruct = Cmm_Pull.SetCommandValues("HRTBT", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", new byte[1024]);
                            SendSerialized(mystruct);
                        }

                    }
                    catch (Exception e)
                    {
                        DataLayer.Insert_Error(e.Message, "Listen_Connection_Status");
                    }
                }
            });
        }

        /// <summary>
        /// Dispatches one message to its handler by its trimmed command code. An unknown code falls
        /// to default and still returns true. False comes back only when a handler throws on this
        /// thread; failures inside actions the handlers queue on the main thread are raised there,
        /// not caught here.
        /// </summary>
        bool Process_Commands(PanPokerDbStructure T)
        {
            DatalayerCls DataLayer = new DatalayerCls();

            try
            {
                string command;
                command = new String(T.Command).Trim();

                switch (command)
                {
                    case "SHWNE":
                        SHWNE(T);
                        break;
                    case "USRST":
                        USRST(T);
                        break;
                    case "MOBT":
                        MOBT(T);
                        break;
                    case "PUTSM":
                        PUTSM(T);
                        break;

                    case "PUTBI":
                        PUTBI(T);
                        break;
                    case "POTBL":
                        POTBL(T);
                        break;
                    case "DEALP":
                        DEALP(T);
                        break;
                    case "WPACT":
                        WPACT(T);
                        break;
                    case "SONGO"://Start game
                        SONGO(T);
                        break;
                    case "PLACT":
                        PLACT(T);
                        break;
                    case "UPDPB":
                        UPDPB(T);
                        break;

                    case "CLBET":
                        CLBET();
                        break;
                    case "FLOP":
                        FLOP(T);
                        break;
                    case "WINAM":
                        WINAM(T);
                        break;
                    case "CLRTB":
                        CLRTB();
                        break;
                    case "ADDSP":
                        ADDSP(T);
                        break;
                    case "TURN":
                        TURN(T);
                        break;
                    case "RIVER":
                        RIVER(T);
                        break;
                    case "SHWAV":
                        SHWAV(T);
                        break;
                    case "GUSRBL":
                        GUSRBL(T);
                        break;
                    case "IMBCK":
                        IMBCK(T);
                        break;
                    case "CLSIT":
                        CLSIT(T);
                        break;
                    case "CLRPLY":
                        CLRPLY(T);
                        break;
                    case "SHCRD":
                        SHCRD(T);
                        break;
                    // STPTUR has no handler method; it only raises Global_Turn_Flag for code that
                    // polls it.
                    case"STPTUR":
                        Global_Turn_Flag = true;
                        break;
                    case "BIGWAI":
                        BIGWAI();
                        break;
                    case "OFFWAI":
                        OFFWAI(T);
                        break;
                    case "CLRPO":
                        CLRPO();
                        break;

                    case "PUTBIG":
                        PUTBIG(T);
                        break;
                    case "STASIT":
                        STASIT(T);
                        break;
                    case "CHATT":
                        CHATT(T);
                        break;
                    case "TPOTBL":
                        TPOTBL(T);
                        break;
                    case "ADDFO":
                        ADDFO(T);
                        break;
                    case "SHWBB":
                        SHWBB(T);
                        break;
                    case "CLRACA":
                        CLRACA(T);
                        break;
                    case "CLRSMG":
                        CLRSMG();
                        break;
                    default:
                        break;

                }

                return true;
            }
            catch (Exception Ex)
            {
                DataLayer.Insert_Error(Ex.Message, "Listen_Connection_Status");
                return false;
            }
        }

        /// <summary>
        /// Calls EnableOptions first, then queues hiding of the start message panel.
        /// </summary>
        void CLRSMG()
        {
            EnableOptions();
            Device.BeginInvokeOnMainThread(() =>
            {
                StartMessageStack.IsVisible = false;
            });
        }

        /// <summary>
        /// Hides the active-card indicator for one seat. The absolute seat is first turned into the
        /// table-relative seat, which indexes PlyActiveCard as 1-based.
        /// </summary>
        void CLRACA(PanPokerDbStructure T)
        {
            int Player_pos = int.Parse(new string(T.Player_Pos).Trim());
            int maxplayer = int.Parse(new string(T.MaxTablePlayers).Trim());
            Player_pos = Get_Table_Relative_Pos(Player_pos, maxplayer);
            Device.BeginInvokeOnMainThread(() =>
            {
                PlyActiveCard[Player_pos - 1].IsVisible = false;
            });
        }

        /// <summary>
        /// Lights the dealer button at the table-relative button seat. The blind positions and
        /// amounts are parsed as well, so a malformed blind field throws before the button is lit.
        /// </summary>
        void SHWBB(PanPokerDbStructure T)
        {
            int maxplayer = int.Parse(new string(T.MaxTablePlayers).Trim());
            int Small_Blind_Pos = int.Parse(new string(T.Small_Blind_Pos).Trim());
            int Big_Blind_Pos = int.Parse(new string(T.Big_Blind_Pos).Trim());
            int Button_Pos = int.Parse(new string(T.Button_Pos).Trim());
            decimal Big_Blind_Amt = decimal.Parse(new string(T.Big_Blind).Trim());
            decimal Small_Blind_Amt = decimal.Parse(new string(T.Small_Blind).Trim());
            Button_Pos = Get_Table_Relative_Pos(Button_Pos, maxplayer);
            Lit_DealButtons(Button_Pos);
        }

        void ADDFO(PanPokerDbStructure T)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                FondosBtn.IsEnabled = true;
            });
        }

        /// <summary>
        /// Stores the sit-status sub-command before raising Status_Sit_Flag, so any code that
        /// checks the flag finds the value already in place.
        /// </summary>
        void STASIT(PanPokerDbStructure T)
        {

            Status_Sit_Value = new String(T.SubCommand).Trim();
            Status_Sit_Flag = true;

        }

        /// <summary>
        /// Shows a posted big blind on a seat. The UI uses the table-relative seat unless the
        /// sub-command is LOBBY, while Big_No_Wait_List records the original absolute seat. For
        /// example, seat 4 on a six-seat table is stored as 4 even if it is drawn at another
        /// relative slot.
        /// </summary>
        void PUTBIG(PanPokerDbStructure T)
        {
            string mycall = new String(T.SubCommand).Trim();
            int Player_pos = int.Parse(new String(T.Player_Pos).Trim());
            int Original_Player_pos = Player_pos;
            int maxplayer = int.Parse(new String(T.MaxTablePlayers).Trim());
            decimal Big_Blind_Amt = decimal.Parse(new String(T.Big_Blind).Trim());

            if (mycall != "LOBBY")
            {
                Player_pos = Get_Table_Relative_Pos(Player_pos, maxplayer);
            }

            Big_No_Wait_List.Add(new GlobalModels.Big_No_Wait()
            {
                Big_No_Wait_Ind = true,
                Big_No_Wait_Pos = Original_Player_pos
            });

            Device.BeginInvokeOnMainThread(() =>
            {
                // The amount is formatted with two decimals, so a big blind of 2 is shown as 2.00.
                BetLbl[Player_pos - 1].Text = Big_Blind_Amt.ToString("0.00");
                BetIcon[Player_pos - 1].IsVisible = true;
                BetLbl[Player_pos - 1].IsVisible = true;
            });
        }

        /// <summary>
        /// Index 0 of the pot arrays is the main pot; this resets its text to 0.00 and makes it and
        /// its icon visible.
        /// </summary>
        void CLRPO()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                SidePotTxt[0].Text = "0.00";
                SidePotTxt[0].IsVisible = true;
                SidePoticon[0].IsVisible = true;
            });
        }

        /// <summary>
        /// Runs when the wait-for-big-blind check box changes. Unchecked sends OFFWAI and checked
        /// sends ONWAI, each with empty fields and a zeroed 1024-byte buffer. Nothing is sent while
        /// Cmm_Pull is null.
        /// </summary>
        void BigWaitChng(Object sender, EventArgs e)
        {
            byte[] binary_Data = new byte[1024];
            if (Cmm_Pull != null)
            {
                if (WaitForBigChk.IsChecked == false)
                {
                    PanPokerDbStructure SendStruct = Cmm_Pull.SetCommandValues("OFFWAI", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", binary_Data);//Build Send Structure
                    SendSerialized(SendStruct);//Send Serilized
                }
                else
                {
                    PanPokerDbStructure SendStruct = Cmm_Pull.SetCommandValues("ONWAI", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", binary_Data);//Build Send Structure
                    SendSerialized(SendStruct);//Send Serilized
                }
            }
        }

        /// <summary>
        /// Driven by the server: ticks and shows the wait-for-big-blind box.
        /// </summary>
        void BIGWAI()//Activar el checkbox y hacerlo visible
        {
            //Activar el checkbox y hacerlo visible
            Device.BeginInvokeOnMainThread(() =>
            {
                //Toggle Button
                WaitForBigChk.IsChecked = true;
                WaitForBigChk.IsVisible = true;
            });
        }

        /// <summary>
        /// The relative seat computed here is not used inside the queued action; the check compares
        /// the absolute seat from the message with Global_Myposition, so only the local player's
        /// box is unticked and hidden.
        /// </summary>
        void OFFWAI(PanPokerDbStructure T)
        {
            int Player_pos = int.Parse(new String(T.Player_Pos).Trim());
            int maxplayer = int.Parse(new String(T.MaxTablePlayers).Trim());
            Player_pos = Get_Table_Relative_Pos(Player_pos, maxplayer);
            Device.BeginInvokeOnMainThread(() =>
            {
                if (int.Parse(new String(T.Player_Pos).Trim()) == Global_Myposition)
                {
                    //Toggle Button
                    WaitForBigChk.IsChecked = false;
                    WaitForBigChk.IsVisible = false;
                }
            });
        }

        /// <summary>
        /// Reveals a seat's hole cards from the saved Adjacent_Players_Card entries. Seat 1 is
        /// skipped entirely. The entries are matched on the zero-based seat (Player_pos - 1), and
        /// both the Card_Ind 1 and Card_Ind 2 entries must exist, or reading Card1 or Card2 throws
        /// inside the queued action.
        /// </summary>
        void SHCRD(PanPokerDbStructure T)//Show Card
        {
            int maxplayer = System.Convert.ToInt32(new String(T.MaxTablePlayers).Trim());
            int Player_pos = System.Convert.ToInt32(new String(T.Player_Pos).Trim());
            Player_pos = Get_Table_Relative_Pos(Player_pos, maxplayer);


            DatalayerCls DataLayer = new DatalayerCls();
            // This try covers only queuing the action; anything thrown while it runs on the main
            // thread is not logged here.
            try
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    PlyActiveCard[Player_pos - 1].IsVisible = false;
                    if (Player_pos > 1)
                    {

                        // Zero-based slot 5 (relative seat 6) hides Card02 before the swap, and
                        // every other seat hides Card01.
                        if ((Player_pos - 1) != 5)
                        {
                            Playercard[Player_pos - 1].Card01.IsVisible = false;

                        }
                        else
                        {
                            Playercard[Player_pos - 1].Card02.IsVisible = false;

                        }

                        List<Adjacent_Players_Card_Cls> cards = Adjacent_Players_Card.FindAll(p => p.Player_Pos == (Player_pos - 1));
                        Adjacent_Players_Card_Cls card = cards.Find(p => p.Card_Ind == 1);
                        Playercard[Player_pos - 1].Card01.Source = card.Card1;
                        Playercard[Player_pos - 1].Card01.IsVisible = true;
                        card = cards.Find(p => p.Card_Ind == 2);
                        Playercard[Player_pos - 1].Card02.Source = card.Card2;
                        Playercard[Player_pos - 1].Card02.IsVisible = true;

                    }
                });
            }
            catch (Exception ex)
            {
                DataLayer.Insert_Error(ex.Message, "SHCRD");
            }

        }

        /// <summary>
        /// Removes a player from a seat: hides the seat block and active-card indicator, then
        /// clears its card images. A Lobby sub-command uses the seat number as sent, without
        /// relative conversion.
        /// </summary>
        void CLSIT(PanPokerDbStructure T)//Single Player Clear
        {
            string mycall;

            mycall = new String(T.SubCommand).Trim();


            int maxplayer = System.Convert.ToInt32(new String(T.MaxTablePlayers).Trim());
            int Player_pos = System.Convert.ToInt32(new String(T.Player_Pos).Trim());
            if (mycall != "Lobby")
            {
                Player_pos = Get_Table_Relative_Pos(Player_pos, maxplayer);
            }

            Device.BeginInvokeOnMainThread(() =>
            {
                PlayerBloc[Player_pos - 1].IsVisible = false;
                PlyActiveCard[Player_pos - 1].IsVisible = false;
            });
            Clear_Single_Player_Cards(Player_pos);
        }

        /// <summary>
        /// Marks a seat as away by hiding its active-card indicator and disabling its block.
        /// Relative seat 1 also has its cards cleared and gets ImBackBtn shown and enabled.
        /// </summary>
        void IMBCK(PanPokerDbStructure T)
        {
            int maxplayer = System.Convert.ToInt32(new String(T.MaxTablePlayers).Trim());
            int Player_pos = System.Convert.ToInt32(new String(T.Player_Pos).Trim());

            Player_pos = Get_Table_Relative_Pos(Player_pos, maxplayer);

            if (Player_pos == 1)
            {
                Clear_Single_Player_Cards(Player_pos);
                Device.BeginInvokeOnMainThread(() =>
                {
                    ImBackBtn.IsVisible = true;
                    ImBackBtn.IsEnabled = true;
                    PlyActiveCard[Player_pos - 1].IsVisible = false;
                    PlayerBloc[Player_pos - 1].IsEnabled = false;
                });
            }
            else
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    PlyActiveCard[Player_pos - 1].IsVisible = false;
                    PlayerBloc[Player_pos - 1].IsEnabled = false;
                });
            }
        }

        /// <summary>
        /// Takes a 1-based relative seat and hides all five card images and the active-card
        /// indicator for it. Seat 0 or a seat past the array length throws when the queued action
        /// runs.
        /// </summary>
        void Clear_Single_Player_Cards(int pos)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                Playercard[pos - 1].Card01.IsVisible = false;
                Playercard[pos - 1].Card02.IsVisible = false;
                Playercard[pos - 1].Card03.IsVisible = false;
                Playercard[pos - 1].Card04.IsVisible = false;
                Playercard[pos - 1].Card05.IsVisible = false;
                PlyActiveCard[pos - 1].IsVisible = false;
            });
        }

        /// <summary>
        /// Stores the balance from the message before raising Flag_Userbalance, so any code that
        /// polls the flag reads the new value.
        /// </summary>
        void GUSRBL(PanPokerDbStructure T)
        {
            Global_Userbalance = System.Convert.ToDecimal(new String(T.PlayerBalance).Trim());
            Flag_Userbalance = true;
        }

        /// <summary>
        /// The avatar code string is assigned straight to ImageSource, which Xamarin.Forms converts
        /// from a string to an image source.
        /// </summary>
        void SHWAV(PanPokerDbStructure T)
        {
            string Avatar_cd;
            Avatar_cd = new String(T.Avatar).Trim();
            int maxplayer = System.Convert.ToInt32(new String(T.MaxTablePlayers).Trim());
            int Player_pos = System.Convert.ToInt32(new String(T.Player_Pos).Trim());
            Player_pos = Get_Table_Relative_Pos(Player_pos, maxplayer);
            Device.BeginInvokeOnMainThread(() =>
            {
                PlayerAvatar[Player_pos - 1].ImageSource = Avatar_cd;
            });
        }

        /// <summary>
        /// Places the river card in board slot 4. The server card code is matched to the first
        /// App.Server_Original_card entry containing it, and the image at the same index of
        /// App.Mobile_card is used, so the two lists must stay parallel. A code with no match gives
        /// index -1 and the lookup throws.
        /// </summary>
        void RIVER(PanPokerDbStructure T)
        {
            string RiberCard = new String(T.River).Trim();

            string card_tmp = App.Server_Original_card.Find(x => x.Contains(RiberCard));
            string card = App.Mobile_card[App.Server_Original_card.IndexOf(card_tmp)];

            Device.BeginInvokeOnMainThread(() =>
            {
                var AudioPlayer = CrossSimpleAudioPlayer.Current;
                AudioPlayer.Load("cardSlide5.wav");
                AudioPlayer.Play();
                SidePotTxt[0].Text = "0.00";
                Boardcard[4].Source = card;
                // The X offset is set to 25 and then back to 0 within the same queued action, so
                // the card ends up at its normal place.
                Boardcard[4].TranslationX = 25;
                Boardcard[4].IsVisible = true;
                Boardcard[4].TranslationX = 0;
            });
        }

        /// <summary>
        /// Places the turn card in board slot 3, using the same parallel-list lookup as RIVER. Like
        /// each street handler, it also resets the main pot text to 0.00.
        /// </summary>
        void TURN(PanPokerDbStructure T)
        {
            string TurnCard = new String(T.Turn).Trim();

            string card_tmp = App.Server_Original_card.Find(x => x.Contains(TurnCard));
            string card = App.Mobile_card[App.Server_Original_card.IndexOf(card_tmp)];

            Device.BeginInvokeOnMainThread(() =>
            {
                var AudioPlayer = CrossSimpleAudioPlayer.Current;
                AudioPlayer.Load("cardSlide5.wav");
                AudioPlayer.Play();
                SidePotTxt[0].Text = "0.00";
                Boardcard[3].Source = card;
                Boardcard[3].IsVisible = true;
            });
        }

        /// <summary>
        /// Shows one more side pot. The counter is raised before use, so slot 0 stays the main pot
        /// and each ADDSP takes the next slot. Once the counter reaches SidePotTxt.Length, later
        /// pots are still counted but not drawn; with four slots, only indices 1 to 3 are ever
        /// shown.
        /// </summary>
        void ADDSP(PanPokerDbStructure T)
        {
            decimal SidePotamt = System.Convert.ToDecimal(new String(T.PotAmount).Trim());
            SidePotIndex++;
            // The index is copied to a local so the queued action uses this call's slot even if
            // another ADDSP raises the counter first.
            int Pot_Index = SidePotIndex;
            if (Pot_Index < SidePotTxt.Length)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    SidePotTxt[Pot_Index].Text = SidePotamt.ToString("0.00");
                    SidePotTxt[Pot_Index].IsVisible = true;
                    SidePoticon[Pot_Index].IsVisible = true;
                });
            }
        }

        /// <summary>
        /// Credits a win to a seat. The amount is added both to the seat's bet label and to its
        /// balance label. For example, a balance of 100.00 and a win of 25.50 shows 125.50. A Lobby
        /// sub-command keeps the absolute seat.
        /// </summary>
        void WINAM(PanPokerDbStructure T)
        {
            string mycall;
            mycall = new String(T.SubCommand).Trim();

            decimal PlayerBalancevar = System.Convert.ToDecimal(new String(T.PlayerBalance).Trim());
            int Player_pos = System.Convert.ToInt32(new String(T.Player_Pos).Trim());

            int maxplayer = System.Convert.ToInt32(new String(T.MaxTablePlayers).Trim());
            if (mycall != "Lobby")
            {
                Player_pos = Get_Table_Relative_Pos(Player_pos, maxplayer);
            }

            // The new balance is read from the label's current text before queuing, so the label
            // must hold a number Convert.ToDecimal can parse.
            decimal Total_Balance = System.Convert.ToDecimal(Playerbalance[Player_pos - 1].Text) + PlayerBalancevar;


            Device.BeginInvokeOnMainThread(() =>
            {
                BetLbl[Player_pos - 1].Text = (decimal.Parse(BetLbl[Player_pos - 1].Text) + PlayerBalancevar).ToString("0.00");
                BetLbl[Player_pos - 1].IsVisible = true;
                BetIcon[Player_pos - 1].IsVisible = true;
                Playerbalance[Player_pos - 1].Text = Total_Balance.ToString("0.00");
            });
        }

        /// <summary>
        /// Deals the three flop cards into board slots 0 to 2. The card lookups run inside the
        /// main-thread action, so an unmatched code throws there rather than in Process_Commands.
        /// </summary>
        void FLOP(PanPokerDbStructure T)
        {
            string flop_card_01 = new String(T.Flop_Card_1).Trim();
            string flop_card_02 = new String(T.Flop_Card_2).Trim();
            string flop_card_03 = new String(T.Flop_Card_3).Trim();
            Device.BeginInvokeOnMainThread(() =>
            {
                SidePotTxt[0].Text = "0.00";

                string card_tmp = App.Server_Original_card.Find(x => x.Contains(flop_card_01));
                string card = App.Mobile_card[App.Server_Original_card.IndexOf(card_tmp)];
                Boardcard[0].Source = card;
                Boardcard[0].IsVisible = true;
                var AudioPlayer = CrossSimpleAudioPlayer.Current;
                AudioPlayer.Load("cardSlide5.wav");
                AudioPlayer.Play();
                // The rotation call is not awaited, so the next card is set up right away and
                // Rotation is set to 0 straight after.
                RoatetImageAsync(Boardcard[0]);
                Boardcard[0].Rotation = 0;

                card_tmp = App.Server_Original_card.Find(x => x.Contains(flop_card_02));
                card = App.Mobile_card[App.Server_Original_card.IndexOf(card_tmp)];
                Boardcard[1].Source = card;
                Boardcard[1].IsVisible = true;
                var AudioPlayer1 = CrossSimpleAudioPlayer.Current;
                AudioPlayer1.Load("cardSlide5.wav");
                AudioPlayer1.Play();
                RoatetImageAsync(Boardcard[1]);
                Boardcard[1].Rotation = 0;

                card_tmp = App.Server_Original_card.Find(x => x.Contains(flop_card_03));
                card = App.Mobile_card[App.Server_Original_card.IndexOf(card_tmp)];
                Boardcard[2].Source = card;
                Boardcard[2].IsVisible = true;
                var AudioPlayer2 = CrossSimpleAudioPlayer.Current;
                AudioPlayer2.Load("cardSlide5.wav");
                AudioPlayer2.Play();
                RoatetImageAsync(Boardcard[2]);
                Boardcard[2].Rotation = 0;
            });
        }

        /// <summary>
        /// Parses the seat and new balance and passes them to Set_User_Balance, keeping the
        /// absolute seat when the sub-command is Lobby.
        /// </summary>
        void UPDPB(PanPokerDbStructure T)
        {
            string mycall;
            mycall = new String(T.SubCommand).Trim();

            int maxplayer = System.Convert.ToInt32(new String(T.MaxTablePlayers).Trim());
            int Player_pos = System.Convert.ToInt32(new String(T.Player_Pos).Trim());
            if (mycall != "Lobby")
            {
                Player_pos = Get_Table_Relative_Pos(Player_pos, maxplayer);
            }

            decimal Player_Balance_amt = System.Convert.ToDecimal(new String(T.PlayerBalance).Trim());
            Set_User_Balance(Player_pos, Player_Balance_amt);
        }

        /// <summary>
        /// Shows another player's action at their seat. The bet label shows the player's running
        /// total for the round, not this action's amount, and only when the action is not FOLD and
        /// the amount is above zero. The action code becomes the label text, and the seat's
        /// progress bar is hidden.
        /// </summary>
        void PLACT(PanPokerDbStructure T)//Player Action
        {
            string mycall;
            string Player_Action_Cd;
            decimal PlayerActionAmount;
            decimal Player_Bet_Total_Amt;
            int Player_pos;
            int CalculedPos;
            int maxplayer;
            decimal PlayerBalanceAmount;

            mycall = new String(T.SubCommand).Trim();
            Player_Action_Cd = new String(T.PlayerAction).Trim();
            PlayerActionAmount = System.Convert.ToDecimal(new String(T.PlayerActionAmount).Trim());
            Player_pos = System.Convert.ToInt32(new String(T.Player_Pos).Trim());
            maxplayer = System.Convert.ToInt32(new String(T.MaxTablePlayers).Trim());
            // The relative seat is always computed, but it is used only when the sub-command is
            // not Lobby.
            int Player_rel_pos = Get_Table_Relative_Pos(Player_pos, maxplayer);
            Player_Bet_Total_Amt = System.Convert.ToDecimal(new String(T.Player_Bet_Total_Amt).Trim());
            PlayerBalanceAmount = System.Convert.ToDecimal(new String(T.PlayerBalance).Trim());
            // The running total is saved to a page field before the UI work is queued, so other
            // code can read the latest bet total.
            Public_Player_Bet_Total_Amt = Player_Bet_Total_Amt;

            if (mycall == "Lobby")
            {
                CalculedPos = Player_pos;
            }
            else
            {
                CalculedPos = Player_rel_pos;
            }


            Device.BeginInvokeOnMainThread(() =>
            {
                if (Player_Action_Cd != "FOLD")
                {
                    if (PlayerActionAmount > 0)
                    {
                        BetLbl[CalculedPos - 1].IsVisible = true;
                        BetLbl[CalculedPos - 1].Text = Player_Bet_Total_Amt.ToString("0.00");
                        BetIcon[CalculedPos - 1].IsVisible = true;
                        var AudioPlayer = CrossSimpleAudioPlayer.Current;
                        AudioPlayer.Load("chipsHandle1.wav");
                        AudioPlayer.Play();
                    }
                }
                Player_Action_Lbl[CalculedPos - 1].IsVisible = true;
                Player_Action_Lbl[CalculedPos - 1].Text = Player_Action_Cd;
                ProgressPlayer[CalculedPos - 1].IsVisible = false;
                // CHECK plays its own sound; other actions with an amount use the chips sound
                // above.
                if (Player_Action_Cd == "CHECK")
                {
                    var AudioPlayer = CrossSimpleAudioPlayer.Current;
                    AudioPlayer.Load("diceThrow1.wav");
                    AudioPlayer.Play();
                }
            });
        }

        void SONGO(PanPokerDbStructure T)
        {

        }

        /// <summary>
        /// Returns the shown balance of a 1-based seat, or 0 when the seat's name label is an empty
        /// string, which is taken as an empty seat.
        /// </summary>
        decimal Get_User_Balance(int Player_pos)
        {
            if(PlayerName[Player_pos - 1].Text != "")
            {
                return System.Convert.ToDecimal(Playerbalance[Player_pos - 1].Text);
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Hides the five action buttons and re-enables Fold, Check, Call and Raise so they are
        /// ready when the panel is next shown.
        /// </summary>
        void Clear_Action_Panel()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                this.FoldBtn.IsVisible = false;
                this.CheckBtn.IsVisible = false;
                this.CallBtn.IsVisible = false;
                this.BetBtn.IsVisible = false;
                this.RaiseBtn.IsVisible = false;
                this.FoldBtn.IsEnabled = true;
                this.CheckBtn.IsEnabled = true;
                this.CallBtn.IsEnabled = true;
                this.RaiseBtn.IsEnabled = true;
            });
        }

    }//Fin de Page



}
