/*
 * A Xamarin.Forms page that draws a ten-seat card table and keeps it in step with a server. The
 * constructor reads a pipe-separated table description and builds arrays of per-seat controls. It
 * then starts two background loops. One loop takes queued commands from Cmm_Pull and passes each
 * to Process_Commands, which routes it to a handler named after the command code. The other loop
 * sends a heartbeat every five seconds. Handlers read trimmed char-array fields from
 * PanPokerDbStructure and convert server seat numbers with Get_Table_Relative_Pos. They then post
 * control changes to the main thread. Command_Stop_Flag is shared by both loops and ends them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using DaldeLia;
using Syncfusion.XForms.BadgeView;
using Syncfusion.XForms.Chat;
using System.Threading.Tasks;
using Syncfusion.XForms.ProgressBar;
using Syncfusion.XForms.ComboBox;
using System.Runtime.CompilerServices;


using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xamarin.Essentials;
using System.Net.NetworkInformation;
using Newtonsoft.Json;
using System.IO.Pipes;
using Syncfusion.XForms.AvatarView;
using Plugin.SimpleAudioPlayer;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.PopupLayout;




using static System.Net.WebRequestMethods;
using System.Xml.Linq;
using Xamarin.Forms.Internals;



namespace DaldeLia
{
    public partial class Nlh10PlayersTable : ContentPage
    {
        List<GlobalModels.AvatarList> AvatarList = new List<GlobalModels.AvatarList>();

        /// <summary>
        /// One entry per seat, indexed by relative seat position minus one; each entry exposes five
        /// card images, Card01 to Card05, which Clear_Single_Player_Cards hides together.
        /// </summary>
        Playercards_cls[] Playercard = new Playercards_cls[10];

        /// <summary>
        /// Parallel per-seat arrays filled by create_Control_Array, all indexed by relative seat
        /// position minus one, so seat 1 uses index 0 and seat 10 uses index 9; the five-slot
        /// arrays hold board cards and pots, with pot slot 0 used as the main pot.
        /// </summary>
        Label[] PlayerName = new Label[10];
        Label[] Playerbalance = new Label[10];
        Image[] BetIcon = new Image[10];
        Label[] BetLbl = new Label[10];
        Image[] Boton = new Image[10];
        Label[] Player_Action_Lbl = new Label[10];
        SfLinearProgressBar[] ProgressPlayer = new SfLinearProgressBar[10];
        Image[] Boardcard = new Image[5];
        Image[] SidePoticon = new Image[5];
        Label[] SidePotTxt = new Label[5];
        SfAvatarView[] PlayerAvatar = new SfAvatarView[10];

        /// <summary>
        /// Looked up by SHCRD through Player_Pos and Card_Ind (1 or 2) to find the images to show
        /// for a seat.
        /// </summary>
        List<Adjacent_Players_Card_Cls> Adjacent_Players_Card = new List<Adjacent_Players_Card_Cls>();

        object objk = new object();

        /// <summary>
        /// PUTBIG appends to this list with the seat number exactly as the server sent it, not the
        /// table-relative one.
        /// </summary>
        List<GlobalModels.Big_No_Wait> Big_No_Wait_List = new List<GlobalModels.Big_No_Wait>();
        string Status_Sit_Value = "";
        bool Entering_Sit_Flag = true;

        /// <summary>
        /// Holds the total bet from the most recent PLACT command.
        /// </summary>
        decimal Public_Player_Bet_Total_Amt = 0.00M;

        List<GlobalModels.LastHand> LastHandLst_var= new List<GlobalModels.LastHand>();

        /// <summary>
        /// Return the session, game and table codes parsed from the table description in the
        /// constructor.
        /// </summary>
        public int get_Sesion_cd() { return Public_Sesion_cd; }
        public int get_game_cd() { return Public_Game_cd; }
        public int get_tables_cd() { return Public_Tables_cd; }

        List<GlobalModels.Board_cards> Board_cards_var = new List<GlobalModels.Board_cards>();

        /// <summary>
        /// These are static, so every instance of this page shares them; Global_Turn_Flag is
        /// volatile because the command loop's thread sets it when STPTUR arrives.
        /// </summary>
        static int Global_Myposition;
        static volatile bool Global_Turn_Flag;
        static bool Flag_Action_Panel_Open;

        ComunicationLayer Comm_Layer;
        Command_Pull Cmm_Pull;
        GettingStartedViewModel Gsvm;
        /// <summary>
        /// Zero while the background loops should run; both loops test it on each pass, and either
        /// loop sets it to 1 when the connection is lost.
        /// </summary>
        volatile int Command_Stop_Flag;
        volatile bool Status_Sit_Flag, Flag_Userbalance;
        bool WakeUp_Stop_Flag;
        /// <summary>
        /// SidePotIndex counts the side pots added by ADDSP; slot 0 of the pot arrays stays the
        /// main pot.
        /// </summary>
        int Command_Stopped, Last_Hand_Last_Index, Last_Hand_Actual_Index, SidePotIndex, TableIndex;
        int Public_Sesion_cd, Public_Game_cd, Public_Tables_cd;
        /// <summary>
        /// Global_Userbalance is written by GUSRBL together with Flag_Userbalance.
        /// </summary>
        decimal Global_Userbalance, Public_Big_Blind_Amt, Public_Min_Entry_Amt;


       

        private int get_TableIndex() { return TableIndex; }

        /// <summary>
        /// The two connection parameters arrive as object and are cast to ComunicationLayer and
        /// Command_Pull, so any other type throws InvalidCastException. TableInfoLbl_Param must
        /// split on '|' into at least eight fields: [0] session, [1] game, [2] table codes, [4]
        /// title, [5] second info line, [6] big blind amount, [7] minimum entry amount. For
        /// example, "3|1|7|x|Mesa A|info|2.00|40.00" gives table code 7, title "Mesa A" and big
        /// blind 2.00.
        /// </summary>
        public Nlh10PlayersTable(object Comm_Layer_Param, object Cmm_Pull_Param, string TableInfoLbl_Param)
		{
            decimal TotalBet = 12M;

            InitializeComponent();

            busyindicator.IsBusy = true;

            // Fixes the culture on this thread to en-US so that decimal.Parse below reads a dot as
            // the decimal separator; with "2.00" and a comma-decimal culture the parse would give
            // a different value or fail.
            System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.GetCultureInfo("en-US");
            
            format_And_Positioning_controls();

            // Builds the per-seat arrays that all the command handlers index into.
            create_Control_Array();
 
            clear_all_sit();

            CLRTB();

            DisableOptions();

            Gsvm = new GettingStartedViewModel();

            Status_Sit_Flag = false;


            // int.Parse and decimal.Parse throw on empty or non-numeric fields, and a description
            // with fewer than eight fields throws IndexOutOfRangeException, which aborts the
            // page's construction.
            var TableInfo1 = TableInfoLbl_Param.Split('|');
            this.Title = TableInfo1[4];
            Public_Sesion_cd = int.Parse(TableInfo1[0]);
            Public_Game_cd = int.Parse(TableInfo1[1]);
            Public_Tables_cd = int.Parse(TableInfo1[2]);
            Public_Big_Blind_Amt= decimal.Parse(TableInfo1[6]);
            Public_Min_Entry_Amt = decimal.Parse(TableInfo1[7]);

            SidePot0Txt.Text = TotalBet.ToString("0.00");


            ActionPanel.IsVisible = false;


            Comm_Layer = (ComunicationLayer)Comm_Layer_Param;
            Cmm_Pull = (Command_Pull)Cmm_Pull_Param;

            TableInfoLbl01.Text = "  " + TableInfo1[4];
            TableInfoLbl02.Text = "  " + TableInfo1[5];
            

            // Null entries are skipped. Every other seat label shows a placeholder and is disabled
            // until server commands change it. The foreach variable is new on each pass, so each
            // queued lambda updates its own label.
            foreach (var My_sit in PlayerName)
            {
                if (My_sit != null)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        My_sit.Text = "Obtener info.";
                        My_sit.IsEnabled = (false);
                    });
                }
            }
            
            
            // Both loops start only after Comm_Layer and Cmm_Pull are assigned, because both loops
            // call into them right away.
            Start_Process_Command();
            Listen_Connection_Status();

            // The busy indicator is cleared as soon as the loops are started; it does not wait for
            // any command to arrive.
            busyindicator.IsBusy = false;
        }

        /// <summary>
        /// Repeats the constructor's layout and reset steps in the same order, without parsing
        /// table info or starting the background loops.
        /// </summary>
        void Running()
        { 
     
            format_And_Positioning_controls();

            create_Control_Array();
 
            clear_all_sit();

            CLRTB();

            DisableOptions();

        }

        /// <summary>
        /// Disables five option buttons; HomeBtn is not touched here, while EnableOptions does
        /// enable it.
        /// </summary>
        void DisableOptions()
        {
            FondosBtn.IsEnabled = false;
            CashBtn.IsEnabled = false;
            AvatarBtn.IsEnabled = false;
            LastHandBtn.IsEnabled = false;
            ChatBtn.IsEnabled = false;

        }

        void EnableOptions()
        {
            FondosBtn.IsEnabled = true;
            CashBtn.IsEnabled = true;
            HomeBtn.IsEnabled = true;
            AvatarBtn.IsEnabled = true;
            LastHandBtn.IsEnabled = true;
            ChatBtn.IsEnabled = true;
        }

        /// <summary>
        /// Runs on a thread-pool task until Command_Stop_Flag becomes nonzero. While connected, it
        /// reads the first queued command, processes it, and only then removes it from the queue.
        /// Process_Commands catches handler exceptions, so a failing command is still removed. On
        /// disconnection it removes the matching table page from GametableList, shows an alert,
        /// replaces the main page with the games list, and stops both loops.
        /// </summary>
        void Start_Process_Command()
        {
            
            
            var Task = System.Threading.Tasks.Task.Run(() =>
            {
                DatalayerCls DataLayer = new DatalayerCls();

                Command_Stopped = 1;

                while (Command_Stop_Flag == 0)
                {
                    try
                    {
                        if (Comm_Layer.Client_Is_Connected())
                        {

                            // The null-conditional call does nothing when no ISet_Locks
                            // implementation is registered for the platform.
                            DependencyService.Get<ISet_Locks>()?.Set_Locks();

                            var Temp_Buffer = Cmm_Pull.Get_First_Command_Struct();

                            if (Temp_Buffer != null)
                            {
                                Process_Commands(Temp_Buffer);
                                Cmm_Pull.Remove_Command(Temp_Buffer);

                            }
                        }
                        else
                        {

                            // Pages are matched by Title. If several pages share this title, the
                            // last match is the one removed; if none matches, ToRemove stays null.
                            ContentPage ToRemove = null;
                            foreach (var page in Global_Variables.GametableList.Children.ToList())
                            {
                                if (page.Title == this.Title)
                                {
                                    ToRemove = page;
                                }
                            }

                            Device.BeginInvokeOnMainThread(() =>
                            {
                                Global_Variables.GametableList.Children.Remove(ToRemove);
                                this.DisplayAlert("Información", "Se ha desconectado del servidor", "OK");
                                Application.Current.MainPage = new NavigationPage(new NlhGames());
                            });

                            
                            // Set after the main-thread work is queued; the while condition then
                            // ends this loop, and the heartbeat loop checks the same flag.
                            Command_Stop_Flag = 1;

                        }
                    }
                    catch (Exception Ex)
                    {
                       // Exceptions are logged and the loop carries on with the next pass.
                       DataLayer.Insert_Error(Ex.Message, "Start_Process_Command");
                    }

                }
            });



            Command_Stopped = 0;
        }

        /// <summary>
        /// Every five seconds this task sends an HRTBT command with all text fields empty and a
        /// zeroed 1024-byte buffer. It stops when WakeUp_Stop_Flag is cleared or Command_Stop_Flag
        /// becomes nonzero. If the client is found disconnected, it sets Command_Stop_Flag and
        /// posts an alert and a return to the games page.
        /// </summary>
        void Listen_Connection_Status()
        {
            

            var Task = System.Threading.Tasks.Task.Run(() =>
            {
                DatalayerCls DataLayer = new DatalayerCls();
                WakeUp_Stop_Flag = true;

                while (WakeUp_Stop_Flag && Command_Stop_Flag == 0)
                {
                    try
                    {
                        // The delay comes first, so the first heartbeat goes out five seconds
                        // after the page starts; Wait blocks this pool thread during the delay.
                        System.Threading.Tasks.Task.Delay(5000 ).Wait();

                        DependencyService.Get<ISet_Locks>()?.Set_Locks();

                        if (Comm_Layer.Client_Is_Connected())
                        {

                            PanPokerDbStructure Comm_Struct = Cmm_Pull.SetCommandValues("HRTBT", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", 
                                                                                        new byte[1024]);
               
                            SendSerialized(Comm_Struct);

                        }
                        else
                        {
                            if (WakeUp_Stop_Flag== true && Command_Stop_Flag == 0)
                            {

                                Command_Stop_Flag = 1;

                                Device.BeginInvokeOnMainThread(() =>
                                {

                                    this.DisplayAlert("Error", "Se ha desconectado del servidor", "OK");
                                });
                                // This is posted after the alert, and main-thread posts run in the
                                // order they are queued.
                                Device.BeginInvokeOnMainThread(() =>
                                {

                                    Application.Current.MainPage = new NavigationPage(new NlhGames());
                                    Global_Variables.GametableList.Children.Remove(this);
                                });



                            }
                        }
                    }
                    catch (Exception Ex)
                    {
                        DataLayer.Insert_Error(Ex.Message, "Listen_Connection_Status");
                    }

                }
            });

        }

        /// <summary>
        /// The command name is the trimmed Command char array. Names that match no case do nothing
        /// and still return true. The method returns false only when a handler throws. Most
        /// handlers only queue work with BeginInvokeOnMainThread, and exceptions inside those
        /// lambdas are raised later on the main thread, not caught here.
        /// </summary>
        Boolean Process_Commands(PanPokerDbStructure T)
		{
            DatalayerCls DataLayer = new DatalayerCls();  

			try
			{
                switch (new string(T.Command).Trim())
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
                    
					case "SONGO":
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

                    // Handled inline: sets the static turn flag that other instances of this page
                    // can see.
                    case "STPTUR":
                        Global_Turn_Flag = true;
                        break;

                    case "CLRPO":
                        CLRPO();
                        break;

                    case "BIGWAI":
                        BIGWAI(); 
                        break;

                    case "OFFWAI":
                        OFFWAI(T);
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


                }


				return true;
			}
			catch (System.Exception Ex)
			{
                DataLayer.Insert_Error(Ex.Message, "Listen_Connection_Status");

                return false;
			}
			
		}

        /// <summary>
        /// All six fields are parsed, and Int32.Parse or Decimal.Parse throws if any of them is
        /// empty. Only the button position and table size affect the display: the button is shown
        /// at its table-relative seat.
        /// </summary>
        void SHWBB(PanPokerDbStructure T)
        {
            int Maxtableplayers = Int32.Parse(new string(T.MaxTablePlayers).Trim());
            int Small_Blind = Int32.Parse(new string(T.Small_Blind_Pos).Trim());
            int Big_Blind = Int32.Parse(new string(T.Big_Blind_Pos).Trim());
            int Button = Int32.Parse(new string(T.Button_Pos).Trim());
            decimal Big_Blind_amt = Decimal.Parse(new string(T.Big_Blind).Trim());
            decimal Small_Blind_amt = Decimal.Parse(new string(T.Small_Blind).Trim());

            Button = Get_Table_Relative_Pos(Button, Maxtableplayers);

            Lit_DealButtons(Button);
        }

        /// <summary>
        /// Enables FondosBtn only; the command's fields are not read.
        /// </summary>
        void ADDFO(PanPokerDbStructure T)
        {

            Device.BeginInvokeOnMainThread(() =>
            {
                FondosBtn.IsEnabled=(true);

            });

        }

        /// <summary>
        /// Stores the subcommand text first and then raises the volatile flag, so a reader that
        /// sees the flag set also sees the new value.
        /// </summary>
        void STASIT(PanPokerDbStructure T)
        {
            Status_Sit_Value = new string(T.SubCommand).Trim();

            Status_Sit_Flag = true;
        }

        /// <summary>
        /// Marks a seat as having posted the big blind. The bet label shows the big-blind amount,
        /// and Big_No_Wait_List records the raw server seat number in Player_pos_tmp. With
        /// subcommand "LOBBY" the seat number is used unchanged; otherwise it is converted to a
        /// table-relative seat. For example, server seat 4 might become relative seat 2, so
        /// BetLbl[1] is updated while the list stores 4.
        /// </summary>
        void PUTBIG(PanPokerDbStructure T)
        {
            var SubsCommand = new string(T.SubCommand).Trim();
            int Player_pos = Int32.Parse(new string(T.Player_Pos).Trim());
            int Player_pos_tmp = Player_pos;
            int Maxplayers = Int32.Parse(new string(T.MaxTablePlayers).Trim());
            decimal Big_blind = Decimal.Parse(new string(T.Big_Blind).Trim());
            
            if (SubsCommand != "LOBBY")
                Player_pos = Get_Table_Relative_Pos(Player_pos, Maxplayers);



            Big_No_Wait_List.Add(new GlobalModels.Big_No_Wait { Big_No_Wait_Ind = true, Big_No_Wait_Pos = Player_pos_tmp });
        
            Device.BeginInvokeOnMainThread(() =>
            {
                BetLbl[Player_pos - 1].Text = Big_blind.ToString("0.00");
                BetIcon[Player_pos - 1].IsVisible = true;
                BetLbl[Player_pos - 1].IsVisible = (true);
            });
        }

        /// <summary>
        /// Resets only the main pot display (slot 0) to 0.00 and shows it; side-pot slots 1 to 4
        /// are left as they are.
        /// </summary>
        void CLRPO()
        {

                Device.BeginInvokeOnMainThread(() =>
                {
                    SidePotTxt[0].Text = "0.00";
                    SidePotTxt[0].IsVisible = (true);
                    SidePoticon[0].IsVisible = true;
                });


        }

        /// <summary>
        /// Sends OFFWAI when the box is unchecked and ONWAI when it is checked, both with empty
        /// fields. The null check covers calls made before the constructor assigns Cmm_Pull, which
        /// happens after InitializeComponent.
        /// </summary>
        void BigWaitChng(object sender, EventArgs e)
        {
            byte[] Temp_buffer = new byte[1024];

            if (Cmm_Pull == null)
                return;

            if (WaitForBigChk.IsChecked == false)
            {
                PanPokerDbStructure Comm_Struct = Cmm_Pull.SetCommandValues("OFFWAI", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", Temp_buffer);
                SendSerialized(Comm_Struct);
            }
            else
            {
                PanPokerDbStructure Comm_Struct = Cmm_Pull.SetCommandValues("ONWAI", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", Temp_buffer);
                SendSerialized(Comm_Struct);
            }
        }

        void BIGWAI()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                WaitForBigChk.IsChecked = true;
                WaitForBigChk.IsVisible = ( true);
            });
        }

        /// <summary>
        /// The main-thread check compares the raw server seat number with Global_Myposition, so
        /// that static has to hold the server's numbering for the wait-for-big-blind box to be
        /// cleared and hidden.
        /// </summary>
        void OFFWAI ( PanPokerDbStructure T)
        {
            int Player_pos = Int32.Parse(new string(T.Player_Pos).Trim());
            int Maxtableplayers = Int32.Parse(new string(T.MaxTablePlayers).Trim());

            Player_pos = Get_Table_Relative_Pos(Player_pos, Maxtableplayers);

            Device.BeginInvokeOnMainThread(() =>
            {
                if (Int32.Parse(new string(T.Player_Pos).Trim()) == Global_Myposition)
                {
                    WaitForBigChk.IsChecked = false;
                    WaitForBigChk.IsVisible = (false);
                }

            });
        }
        
        /// <summary>
        /// For any seat other than relative seat 1, shows two cards from Adjacent_Players_Card,
        /// using the entries whose Player_Pos equals the array index (seat minus one) with Card_Ind
        /// 1 and 2. Index 5 hides Card02 first; the other indexes hide Card01. The try block covers
        /// only queuing the update. If Find returns null because no entry matches, the failure
        /// happens later on the main thread.
        /// </summary>
        void SHCRD(PanPokerDbStructure T)
        {
            
            int Maxplayers = Convert.ToInt32(new string(T.MaxTablePlayers).Trim());
            int Player_pos = Convert.ToInt32(new string(T.Player_Pos).Trim());

            Player_pos = Get_Table_Relative_Pos(Player_pos, Maxplayers);

            DatalayerCls DataLayer = new DatalayerCls();
            try
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (Player_pos > 1)
                    {
                        if (Player_pos - 1 != 5)
                            Playercard[Player_pos - 1].Card01.IsVisible = false;
                        else
                            Playercard[Player_pos - 1].Card02.IsVisible = false;
                    

                        var cards = Adjacent_Players_Card.FindAll(p => p.Player_Pos == Player_pos - 1);

                        Adjacent_Players_Card_Cls Adjacent_Players_Card_Tmp = cards.Find(p => p.Card_Ind == 1);
                        Playercard[Player_pos - 1].Card01.Source = Adjacent_Players_Card_Tmp.Card1;
                        Playercard[Player_pos - 1].Card01.IsVisible = (true);
                        Adjacent_Players_Card_Tmp = cards.Find(p => p.Card_Ind == 2);
                        Playercard[Player_pos - 1].Card02.Source = Adjacent_Players_Card_Tmp.Card2;
                        Playercard[Player_pos - 1].Card02.IsVisible = (true);

                    }

                });
            }
            catch (Exception e)
            {
                DataLayer.Insert_Error(e.Message, "SHCRD");
            }
        }

        /// <summary>
        /// Frees a seat and hides its balance, avatar and cards. With subcommand "Lobby" the seat
        /// number is used unchanged and the label becomes "Entrar"; otherwise it is converted to a
        /// relative seat and the label becomes "Libre".
        /// </summary>
        void CLSIT(PanPokerDbStructure T)
        {
            var SitStatus = "";

            var SubsCommand = new string(T.SubCommand).Trim();
            int Maxplayers = Convert.ToInt32(new string(T.MaxTablePlayers).Trim());
            int Player_pos = Convert.ToInt32(new string(T.Player_Pos).Trim());

            if (SubsCommand != "Lobby")
            {
                 Player_pos = Get_Table_Relative_Pos(Player_pos, Maxplayers);
                 SitStatus = "Libre";
            }
            else
            {
                SitStatus = "Entrar";
            }

               Device.BeginInvokeOnMainThread(() =>
                {
                    PlayerName[Player_pos - 1].Text =  SitStatus ;
                    Playerbalance[Player_pos - 1].IsVisible = (false);
                    PlayerAvatar[Player_pos - 1].ImageSource = "";
                });

            

            Clear_Single_Player_Cards(Player_pos );
        }
        
        /// <summary>
        /// For relative seat 1, clears that seat's cards and shows and enables ImBackBtn. For any
        /// other seat, only disables that seat's name label.
        /// </summary>
        void IMBCK(PanPokerDbStructure T)
        {
            var Maxplayers = Convert.ToInt32(new string(T.MaxTablePlayers).Trim());
            int Player_pos = Convert.ToInt32(new string(T.Player_Pos).Trim());

            Player_pos = Get_Table_Relative_Pos(Player_pos, Maxplayers);

            if (Player_pos == 1)
            {
                Clear_Single_Player_Cards(Player_pos );
                 Device.BeginInvokeOnMainThread(() =>
                {
                    ImBackBtn.IsVisible = (true);
                    ImBackBtn.IsEnabled=(true);

                });
            }
            else
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    PlayerName[Player_pos-1].IsEnabled=(false);
                   
              

                });
            }
        }

        /// <summary>
        /// pos is 1-based, so pos 0 or anything above 10 throws on the main thread when the queued
        /// lambda runs.
        /// </summary>
        void Clear_Single_Player_Cards(int pos)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                Playercard[pos -1].Card01.IsVisible=(false);
                Playercard[pos - 1].Card02.IsVisible=(false);
                Playercard[pos - 1].Card03.IsVisible=(false);
                Playercard[pos - 1].Card04.IsVisible=(false);
                Playercard[pos - 1].Card05.IsVisible=(false);
            });
        }

        /// <summary>
        /// Stores the balance and then raises the volatile flag that other code can poll for it.
        /// </summary>
        void GUSRBL(PanPokerDbStructure T)
        {

            Global_Userbalance = Convert.ToDecimal(new string(T.PlayerBalance).Trim());
            Flag_Userbalance = true;
        }

        /// <summary>
        /// The sender name is the Avatar text from two characters after the first ':'. For
        /// "Usuario: Ana", IndexOf gives 7 and Substring(9) gives "Ana". The message is Binary_Data
        /// decoded as UTF-8 and cut to the character count given in SubCommand. Any parse or range
        /// error is swallowed, and the message is dropped.
        /// </summary>
        void CHATT(PanPokerDbStructure T)
        {
            try
            {
                string User_nm = new string(T.Avatar).Trim();
                User_nm = User_nm.Substring(User_nm.IndexOf(':') + 2);
                string msg = System.Text.Encoding.UTF8.GetString(T.Binary_Data);
                msg = msg.Substring(0, Convert.ToInt16(new string(T.SubCommand).Trim()));
                Gsvm.Send_Message(new string(T.User_cd).Trim(), User_nm, msg);
            }
            catch (Exception)
            {
            }
        }
       
        /// <summary>
        /// The avatar code string is assigned directly as the seat's ImageSource.
        /// </summary>
        void SHWAV(PanPokerDbStructure T)
        {

            var Avatar_cd = new string(T.Avatar).Trim();           

            var Maxplayers = Convert.ToInt32(new string(T.MaxTablePlayers).Trim());
            int Player_pos = Convert.ToInt32(new string(T.Player_Pos).Trim());

            Player_pos = Get_Table_Relative_Pos(Player_pos, Maxplayers);  

            Device.BeginInvokeOnMainThread(() =>
            {
                PlayerAvatar[Player_pos - 1].ImageSource = Avatar_cd;
  
            });
        }

        /// <summary>
        /// Maps the server card code to a client image: it finds the first entry of
        /// App.Server_Original_card that contains the code and takes the App.Mobile_card entry at
        /// the same index. Because the match is by substring, the first entry containing the code
        /// wins. With no match, IndexOf(null) gives -1 and indexing throws.
        /// </summary>
        void RIVER(PanPokerDbStructure T)
        {
            
            var RiverCard = new string(T.River).Trim();
            var Res  = App.Server_Original_card.Find(x => x.Contains (RiverCard));
            var Index=App.Server_Original_card.IndexOf (Res );
            RiverCard = App.Mobile_card[Index ];

            Device.BeginInvokeOnMainThread(() =>
            {
                ISimpleAudioPlayer Audio_Player = Plugin.SimpleAudioPlayer .CrossSimpleAudioPlayer.Current;
                Audio_Player.Load("cardSlide5.wav");
                Audio_Player.Play();


                // Each street resets the main pot text to 0.00 before the new board card is shown.
                SidePotTxt[0].Text = "0.00";
                Boardcard[4].Source = RiverCard;
                Boardcard[4].TranslationX = 25;
                Boardcard[4].IsVisible = ( true);

                 Boardcard[4].TranslationX = 0;

            });
        }

        /// <summary>
        /// Uses the same card-code mapping as RIVER and fills board slot 3.
        /// </summary>
        void TURN(PanPokerDbStructure T)
        {

            var TurnCard = new string(T.Turn).Trim();
            var Res = App.Server_Original_card.Find(x => x.Contains(TurnCard));
            var Index = App.Server_Original_card.IndexOf(Res);
            TurnCard = App.Mobile_card[Index];


            Device.BeginInvokeOnMainThread(() =>
            {

                ISimpleAudioPlayer Audio_Player = Plugin.SimpleAudioPlayer.CrossSimpleAudioPlayer.Current;
                Audio_Player.Load("cardSlide5.wav");
                Audio_Player.Play();


                SidePotTxt[0].Text = "0.00";
                Boardcard[3].Source = TurnCard;
                Boardcard[3].IsVisible = (true);
            });
        }

        /// <summary>
        /// SidePotIndex is incremented before use, so the first side pot goes to slot 1 and slot 0
        /// stays the main pot. Pot_Index copies the value so the queued lambda uses this call's
        /// slot. From the fifth side pot on, the index reaches 5 or more, nothing is shown, and the
        /// counter keeps rising.
        /// </summary>
        void ADDSP(PanPokerDbStructure T)
        {
            decimal SidePotamt = Convert.ToDecimal ( new string(T.PotAmount).Trim());


            SidePotIndex = SidePotIndex + 1;
            int Pot_Index = SidePotIndex;
            if (SidePotIndex < SidePotTxt.Length )
                Device.BeginInvokeOnMainThread(() =>
                {
                    SidePotTxt[Pot_Index].Text = SidePotamt.ToString("0.00");
                    SidePotTxt[Pot_Index].IsVisible = true;
                    SidePoticon[Pot_Index].IsVisible = true;
                });

        }



        /// <summary>
        /// Adds the won amount both to the seat's bet label and to its balance label; "Lobby" keeps
        /// the raw seat number. For example, a balance of "50.00", a bet label of "10.00" and a win
        /// of 30 show 80.00 and 40.00. The balance is read from label text before the update is
        /// queued; a non-numeric label throws.
        /// </summary>
        void WINAM(PanPokerDbStructure T) 
        {
            var SubsCommand = new string(T.SubCommand).Trim();
            decimal PlayerBalancevar = Convert.ToDecimal(new string(T.PlayerBalance).Trim());
            int Player_pos = Convert.ToInt32(new string(T.Player_Pos).Trim());
            int Maxplayers = Convert.ToInt32(new string(T.MaxTablePlayers).Trim());

            if (SubsCommand != "Lobby")
                Player_pos = Get_Table_Relative_Pos(Player_pos, Maxplayers);
            decimal Current_Balance = Convert.ToDecimal(Playerbalance[Player_pos - 1].Text);
            decimal Total_Balance = Current_Balance + PlayerBalancevar;
                        
           Device.BeginInvokeOnMainThread(() =>
            {
                BetLbl[Player_pos - 1].Text = (Decimal.Parse(BetLbl[Player_pos - 1].Text) + PlayerBalancevar).ToString("0.00");
                BetLbl[Player_pos - 1].IsVisible = (true);
                BetIcon[Player_pos - 1].IsVisible = (true);
                Playerbalance[Player_pos - 1].Text = Total_Balance.ToString("0.00");

            });

        }

        /// <summary>
        /// Fills board slots 0 to 2 in a single main-thread callback, using the same card-code
        /// mapping as RIVER for each card and playing the slide sound each time. RoatetImageAsync
        /// is not awaited, so the next card is placed without waiting for it to finish.
        /// </summary>
        void FLOP(PanPokerDbStructure T)
        {

            var FlopCard1 = new string(T.Flop_Card_1).Trim();
            var FlopCard2 = new string(T.Flop_Card_2).Trim();
            var FlopCard3 = new string(T.Flop_Card_3).Trim();


            Device.BeginInvokeOnMainThread(() =>
            {

                
                SidePotTxt[0].Text = "0.00";
                var Res = App.Server_Original_card.Find(x => x.Contains(FlopCard1));
                var Index = App.Server_Original_card.IndexOf(Res);
                var Flop_Client_card = App.Mobile_card[Index];
                Boardcard[0].Source = Flop_Client_card;
                Boardcard[0].IsVisible = (true);

                ISimpleAudioPlayer Audio_Player = Plugin.SimpleAudioPlayer.CrossSimpleAudioPlayer.Current;
                     Audio_Player.Load("cardSlide5.wav");
                     Audio_Player.Play();


                RoatetImageAsync(Boardcard[0]);
                Boardcard[0].Rotation = 0;
                Res = App.Server_Original_card.Find(x => x.Contains(FlopCard2));
                 Index = App.Server_Original_card.IndexOf(Res);
                 Flop_Client_card = App.Mobile_card[Index];
                Boardcard[1].Source = Flop_Client_card;
                Boardcard[1].IsVisible = (true);


                 Audio_Player = Plugin.SimpleAudioPlayer.CrossSimpleAudioPlayer.Current;
                     Audio_Player.Load("cardSlide5.wav");
                     Audio_Player.Play();

                RoatetImageAsync(Boardcard[1]);
                Boardcard[1].Rotation = 0;
                Res = App.Server_Original_card.Find(x => x.Contains(FlopCard3));
                 Index = App.Server_Original_card.IndexOf(Res);
                 Flop_Client_card = App.Mobile_card[Index];
                Boardcard[2].Source = Flop_Client_card;
                Boardcard[2].IsVisible = (true);

                 Audio_Player = Plugin.SimpleAudioPlayer.CrossSimpleAudioPlayer.Current;
                     Audio_Player.Load("cardSlide5.wav");
                     Audio_Player.Play();

                RoatetImageAsync(Boardcard[2]);
                Boardcard[2].Rotation = 0;              
            });

        }

        /// <summary>
        /// Sets one seat's balance through Set_User_Balance; "Lobby" keeps the raw seat number, and
        /// any other subcommand converts it to a relative seat.
        /// </summary>
        void UPDPB(PanPokerDbStructure T)
        {

            var SubsCommand = new string(T.SubCommand).Trim();
            var Maxplayers = Convert.ToInt32(new string(T.MaxTablePlayers).Trim());
            int Player_pos = Convert.ToInt32(new string(T.Player_Pos).Trim());

            if (SubsCommand != "Lobby")
                Player_pos = Get_Table_Relative_Pos(Player_pos, Maxplayers);

            decimal PlayerBalancevar = Convert.ToDecimal(new string(T.PlayerBalance).Trim());

            Set_User_Balance(Player_pos, PlayerBalancevar);


        }

        /// <summary>
        /// Shows a seat's action text and hides its progress bar. The bet label and chip sound
        /// appear only for actions other than FOLD with an amount above zero. The relative seat is
        /// always computed but is used only when the subcommand is not "Lobby". The local
        /// Playerbalance hides the seat-balance array field within this method.
        /// </summary>
        void PLACT(PanPokerDbStructure T)
        {

            var SubsCommand = new string(T.SubCommand).Trim();
            string Player_Action_Cd = new string(T.PlayerAction).Trim();
            decimal PlayerActionAmount = Convert.ToDecimal(new string(T.PlayerActionAmount).Trim());
            int Player_pos = Convert.ToInt32(new string(T.Player_Pos).Trim());
            var Maxplayers = Convert.ToInt32(new string(T.MaxTablePlayers).Trim());
            int Player_pos1 = Get_Table_Relative_Pos(Player_pos, Maxplayers);
            decimal Player_Bet_Total_Amt = Convert.ToDecimal(new string(T.Player_Bet_Total_Amt).Trim());
            decimal Playerbalance = Convert.ToDecimal(new string(T.PlayerBalance).Trim());
            Public_Player_Bet_Total_Amt = Player_Bet_Total_Amt;

            int CalculedPos=0;
            
            if (SubsCommand == "Lobby")
            { CalculedPos = Player_pos; }
            else { CalculedPos = Player_pos1; }


            Device.BeginInvokeOnMainThread(() =>
            {
                if (Player_Action_Cd != "FOLD")
                {
                    if (PlayerActionAmount > 0.0M)
                    {
                        BetLbl[CalculedPos - 1].IsVisible=(true);
                        BetLbl[CalculedPos - 1].Text = Player_Bet_Total_Amt.ToString("0.00");
                        BetIcon[CalculedPos - 1].IsVisible = (true);

                        ISimpleAudioPlayer Audio_Player = Plugin.SimpleAudioPlayer.CrossSimpleAudioPlayer.Current;
                        Audio_Player.Load("chipsHandle1.wav");
                        Audio_Player.Play();
                    }

                }
                Player_Action_Lbl[CalculedPos - 1].IsVisible = (true);

                Player_Action_Lbl[CalculedPos - 1].Text = Player_Action_Cd;
                ProgressPlayer[CalculedPos - 1].IsVisible = (false);
                 
             
                // CHECK plays its own sound, separate from the chip sound used for actions with an
                // amount.
                if (Player_Action_Cd == "CHECK")
                {
                    ISimpleAudioPlayer Audio_Player = Plugin.SimpleAudioPlayer.CrossSimpleAudioPlayer.Current;
                    Audio_Player.Load("diceThrow1.wav");
                    Audio_Player.Play();

           
                }

            });
        }

        void SONGO(PanPokerDbStructure T)
        {
        }


        /// <summary>
        /// Returns the parsed balance label when the seat's name label has any text, otherwise
        /// 0.00; Convert.ToDecimal throws if the balance label is not numeric.
        /// </summary>
        decimal Get_User_Balance(int Player_pos)
        {
            if (PlayerName[Player_pos - 1].Text != "")
                return  Convert.ToDecimal(Playerbalance[Player_pos - 1].Text);
            else
                return 0.00M;

        }

    }         
}
