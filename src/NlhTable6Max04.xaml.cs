/*
 * Code-behind for a six-seat No-Limit Hold'em table page. The constructor splits a pipe-delimited
 * table description into session, game and table codes, blinds and a minimum entry amount. It then
 * binds the numbered XAML seat, board and pot elements into index-based arrays and resets them.
 * Finally it starts command processing and a heartbeat, and takes a seat at once when the
 * description says the player is already seated. Helpers that touch controls from other threads
 * queue their work with Device.BeginInvokeOnMainThread.
 */
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.ProgressBar;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Syncfusion.XForms.Chat;
using GlobalModels;
using System.Globalization;
using Plugin.SimpleAudioPlayer;
using System.Threading;
using System.Web;
using static Xamarin.Essentials.Permissions;
using System.Net.NetworkInformation;


namespace DaldeLia
{
	public partial class NlhTable6Max04 : ContentPage
	{
        /// <summary>
        /// Read-only accessors for the codes parsed from the table description in the constructor.
        /// </summary>
        public int get_Sesion_cd() { return this.Public_Sesion_cd; }
        public int get_game_cd() { return this.Public_Game_cd; }
        public int get_tables_cd() { return this.Public_Tables_cd; }
        int get_TableIndex() { return this.TableIndex; }

        /// <summary>
        /// Per-seat control arrays are sized for ten seats and indexed by seat number minus one;
        /// slots whose XAML element does not exist stay null.
        /// </summary>
        readonly Playercards_cls[] Playercard = new Playercards_cls[10];
        readonly Label[] PlayerName = new Label[10];
        readonly Label[] Playerbalance = new Label[10];
        readonly Image[] BetIcon = new Image[10];
        readonly Label[] BetLbl = new Label[10];
        readonly Image[] Boton = new Image[10];
        readonly Label[] Player_Action_Lbl = new Label[10];
        readonly SfLinearProgressBar[] ProgressPlayer = new SfLinearProgressBar[10];
        /// <summary>
        /// Board card, side-pot icon and side-pot text arrays hold five entries each.
        /// </summary>
        readonly Image[] Boardcard = new Image[5];
        readonly Grid[] PlayerBloc = new Grid[10];
        readonly Image[] SidePoticon = new Image[5];
        readonly Label[] SidePotTxt = new Label[5];
        readonly Image[] PlyActiveCard = new Image[10];
        readonly SfButton[] EntrarObj = new SfButton[10];
        readonly Syncfusion.XForms.AvatarView.SfAvatarView[] PlayerAvatar = new Syncfusion.XForms.AvatarView.SfAvatarView[10];
        readonly List<GlobalModels.AvatarList> AvatarList = new List<GlobalModels.AvatarList>();
        List<Adjacent_Players_Card_Cls> Adjacent_Players_Card = new List<Adjacent_Players_Card_Cls>();
        object objk = new object();        
        List<GlobalModels.Big_No_Wait> Big_No_Wait_List = new List<GlobalModels.Big_No_Wait>();
        string Status_Sit_Value = "";
        bool Entering_Sit_Flag = true;
        decimal Public_Player_Bet_Total_Amt = (decimal)0.00;
        Frame popuplayout = new Frame();
        Label child = new Label();
        List<GlobalModels.LastHand> LastHandLst_var = new List<GlobalModels.LastHand>();
        List<GlobalModels.Board_cards> Board_cards_var = new List<GlobalModels.Board_cards>();
        ComunicationLayer Comm_Layer;
        /// <summary>
        /// These flags are volatile because they are read and written from more than one thread.
        /// </summary>
        volatile int Command_Stop_Flag;
        volatile bool Status_Sit_Flag, Flag_Userbalance, Global_Turn_Flag, IsDisconnectedVar;
        bool Flag_Action_Panel_Open, WakeUp_Stop_Flag;
        int Command_Stopped, Global_Myposition, SidePotIndex, TableIndex;
        decimal Global_Userbalance, Public_Min_Entry_Amt;

