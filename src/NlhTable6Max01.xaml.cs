/*
 * Builds and runs a six-seat card-table page: it lays out seat blocks, board cards, pots and bet
 * markers, then starts the command and connection loops. The constructor runs in a fixed order. It
 * loads the XAML, positions controls from the screen size, calls create_Control_Array with 6, and
 * clears the table. Next it parses a pipe-delimited table description into codes and amounts,
 * stores the two communication objects, and starts processing. The per-seat arrays hold ten slots,
 * so loops over them skip null entries. Some hide methods post their work to the UI thread with
 * BeginInvokeOnMainThread, so callers may use them from worker threads.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using GlobalModels;
using Newtonsoft.Json;
using Plugin.SimpleAudioPlayer;
using Syncfusion.XForms.AvatarView;
using Syncfusion.XForms.TextInputLayout;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DaldeLia
{
    public partial class NlhTable6Max01 : ContentPage
    {
        /// <summary>
        /// Read-only access to the session, game and table codes parsed from fields 0, 1 and 2 of
        /// the constructor's description string.
        /// </summary>
        public Int32 Sesion_cd
        {
            get { return Public_Sesion_cd; }
        }

        public Int32 game_cd
        {
            get { return Public_Game_cd; }
        }

        public Int32 tables_cd
        {
            get { return Public_Tables_cd; }
        }

        Int32 get_TableIndex()
        {
            return TableIndex;
        }

        /// <summary>
        /// The per-seat arrays below hold ten slots, but this page asks create_Control_Array for
        /// six seats, so any slot may still be null when iterated.
        /// </summary>
        List<AvatarList> AvatarList = new List<AvatarList>();

        Playercards_cls[] Playercard= new Playercards_cls[10];
        Label[] PlayerName = new Label[10];
        Label[] Playerbalance = new Label[10];
        Image[] BetIcon= new Image[10];
        Label[] BetLbl= new Label[10];
        Image[] Boton= new Image[10];
        Label[] Player_Action_Lbl = new Label[10];

        Syncfusion.XForms.ProgressBar.SfLinearProgressBar[] ProgressPlayer = new Syncfusion.XForms.ProgressBar.SfLinearProgressBar[10];
        Image[] Boardcard = new Image[5];
        StackLayout[] PlayerBloc = new StackLayout[10];
        Image[] SidePoticon = new Image[5];
        Label[] SidePotTxt = new Label[5];

        Image[] PlyActiveCard = new Image[10];

        Syncfusion.XForms.Buttons.SfButton[] EntrarObj = new Syncfusion.XForms.Buttons.SfButton[10];

        Syncfusion.XForms.AvatarView.SfAvatarView[] PlayerAvatar = new Syncfusion.XForms.AvatarView.SfAvatarView[10];

        List<Adjacent_Players_Card_Cls> Adjacent_Players_Card = new List<Adjacent_Players_Card_Cls>();

        object objk = new object();

        List<Big_No_Wait> Big_No_Wait_List = new List<Big_No_Wait>();
        string Status_Sit_Value = "";

        Boolean Entering_Sit_Flag = true;

        Decimal Public_Player_Bet_Total_Amt = 0.00M;

        List<LastHand> LastHandLst_var = new List<LastHand>();

        List<Board_cards> Board_cards_var= new List<Board_cards>();

        ComunicationLayer Comm_Layer;
        Command_Pull Cmm_Pull;
        GettingStartedViewModel Gsvm;
        /// <summary>
        /// Marked volatile so that a write on one thread is seen by reads on other threads without
        /// locking.
        /// </summary>
        volatile Int32 Command_Stop_Flag;
        volatile Boolean Status_Sit_Flag, Flag_Userbalance, Global_Turn_Flag;
        Boolean Flag_Action_Panel_Open, WakeUp_Stop_Flag;
        Int32 Command_Stopped, Global_Myposition, Last_Hand_Last_Index, Last_Hand_Actual_Index, MsgQtyvar, SidePotIndex, TableIndex;
        Int32 Public_Sesion_cd, Public_Game_cd, Public_Tables_cd;
        Decimal Global_Userbalance, Public_Big_Blind_Amt, Public_Min_Entry_Amt, Public_MaxStreetAmt;

        /// <summary>
        /// TableInfoLbl_Param must split on '|' into at least eleven fields. Fields 0 to 2 are
        /// integer codes, 4 is the title, 5 the blinds text, 6 and 7 decimal amounts, 8 the start
        /// count, 9 an integer flag and 10 the seat-limit text. Fewer fields throw
        /// IndexOutOfRangeException, and a non-numeric field throws FormatException.
        /// </summary>
        public NlhTable6Max01(Object Comm_Layer_Param, Object Cmm_Pull_Param,String TableInfoLbl_Param)
        {
            Decimal BoardPot_var = 12.00M;
            string[] TableInfoLbl_var = new string[3];

            // InitializeComponent must run first, because every following step reads named XAML
            // controls that it creates.
            InitializeComponent();

            // Fixes the thread culture to en-US so the Decimal.Parse calls below read '.' as the
            // decimal point. For example, "0.50" parses to 0.50 whatever the device locale is.
            Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.GetCultureInfo("en-US");

            // Layout is sized before the control arrays are built and before the clear routines
            // run over them.
            Format_And_Location_Controls();
            create_Control_Array(6);
            clear_all_sit();
            clear_Table();
            Clear_Active_Player_Cards();
            CLRTB();
            DisableOptions();

            Gsvm = new GettingStartedViewModel();

            Status_Sit_Flag = false;

            
            // Split replaces the three-slot array created above, so its length is the number of
            // fields in the parameter.
            TableInfoLbl_var = TableInfoLbl_Param.Split('|');
            this.Title = TableInfoLbl_var[4];
            Public_Sesion_cd = Int32.Parse(TableInfoLbl_var[0]);
            Public_Game_cd = Int32.Parse(TableInfoLbl_var[1]);
            Public_Tables_cd = Int32.Parse(TableInfoLbl_var[2]);
            Public_Big_Blind_Amt = Decimal.Parse(TableInfoLbl_var[6]);
            Public_Min_Entry_Amt = Decimal.Parse(TableInfoLbl_var[7]);

            // The "0.00" format always gives two decimals, so 12.00M is shown as "12.00".
            SidePot0Txt.Text = BoardPot_var.ToString("0.00");

            ActionPanel.IsVisible = false;

            // These explicit casts throw InvalidCastException if the objects are of another type;
            // a null reference passes through as null.
            Comm_Layer = (ComunicationLayer)Comm_Layer_Param;
            Cmm_Pull = (Command_Pull)Cmm_Pull_Param;

            // The start banner with table name, start count and blinds is shown only when field 9
            // parses to 0; otherwise those labels keep their XAML visibility.
            if (Int32.Parse(TableInfoLbl_var[9]) == 0)
            {
                TableStartNameLbl.Text = "Mesa: " + TableInfoLbl_var[4];
                TableStartLbl.Text = "Inicia con: " + TableInfoLbl_var[8] + " jugadores";
                TableBlindsLbl.Text = "Siegas: " + TableInfoLbl_var[5];
                StartMessage01.Text = "NLH";
                StartMessage02.Text = TableInfoLbl_var[10] + " - MAX";

                StartMessage01.IsVisible = true;
                StartMessage02.IsVisible = true;
                TableStartNameLbl.IsVisible = true;
                TableStartLbl.IsVisible = true;
                TableBlindsLbl.IsVisible = true;
            }

            TableDescr.Text = Public_Tables_cd.ToString() + " | " + TableInfoLbl_var[4] + " | " + TableInfoLbl_var[5];

            // Processing starts last, after the codes, amounts and communication objects it may
            // depend on are all set.
            Start_Process_Command();
            Listen_Connection_Status();

        }

        /// <summary>
        /// Hides the seat buttons one by one, and touches slot N only when a control named
        /// EntrarBtnNN exists in this page's name scope. Unlike ClrearEnterBtn it runs on the
        /// calling thread, so it must be called from the UI thread.
        /// </summary>
        void Clear_Enter_Circle()
        {

            if (this.FindByName("EntrarBtn01") != null)
            {
                EntrarObj[0].IsVisible = false;
            }
            if (this.FindByName("EntrarBtn02") != null)
            {
                EntrarObj[1].IsVisible = false;
            }
            if (this.FindByName("EntrarBtn03") != null)
            {
                EntrarObj[2].IsVisible = false;
            }
            if (this.FindByName("EntrarBtn04") != null)
            {
                EntrarObj[3].IsVisible = false;
            }
            if (this.FindByName("EntrarBtn05") != null)
            {
                EntrarObj[4].IsVisible = false;
            }
            if (this.FindByName("EntrarBtn06") != null)
            {
                EntrarObj[5].IsVisible = false;
            }
            if (this.FindByName("EntrarBtn07") != null)
            {
                EntrarObj[6].IsVisible = false;
            }
            if (this.FindByName("EntrarBtn08") != null)
            {
                EntrarObj[7].IsVisible = false;
            }
            if (this.FindByName("EntrarBtn09") != null)
            {
                EntrarObj[8].IsVisible = false;
            }
            if (this.FindByName("EntrarBtn10") != null)
            {
                EntrarObj[9].IsVisible = false;
            }
        }

        private void Expander_Unfocused(System.Object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Focuses the menu and grows its layout box to 135 by 400 so the expanded content fits.
        /// </summary>
        private void Expander_Clicked(System.Object sender, System.EventArgs e)
        {
            MenuExp.Focus();
            AbsoluteLayout.SetLayoutBounds(MenuExp, new Rectangle(0.055, 0.01, 135, 400));
        }

        /// <summary>
        /// Collapses the menu and shrinks its box back to 25 by 25, the same size Expander_Colap
        /// uses.
        /// </summary>
        private void Grid_Clicked(System.Object sender, System.EventArgs e)
        {
            MenuExp.IsExpanded = false;
            AbsoluteLayout.SetLayoutBounds(MenuExp, new Rectangle(0.055, 0.01, 25, 25));
        }

        private void Expander_Colap(System.Object sender, System.EventArgs e)
        {
            AbsoluteLayout.SetLayoutBounds(MenuExp, new Rectangle(0.055, 0.01, 25, 25));
        }

        /// <summary>
        /// Hides every seat button that has been created. The work is posted to the main thread, so
        /// it runs after the caller returns, not at once.
        /// </summary>
        void ClrearEnterBtn()
        {
            Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
            {
                foreach (Syncfusion.XForms.Buttons.SfButton Card in EntrarObj)
                {
                    if (Card != null)
                    {
                        Card.IsVisible = false;
                    }
                }
            });
        }

        /// <summary>
        /// Hides all active-player card images on the main thread, skipping slots that
        /// create_Control_Array has not filled.
        /// </summary>
        void Clear_Active_Player_Cards()
        {
            Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
            {
                foreach (Image Card in PlyActiveCard)
                {
                    if (Card != null)
                    {
                        Card.IsVisible = false;
                    }
                }
            });
        }

        /// <summary>
        /// Sizes each element from the screen in device-independent units. Each height is (K /
        /// ipx_width) * RowHeight1 / 100 and each width is (K / ipx_height) * ScreenWidthValue /
        /// 100, where K is a per-element constant. For example, on a 718.86 by 411.43 screen
        /// RowHeight1 is about 349.71. A player block (K 10000 for height, 9000 for width) then
        /// gets a height of 13.911 * 349.71 / 100, about 48.65, and a width of 21.875 * 718.86 /
        /// 100, about 157.25.
        /// </summary>
        void Format_And_Location_Controls()
        {
            // Dividing raw screen pixels by the density gives the units Xamarin.Forms layouts use.
            Double ScreenWidthValue = Global_Variables.ScreenWidth / Global_Variables.density;
            Double ScreenHeightValue = Global_Variables.ScreenHeight / Global_Variables.density;

            // RowHeight1 is 85% of the screen height on every idiom, so the sizing below uses it
            // even on phones, where the grid rows keep their XAML values.
            double RowHeight1 = ScreenHeightValue * 85.0 / 100.0;
            double RowHeight2;
            double Rct_Card_Height;
            double Rct_Card_Width;

            //718.857142857143,411.428571428571 iPhone X width rate 1.75, height rate 1.7495  721x412

            double ipx_width = 718.857142857143;
            double ipx_height = 411.428571428571;

            // Only tablets get explicit grid rows of 2%, 85% and 13% of the height, plus a
            // full-width column. RowHeight2 is assigned and used only inside this branch.
            if (Device.Idiom == TargetIdiom.Tablet)
            {
                // Default value in Table Cell row 1 is "*", that's why Image of Cards and Controls inside Grid displays in center.
                // For smartphones put 0 in ros 0 centers content in Grid. For Tables put ScreenHeightValue * 85.0 / 100.0 to place
                // at bottom of screen.
                Img01.Aspect = Aspect.Fill;
                ((TableGrid01.RowDefinitions[0]).Height) = ScreenHeightValue * 2.0 / 100.0;

                RowHeight1 = ScreenHeightValue * 85.0 / 100.0;
                RowHeight2 = ScreenHeightValue * 13.0 / 100.0;

                ((TableGrid01.RowDefinitions[1]).Height) = RowHeight1;
                ((TableGrid01.RowDefinitions[2]).Height) = RowHeight2;
                ((TableGrid01.ColumnDefinitions[0]).Width) = ScreenWidthValue;
            }

            // The table image is stretched to the full screen width on every idiom.
            Img01.WidthRequest = ScreenWidthValue;
            

            Rct_Card_Height = ((10000.0 / ipx_width) * (RowHeight1)) / 100.0;
            Rct_Card_Width = ((9000.0 / ipx_height) * (ScreenWidthValue)) / 100.0;

            // Seat blocks 02 and 03 share x 0.005 and mirror blocks 06 and 05 at x 0.995, with y
            // values of 0.7 and 0.32. Blocks 01 and 04 sit at x 0.49, with y 1.0 and 0.01.
            AbsoluteLayout.SetLayoutBounds(PlayerBlock01, new Rectangle(0.49, 1.0 , Rct_Card_Width, Rct_Card_Height));
            AbsoluteLayout.SetLayoutBounds(PlayerBlock02, new Rectangle(0.005, 0.7, Rct_Card_Width, Rct_Card_Height));
            AbsoluteLayout.SetLayoutBounds(PlayerBlock03, new Rectangle(0.005, 0.32, Rct_Card_Width, Rct_Card_Height));
            AbsoluteLayout.SetLayoutBounds(PlayerBlock04, new Rectangle(0.49, 0.01, Rct_Card_Width, Rct_Card_Height));
            AbsoluteLayout.SetLayoutBounds(PlayerBlock05, new Rectangle(0.995, 0.32, Rct_Card_Width, Rct_Card_Height));
            AbsoluteLayout.SetLayoutBounds(PlayerBlock06, new Rectangle(0.995, 0.7, Rct_Card_Width, Rct_Card_Height));

            // The board-card block uses larger constants, 20000 for height and 22500 for width,
            // giving about twice the seat-block height and 2.5 times its width.
            Rct_Card_Height = ((20000.0 / ipx_width) * (RowHeight1)) / 100.0;
            Rct_Card_Width = ((22500.0 / ipx_height) * (ScreenWidthValue)) / 100.0;

            AbsoluteLayout.SetLayoutBounds(BoardCardBlock, new Rectangle(0.5, 0.45, Rct_Card_Width, Rct_Card_Height));


            // Each seat gets four markers, set in the same order for every seat: action text, bet
            // icon, dealer-style button icon and bet label. Only the constant pair and the
            // position change between seats.
            Rct_Card_Height = ((4500.0 / ipx_width) * (RowHeight1)) / 100.0;
            Rct_Card_Width = ((4500.0 / ipx_height) * (ScreenWidthValue)) / 100.0;

            AbsoluteLayout.SetLayoutBounds(ActionTxt01, new Rectangle(0.51, 0.82, Rct_Card_Width, Rct_Card_Height));
            Rct_Card_Height = ((2500.0 / ipx_width) * (RowHeight1)) / 100.0;
            Rct_Card_Width = ((2500.0 / ipx_height) * (ScreenWidthValue)) / 100.0;

            AbsoluteLayout.SetLayoutBounds(BetIcon01, new Rectangle(0.39, 0.85, Rct_Card_Width, Rct_Card_Height));
            Rct_Card_Height = ((3000.0 / ipx_width) * (RowHeight1)) / 100.0;
            Rct_Card_Width = ((4000.0 / ipx_height) * (ScreenWidthValue)) / 100.0;

            AbsoluteLayout.SetLayoutBounds(ButtonIcon01, new Rectangle(0.35, 0.92, Rct_Card_Width, Rct_Card_Height));
            // A wide, short constant pair (2000 high, 9500 wide) makes room for the bet amount
            // text.
            Rct_Card_Height = ((2000.0 / ipx_width) * (RowHeight1)) / 100.0;
            Rct_Card_Width = ((9500.0 / ipx_height) * (ScreenWidthValue)) / 100.0;

            AbsoluteLayout.SetLayoutBounds(BetLbl01, new Rectangle(0.55, 0.85, Rct_Card_Width, Rct_Card_Height));
            Rct_Card_Height = ((4500.0 / ipx_width) * (RowHeight1)) / 100.0;
            Rct_Card_Width = ((4500.0 / ipx_height) * (ScreenWidthValue)) / 100.0;

            AbsoluteLayout.SetLayoutBounds(ActionTxt02, new Rectangle(0.13, 0.605, Rct_Card_Width, Rct_Card_Height));
            Rct_Card_Height = ((2500.0 / ipx_width) * (RowHeight1)) / 100.0;
            Rct_Card_Width = ((2500.0 / ipx_height) * (ScreenWidthValue)) / 100.0;

            AbsoluteLayout.SetLayoutBounds(BetIcon02, new Rectangle(0.175, 0.655, Rct_Card_Width, Rct_Card_Height));
            Rct_Card_Height = ((3000.0 / ipx_width) * (RowHeight1)) / 100.0;
            Rct_Card_Width = ((4000.0 / ipx_height) * (ScreenWidthValue)) / 100.0;

            AbsoluteLayout.SetLayoutBounds(ButtonIcon02, new Rectangle(0.27, 0.72, Rct_Card_Width, Rct_Card_Height));
            Rct_Card_Height = ((2000.0 / ipx_width) * (RowHeight1)) / 100.0;
            Rct_Card_Width = ((9500.0 / ipx_height) * (ScreenWidthValue)) / 100.0;

            AbsoluteLayout.SetLayoutBounds(BetLbl02, new Rectangle(0.29, 0.65, Rct_Card_Width, Rct_Card_Height));
            Rct_Card_Height = ((4500.0 / ipx_width) * (RowHeight1)) / 100.0;
            Rct_Card_Width = ((4500.0 / ipx_height) * (ScreenWidthValue)) / 100.0;

            AbsoluteLayout.SetLayoutBounds(ActionTxt03, new Rectangle(0.13, 0.245, Rct_Card_Width, Rct_Card_Height));
            Rct_Card_Height = ((2500.0 / ipx_width) * (RowHeight1)) / 100.0;
            Rct_Card_Width = ((2500.0 / ipx_height) * (ScreenWidthValue)) / 100.0;

            AbsoluteLayout.SetLayoutBounds(BetIcon03, new Rectangle(0.175, 0.315, Rct_Card_Width, Rct_Card_Height));
            Rct_Card_Height = ((3000.0 / ipx_width) * (RowHeight1)) / 100.0;
            Rct_Card_Width = ((4000.0 / ipx_height) * (ScreenWidthValue)) / 100.0;

            AbsoluteLayout.SetLayoutBounds(ButtonIcon03, new Rectangle(0.115, 0.36, Rct_Card_Width, Rct_Card_Height));
            Rct_Card_Height = ((2000.0 / ipx_width) * (RowHeight1)) / 100.0;
            Rct_Card_Width = ((9500.0 / ipx_height) * (ScreenWidthValue)) / 100.0;

            AbsoluteLayout.SetLayoutBounds(BetLbl03, new Rectangle(0.29, 0.31, Rct_Card_Width, Rct_Card_Height));
            Rct_Card_Height = ((4500.0 / ipx_width) * (RowHeight1)) / 100.0;
            Rct_Card_Width = ((4500.0 / ipx_height) * (ScreenWidthValue)) / 100.0;

            AbsoluteLayout.SetLayoutBounds(ActionTxt04, new Rectangle(0.51, 0.18, Rct_Card_Width, Rct_Card_Height));
            Rct_Card_Height = ((2500.0 / ipx_width) * (RowHeight1)) / 100.0;
            Rct_Card_Width = ((2500.0 / ipx_height) * (ScreenWidthValue)) / 100.0;

            AbsoluteLayout.SetLayoutBounds(BetIcon04, new Rectangle(0.39, 0.16, Rct_Card_Width, Rct_Card_Height));
            Rct_Card_Height = ((3000.0 / ipx_width) * (RowHeight1)) / 100.0;
            Rct_Card_Width = ((4000.0 / ipx_height) * (ScreenWidthValue)) / 100.0;

            AbsoluteLayout.SetLayoutBounds(ButtonIcon04, new Rectangle(0.3, 0.085, Rct_Card_Width, Rct_Card_Height));
            Rct_Card_Height = ((2000.0 / ipx_width) * (RowHeight1)) / 100.0;
            Rct_Card_Width = ((9500.0 / ipx_height) * (ScreenWidthValue)) / 100.0;

            AbsoluteLayout.SetLayoutBounds(BetLbl04, new Rectangle(0.55, 0.16, Rct_Card_Width, Rct_Card_Height));
            Rct_Card_Height = ((4500.0 / ipx_width) * (RowHeight1)) / 100.0;
            Rct_Card_Width = ((4500.0 / ipx_height) * (ScreenWidthValue)) / 100.0;

            AbsoluteLayout.SetLayoutBounds(ActionTxt05, new Rectangle(0.88, 0.245, Rct_Card_Width, Rct_Card_Height));
            Rct_Card_Height = ((2000.0 / ipx_width) * (RowHeight1)) / 100.0;
            Rct_Card_Width = ((2000.0 / ipx_height) * (ScreenWidthValue)) / 100.0;

            AbsoluteLayout.SetLayoutBounds(BetIcon05, new Rectangle(0.81, 0.315, Rct_Card_Width, Rct_Card_Height));
            Rct_Card_Height = ((3000.0 / ipx_width) * (RowHeight1)) / 100.0;
            Rct_Card_Width = ((4000.0 / ipx_height) * (ScreenWidthValue)) / 100.0;

            AbsoluteLayout.SetLayoutBounds(ButtonIcon05, new Rectangle(0.74, 0.372, Rct_Card_Width, Rct_Card_Height));
            Rct_Card_Height = ((2000.0 / ipx_width) * (RowHeight1)) / 100.0;
            Rct_Card_Width = ((9500.0 / ipx_height) * (ScreenWidthValue)) / 100.0;

            AbsoluteLayout.SetLayoutBounds(BetLbl05, new Rectangle(0.7, 0.315, Rct_Card_Width, Rct_Card_Height));
            Rct_Card_Height = ((4500.0 / ipx_width) * (RowHeight1)) / 100.0;
            Rct_Card_Width = ((4500.0 / ipx_height) * (ScreenWidthValue)) / 100.0;

            AbsoluteLayout.SetLayoutBounds(ActionTxt06, new Rectangle(0.88, 0.6, Rct_Card_Width, Rct_Card_Height));
            Rct_Card_Height = ((2500.0 / ipx_width) * (RowHeight1)) / 100.0;
            Rct_Card_Width = ((2500.0 / ipx_height) * (ScreenWidthValue)) / 100.0;

            AbsoluteLayout.SetLayoutBounds(BetIcon06, new Rectangle(0.8, 0.655, Rct_Card_Width, Rct_Card_Height));
            Rct_Card_Height = ((3000.0 / ipx_width) * (RowHeight1)) / 100.0;
            Rct_Card_Width = ((4000.0 / ipx_height) * (ScreenWidthValue)) / 100.0;

            AbsoluteLayout.SetLayoutBounds(ButtonIcon06, new Rectangle(0.73, 0.72, Rct_Card_Width, Rct_Card_Height));
            Rct_Card_Height = ((2000.0 / ipx_width) * (RowHeight1)) / 100.0;
            Rct_Card_Width = ((9500.0 / ipx_height) * (ScreenWidthValue)) / 100.0;

            // BetLbl06 is the last placement, so any control positioned before this call ends can
            // be moved by it.
            AbsoluteLayout.SetLayoutBounds(BetLbl06, new Rectangle(0.7, 0.65, Rct_Card_Width, Rct_Card_Height));

        }

    }
}