        /// <summary>
        /// The TableInfoLbl_Param fields are used by position: 0 to 2 are integer codes, 4 is the
        /// table name, 5 is the blinds text, 6 and 7 are decimals, 8 to 10 feed the start message
        /// and 11 and 12 control seating.
        /// </summary>
        public NlhTable6Max04(object Comm_Layer_Param, object Cmm_Pull_Param, string TableInfoLbl_Param)
        {
            decimal idle_countdown = 12;
            string[] TableInfoLblPar_Array = new string[3];
            ScreenSize_Cls ScreenSize_Obj = new ScreenSize_Cls();
            
            // InitializeComponent must run first because FindByName and the named controls used
            // below only resolve after the XAML is loaded.
            InitializeComponent();            
            Global_Turn_Flag = true;
            popuplayout.BorderColor = Color.White;            
            popuplayout.IsVisible = true;
            popuplayout.WidthRequest = 300;
            popuplayout.HeightRequest = 300;
            child.Text = "Hola Mundo";
            // The culture is forced before the decimal.Parse calls, so a field such as "2.50"
            // reads as 2.5 even on a device whose locale uses a comma separator.
            System.Threading.Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
            Format_And_Location_Controls();
            // The control arrays are filled before the clear methods run, because those methods
            // walk the arrays.
            create_Control_Array(6);
            clear_all_sit();
            clear_Table();
            Clear_Active_Player_Cards();
            CLRTB();
            DisableOptions();
            Gsvm = new GettingStartedViewModel();
            Status_Sit_Flag = false;
            TableInfoLblPar_Array = TableInfoLbl_Param.Split('|');
            Title = TableInfoLblPar_Array[4];
            Public_Sesion_cd = int.Parse(TableInfoLblPar_Array[0]);
            Public_Game_cd = int.Parse(TableInfoLblPar_Array[1]);
            Public_Tables_cd = int.Parse(TableInfoLblPar_Array[2]);
            Public_Big_Blind_Amt = decimal.Parse(TableInfoLblPar_Array[6]);
            Public_Min_Entry_Amt = decimal.Parse(TableInfoLblPar_Array[7]);
            // With idle_countdown at 12, the "0.00" format shows "12.00".
            SidePot0Txt.Text = idle_countdown.ToString("0.00");            
            ActionPanel.IsVisible = false;
            Comm_Layer = (ComunicationLayer)Comm_Layer_Param;
            Cmm_Pull = (Command_Pull)Cmm_Pull_Param;
            // The start-message labels are filled only when field 9 parses to zero.
            if (int.Parse(TableInfoLblPar_Array[9]) == 0)
            {
                TableStartNameLbl.Text = "Mesa: " + TableInfoLblPar_Array[4];
                TableStartLbl.Text = "Inicia con: " + TableInfoLblPar_Array[8] + " jugadores";
                TableBlindsLbl.Text = "Siegas: " + TableInfoLblPar_Array[5];
                StartMessage01.Text = "NLH";
                StartMessage02.Text = TableInfoLblPar_Array[10] + " - MAX";
            }

            TableDescr.Text = Public_Tables_cd.ToString() + " | " + TableInfoLblPar_Array[4] + " | " + TableInfoLblPar_Array[5];
            Command_Stopped = 0;
            // The command loop and the heartbeat are started before any automatic seating. The
            // heartbeat task is started without being awaited.
            IsConnected();
            Start_Process_Command();
            new HeartbeatMonitor(this).Start_Heartbeat_Async();

            // Any value other than "0" in field 11 marks the player as already seated. Field 12
            // then supplies the seat passed to Sit, and Entering_Sit_Flag is cleared.
            if (TableInfoLblPar_Array[11] != "0")
            {
                Entering_Sit_Flag = false;
                Global_Myposition = int.Parse(TableInfoLblPar_Array[12]);
                Sit(Global_Myposition);

            }
        }
        private void ToggleMenu(object sender, EventArgs e)
        {
            MenuExp.IsVisible = !MenuExp.IsVisible;
            return;
        }
        private void CloseMenu(object sender, EventArgs e)
        {
            MenuExp.IsVisible = false;
            return;
        }
        /// <summary>
        /// Shows an action sheet with three options plus Cancel and awaits the user's choice.
        /// </summary>
        async void OnActionSheetSimpleClicked(object sender, EventArgs e)
        {
            string[] str = new string[3];
            str[0] = "Cambiar avatar";
            str[1] = "Añadir fondos";
            str[2] = "Salir";

            var option = await DisplayActionSheet("Acciones", "Cancelar", null, str);
        }
        /// <summary>
        /// Hides the seat buttons synchronously on the calling thread. Each slot is touched only
        /// when its named XAML button exists, which keeps seats absent from the layout from being
        /// dereferenced.
        /// </summary>
        void Clear_Enter_Circle()
        {

            if (FindByName("EntrarBtn01") != null)
                EntrarObj[0].IsVisible = false;

            if (FindByName("EntrarBtn02") != null)
                EntrarObj[1].IsVisible = false;

            if (FindByName("EntrarBtn03") != null)
                EntrarObj[2].IsVisible = false;

            if (FindByName("EntrarBtn04") != null)
                EntrarObj[3].IsVisible = false;

            if (FindByName("EntrarBtn05") != null)
                EntrarObj[4].IsVisible = false;

            if (FindByName("EntrarBtn06") != null)
                EntrarObj[5].IsVisible = false;

            if (FindByName("EntrarBtn07") != null)
                EntrarObj[6].IsVisible = false;

            if (FindByName("EntrarBtn08") != null)
                EntrarObj[7].IsVisible = false;

            if (FindByName("EntrarBtn09") != null)
                EntrarObj[8].IsVisible = false;

            if (FindByName("EntrarBtn10") != null)
                EntrarObj[9].IsVisible = false;
        }
        void Expander_Unfocused(System.Object sender, System.EventArgs e)
        {
            return;
        }
        void Expander_Clicked(System.Object sender, System.EventArgs e)
        {
            MenuExp.Focus();
        }
        void Expander_Colap(System.Object sender, System.EventArgs e)
        {
        }
        /// <summary>
        /// Does the same job as Clear_Enter_Circle, but queues the work on the UI thread and skips
        /// null slots, so it can be called from background threads.
        /// </summary>
        void ClrearEnterBtn()
        {
            Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
            {
                foreach (var EntrarBtn in EntrarObj)
                {
                    if (EntrarBtn != null)
                    {
                        EntrarBtn.IsVisible = false;
                    }
                }
            });
        }
        /// <summary>
        /// Hides every seat's active-card image on the UI thread, skipping seats with no matching
        /// control.
        /// </summary>
        void Clear_Active_Player_Cards()
        {
            Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
            {
                foreach (var P_Active_Card in PlyActiveCard)
                {
                    if (P_Active_Card != null)
                    {
                        P_Active_Card.IsVisible = false;
                    }
                }
            });
        }
        /// <summary>
        /// On phones the main layout gets a fixed size of about 411.43 by 731.43. Tablets and other
        /// idioms keep their XAML size.
        /// </summary>
        private void Format_And_Location_Controls()
        {
            double _ScreenWidth = Global_Variables.ScreenWidth;
            double _ScreenHeight = Global_Variables.ScreenHeight;
            double ScreenWidth = Global_Variables.ScreenWidth / Global_Variables.density;
            double ScreenHeight = Global_Variables.ScreenHeight / Global_Variables.density;            

            if (Device.Idiom != TargetIdiom.Tablet)
            {
                if (Device.Idiom == TargetIdiom.Phone)
                {
                    this.MainScreen.WidthRequest = 411.428571428571;
                    this.MainScreen.HeightRequest = 731.428571428571;
                }
            }            
        }        

        /// <summary>
        /// Looks up each seat's controls by name. Pos is the one-based seat number padded to two
        /// digits, so i = 0 gives "01" and resolves "PlayerBlock01", "playername01" and so on.
        /// FindByName returns null for names not present in the page, so those slots remain null.
        /// </summary>
        private void create_Control_Array(int Max_Players_Qty)
        {
            for (int i = 0; i < 10; i++)
            {
                string Pos = (i + 1).ToString("00");
                // Card image names are built from "Player0" plus the unpadded seat number, not
                // from Pos.
                Playercard[i] = new Playercards_cls
                {
                    Card01 = (Image)FindByName("Player0" + (i + 1) + "Card01"),
                    Card02 = (Image)FindByName("Player0" + (i + 1) + "Card02"),
                    Card03 = (Image)FindByName("Player0" + (i + 1) + "Card03"),
                    Card04 = (Image)FindByName("Player0" + (i + 1) + "Card04"),
                    Card05 = (Image)FindByName("Player0" + (i + 1) + "Card05")
                };
                PlayerBloc[i] = (Grid)FindByName("PlayerBlock" + Pos);
                PlayerName[i] = (Label)FindByName("playername" + Pos);
                Playerbalance[i] = (Label)FindByName("playerbalance" + Pos);
                BetIcon[i] = (Image)FindByName("BetIcon" + Pos);
                BetLbl[i] = (Label)FindByName("BetLbl" + Pos);
                Boton[i] = (Image)FindByName("ButtonIcon" + Pos);
                ProgressPlayer[i] = (SfLinearProgressBar)FindByName("PlayerProgress" + Pos);
                PlyActiveCard[i] = (Image)FindByName("PlyActiveCard" + Pos);
                PlayerAvatar[i] = (Syncfusion.XForms.AvatarView.SfAvatarView)FindByName("Avatar" + Pos);
                Player_Action_Lbl[i] = (Label)FindByName("ActionTxt" + Pos);
                EntrarObj[i] = (SfButton)FindByName("EntrarBtn" + Pos);
            }

            // Board cards are numbered 01 to 05, while pot icons and side-pot labels are numbered
            // from 0, so i = 2 binds "Boardcard03", "Poticon2" and "SidePot2Txt".
            for (int i = 0; i < 5; i++)
            {
                Boardcard[i] = (Image)FindByName("Boardcard0" + (i + 1));
                SidePoticon[i] = (Image)FindByName("Poticon" + i);
                SidePotTxt[i] = (Label)FindByName("SidePot" + i + "Txt");
            }
        }

        /// <summary>
        /// Disables the menu option buttons on the UI thread. HomeBtn is not changed here.
        /// </summary>
        private void DisableOptions()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                FondosBtn.IsEnabled = false;
                CashBtn.IsEnabled = false;
                AvatarBtn.IsEnabled = false;
                LastHandBtn.IsEnabled = false;
                ChatBtn.IsEnabled = false;
            });
        }

        /// <summary>
        /// Re-enables the option buttons on the UI thread. Unlike DisableOptions, it also sets
        /// HomeBtn enabled.
        /// </summary>
        private void EnableOptions()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                FondosBtn.IsEnabled = true;
                CashBtn.IsEnabled = true;
                HomeBtn.IsEnabled = true;
                AvatarBtn.IsEnabled = true;
                LastHandBtn.IsEnabled = true;
                ChatBtn.IsEnabled = true;
            });
        }
	}
}
