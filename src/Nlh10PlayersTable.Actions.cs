/*
 * Drives the player's side of a ten-seat no-limit hold'em table page: it sends turn actions and
 * other requests to the server, moves between open table pages, and shows a history of past hands.
 * Outgoing messages are built by Cmm_Pull.SetCommandValues and sent through SendSerialized, which
 * passes them to Comm_Layer.Send. The check, call, fold, raise and bet handlers each set
 * Global_Turn_Flag, hide the action panel and progress bar on the main thread, then send a "PACTI"
 * command. That command carries the player's new running bet total in the 13th argument and this
 * action's own amount in the 22nd. Element 0 of the per-seat control arrays (BetLbl,
 * ProgressPlayer, PlayerName, Playerbalance, PlayerAvatar) is the seat these handlers read and
 * update. The hand viewer fills LastHandLst_var and Board_cards_var from a web service, and
 * Last_Hand_Next later reads from that cache.
 */
using GlobalModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json;
using Xamarin.Forms;
using System.Threading;
namespace DaldeLia
{
    public partial class Nlh10PlayersTable : ContentPage
    {
        /// <summary>
        /// Hides fifty hole-card images, five slots for each of seats 01 to 10. Board images and
        /// other seat controls keep their state.
        /// </summary>
        void clear_Table() {
            Player01Card01.IsVisible = false;
            Player01Card02.IsVisible = false;
            Player01Card03.IsVisible = false;
            Player01Card04.IsVisible = false;
            Player01Card05.IsVisible = false;
            Player02Card01.IsVisible = false;
            Player02Card02.IsVisible = false;
            Player02Card03.IsVisible = false;
            Player02Card04.IsVisible = false;
            Player02Card05.IsVisible = false;
            Player03Card01.IsVisible = false;
            Player03Card02.IsVisible = false;
            Player03Card03.IsVisible = false;
            Player03Card04.IsVisible = false;
            Player03Card05.IsVisible = false;
            Player04Card01.IsVisible = false;
            Player04Card02.IsVisible = false;
            Player04Card03.IsVisible = false;
            Player04Card04.IsVisible = false;
            Player04Card05.IsVisible = false;
            Player05Card01.IsVisible = false;
            Player05Card02.IsVisible = false;
            Player05Card03.IsVisible = false;
            Player05Card04.IsVisible = false;
            Player05Card05.IsVisible = false;
            Player06Card01.IsVisible = false;
            Player06Card02.IsVisible = false;
            Player06Card03.IsVisible = false;
            Player06Card04.IsVisible = false;
            Player06Card05.IsVisible = false;
            Player07Card01.IsVisible = false;
            Player07Card02.IsVisible = false;
            Player07Card03.IsVisible = false;
            Player07Card04.IsVisible = false;
            Player07Card05.IsVisible = false;
            Player08Card01.IsVisible = false;
            Player08Card02.IsVisible = false;
            Player08Card03.IsVisible = false;
            Player08Card04.IsVisible = false;
            Player08Card05.IsVisible = false;
            Player09Card01.IsVisible = false;
            Player09Card02.IsVisible = false;
            Player09Card03.IsVisible = false;
            Player09Card04.IsVisible = false;
            Player09Card05.IsVisible = false;
            Player10Card01.IsVisible = false;
            Player10Card02.IsVisible = false;
            Player10Card03.IsVisible = false;
            Player10Card04.IsVisible = false;
            Player10Card05.IsVisible = false;


        }
        /// <summary>
        /// The service is looked up on every call, and the null-conditional turns the call into a
        /// no-op on platforms with no IHideButtomBar registered.
        /// </summary>
        private void RaisTxtUnfocused(object sender, EventArgs e)
        {
            DependencyService.Get<IHideButtomBar>()?.hideButtombar();
        }

        private void RaisTxtFocused(object sender, EventArgs e)
        {
            // The selection is queued to the main thread rather than set inside the focus handler,
            // so it is applied after the focus event returns. A null Text gives a selection length
            // of 0 instead of throwing.
            Dispatcher.BeginInvokeOnMainThread(() =>
            {
                ActionAmountTxt.CursorPosition = 0;
                ActionAmountTxt.SelectionLength = ActionAmountTxt.Text != null ? ActionAmountTxt.Text.Length : 0;
            });

        }

        /// <summary>
        /// Sends the command over the shared connection together with Cmm_Pull. It returns 1
        /// whatever happens inside Send, and no caller here uses the result.
        /// </summary>
        public int SendSerialized(PanPokerDbStructure T)
        {

            Comm_Layer.Send(T, Cmm_Pull);
            return 1;
        }



        private void ExitTable(object sender, EventArgs e)
        {

            Leave_From_table();
        }



        /// <summary>
        /// async void: the confirmation dialog is awaited, so any caller, including
        /// OnBackButtonPressed, returns before the user answers. On "SI" the table is torn down. On
        /// "NO" only the bottom bar is hidden again.
        /// </summary>
        private async void Leave_From_table()
        {
            if (await DisplayAlert("", "Desea salir.?", "SI", "NO"))
            {



                // Both stop flags are set before the connection is closed. Command_Stop_Flag is an
                // int set to 1, and WakeUp_Stop_Flag is a bool set to false.
                Command_Stop_Flag = 1;
                WakeUp_Stop_Flag = false;
                Comm_Layer.Close_Conexion();
                ContentPage ToRemove = null;
                // Pages are matched by Title, not by reference. If several children share this
                // title, the last one found is the one removed.
                foreach (ContentPage pg in Global_Variables.GametableList.Children)
                {
                    if (pg.Title == this.Title)
                    {
                        ToRemove = pg;
                    }
                }
                // The new list page is stored in Global_Variables.ActiveGamesVar as well as shown,
                // so other code can reach it through that field.
                Global_Variables.ActiveGamesVar = new NlhGames();
                Application.Current.MainPage = (new NavigationPage(Global_Variables.ActiveGamesVar));
                Global_Variables.GametableList.Children.Remove(ToRemove);



            }
            else
            {
                DependencyService.Get<IHideButtomBar>()?.hideButtombar();
            }
        }

        /// <summary>
        /// Returning true cancels the platform's default back navigation. Leaving the table then
        /// happens only through the confirmation in Leave_From_table.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {

            Leave_From_table();


            return true;
        }

        private void CheckBtn_Click(object sender, EventArgs e)
        {


            PanPokerDbStructure T = new PanPokerDbStructure();
            // Every command built in this file ends with a fresh 1024-byte zero-filled array as
            // its last argument.
            byte[] dummybytearray = new byte[1024];

            Global_Turn_Flag = true;

            Device.BeginInvokeOnMainThread(() =>
            {
                ActionPanel.IsVisible = false;
                ProgressPlayer[0].IsVisible = false;
                ProgressPlayer[0].Progress = 0;

            });
            // A check moves no chips, so both amount positions are sent as "0.00".
            T = Cmm_Pull.SetCommandValues("PACTI", "CHECK", "", "", "", "", "", "", "", "", "", "", "0.00", "", "", "", "", "", "", "", "", "0.00", "", "", "", "", "", "", dummybytearray);

            SendSerialized(T);

        }

        private void CallBtn_Click(object sender, EventArgs e)
        {

            byte[] dummybytearray = new byte[1024];
            Global_Turn_Flag = true;

            // Convert.ToDecimal throws FormatException when the label is not a number, and nothing
            // in this handler catches it.
            decimal BetAmt = Convert.ToDecimal(BetLbl[0].Text);
            // Substring(5) drops the first five characters of the button caption. For example,
            // "CALL 20.00" yields 20.00.
            decimal CallAmt = Convert.ToDecimal(CallBtn.Text.Substring(5));
            // New running total = chips already bet + call amount. For example, BetLbl[0] "10.00"
            // and a call of 20.00 send 30.00 as the total and 20.00 as the action amount.
            decimal BetAmt_ = BetAmt + CallAmt;

            Device.BeginInvokeOnMainThread(() =>
            {
                ActionPanel.IsVisible = false;
                ProgressPlayer[0].IsVisible = false;
                ProgressPlayer[0].Progress = 0;

            });
            PanPokerDbStructure T = Cmm_Pull.SetCommandValues("PACTI", "CALL", "", "", "", "", "", "", "", "", "", "", BetAmt_.ToString(), "", "", "", "", "", "", "", "", CallAmt.ToString(), "", "", "", "", "", "", dummybytearray);

            SendSerialized(T);



        }


        private void FoldBtn_Click(object sender, EventArgs e)
        {
            byte[] dummybytearray = new byte[1024];

            Global_Turn_Flag = true;

            decimal BetAmt = Convert.ToDecimal(BetLbl[0].Text);
            Device.BeginInvokeOnMainThread(() =>
            {
                ActionPanel.IsVisible = false;
                ProgressPlayer[0].IsVisible = false;
                ProgressPlayer[0].Progress = 0;

            });
            // A fold sends zeros in both amount positions. BetAmt read above is not sent.
            PanPokerDbStructure T = Cmm_Pull.SetCommandValues("PACTI", "FOLD", "", "", "", "", "", "", "", "", "", "", "0.00", "", "", "", "", "", "", "", "", "0.00", "", "", "", "", "", "", dummybytearray);

            SendSerialized(T);

        }


        private void RaiseBtn_Click(object sender, EventArgs e)
        {
            byte[] dummybytearray = new byte[1024];
            decimal RaisedAmt;

            // Text that is not a decimal ends the handler before Global_Turn_Flag is set or
            // anything is sent. The action panel stays open.
            if (!decimal.TryParse(ActionAmountTxt.Text, out RaisedAmt))
            {
                return;
            }

            Global_Turn_Flag = true;
            decimal Balance = 00.00m;


            decimal BetAmt = Convert.ToDecimal(BetLbl[0].Text);

            Balance = Get_User_Balance(1);


            // The raise is capped at the balance from Get_User_Balance(1). For example, a balance
            // of 150.00 with 200 typed sends 150.00 as an all-in.
            if (RaisedAmt >= Balance)
            {
                RaisedAmt = Balance;

            }


            // Running total = chips already bet + raise. For example, 10.00 + 40.00 sends 50.00 as
            // the total and 40.00 as the action amount.
            decimal BetAmt_ = BetAmt + RaisedAmt;


            Device.BeginInvokeOnMainThread(() =>
            {

                // The caption change is queued to the main thread. For that reason the command
                // below takes its action name from the same comparison instead of reading
                // RaiseBtn.Text.
                if (RaisedAmt == Balance)
                {
                    RaiseBtn.Text = "ALLIN";
                }

                ActionPanel.IsVisible = false;
                ProgressPlayer[0].IsVisible = false;
                ProgressPlayer[0].Progress = 0;


            });


            // When the raise is not all-in, the action name is the button's current caption, which
            // ActionAmountChanged keeps as "RAISE" or "ALLIN".
            PanPokerDbStructure T = Cmm_Pull.SetCommandValues("PACTI", RaisedAmt == Balance ? "ALLIN" : RaiseBtn.Text, "", "", "", "", "", "", "", "", "", "", BetAmt_.ToString(), "", "", "", "", "", "", "", "", RaisedAmt.ToString(), "", "", "", "", "", "", dummybytearray);

            SendSerialized(T);




        }



        private void BetBtn_Click(object sender, EventArgs e)
        {
            byte[] dummybytearray = new byte[1024];

            Global_Turn_Flag = true;

            // Substring(4) drops the first four characters of the caption. For example, "BET 5.00"
            // yields 5.00.
            decimal BetAmt = Convert.ToDecimal(BetBtn.Text.Substring(4));

            Device.BeginInvokeOnMainThread(() =>
            {



                ActionPanel.IsVisible = false;
                ProgressPlayer[0].IsVisible = false;
                ProgressPlayer[0].Progress = 0;


            });





            // The bet amount goes into both amount positions unchanged; BetLbl[0] is not added to
            // it.
            PanPokerDbStructure T = Cmm_Pull.SetCommandValues("PACTI", "BET", "", "", "", "", "", "", "", "", "", "", BetAmt.ToString(), "", "", "", "", "", "", "", "", BetAmt.ToString(), "", "", "", "", "", "", dummybytearray);

            SendSerialized(T);



        }


        private void CheckBtn_Chg(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Normalizes the typed raise on the main thread. Unparseable text leaves the field and the
        /// button caption untouched.
        /// </summary>
        private void ActionAmountChanged(object sender, EventArgs e)
        {

            Device.BeginInvokeOnMainThread(() =>
            {
                decimal RaisedAmt = 0;

                if (decimal.TryParse(ActionAmountTxt.Text, out RaisedAmt))
                {

                    // An amount at or below the running bet total is raised to twice that total.
                    // With a total of 10.00 and a balance of 100.00, typing 8 becomes "20.00" with
                    // caption RAISE. If doubling reaches the balance, the field is set to the full
                    // balance and the caption to ALLIN instead.
                    if (Public_Player_Bet_Total_Amt >= RaisedAmt)
                    {
                        if ((Public_Player_Bet_Total_Amt * 2.0m) >= Get_User_Balance(1))
                        {
                            ActionAmountTxt.Text = Get_User_Balance(1).ToString("0.00");
                            RaiseBtn.Text = "ALLIN";

                        }

                        else
                        {

                            decimal BetAmt = Public_Player_Bet_Total_Amt * 2.0m;

                            ActionAmountTxt.Text = BetAmt.ToString("0.00");
                            RaiseBtn.Text = "RAISE";

                        }

                    }

                    else if (RaisedAmt >= Get_User_Balance(1))
                    {
                        RaiseBtn.Text = "ALLIN";
                        ActionAmountTxt.Text = Get_User_Balance(1).ToString("0.00");

                    }

                    else
                    {
                        RaiseBtn.Text = "RAISE";

                    }
                }
            });

        }

        /// <summary>
        /// Runs every time the page appears, not only the first time. It hides the bottom bar,
        /// applies the platform locks, and hides the navigation bar of the shared GametableList.
        /// Each service call is skipped when no implementation is registered.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();






            DependencyService.Get<IHideButtomBar>()?.hideButtombar();
            DependencyService.Get<ISet_Locks>()?.Set_Locks();
            NavigationPage.SetHasNavigationBar(Global_Variables.GametableList, false);




        }

        /// <summary>
        /// Replaces the root page with a fresh games list. Unlike Leave_From_table, it neither
        /// closes the connection nor removes this page from GametableList.
        /// </summary>
        private void TableListPage(object sender, EventArgs e)
        {
            Application.Current.MainPage = (new NavigationPage(new NlhGames()));
        }

        /// <summary>
        /// The button is hidden and the name control re-enabled locally before the "IMBCK" command,
        /// which has every field empty, is sent.
        /// </summary>
        private void ImBack(object sender, EventArgs e)
        {
            byte[] dummybytearray = new byte[1024];

            Device.BeginInvokeOnMainThread(() =>
            {
                ImBackBtn.IsVisible = false;
                PlayerName[0].IsEnabled = true;


            });
            PanPokerDbStructure T = Cmm_Pull.SetCommandValues("IMBCK", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", dummybytearray);
            SendSerialized(T);
        }

        /// <summary>
        /// Finds this page by reference in TablePages and shows the next one. On the last page
        /// nothing changes. A page that is not in the list gets index -1 and so jumps to element 0.
        /// The busy indicator is set and cleared within this same synchronous call.
        /// </summary>
        private void ToggleRighttable(object sender, EventArgs e)
        {
            busyindicator.IsBusy = true;
            int index = Global_Variables.TablePages.FindIndex(x => x == this);

            if ((index + 1) < Global_Variables.TablePages.Count)
            {
                Application.Current.MainPage = new NavigationPage(Global_Variables.TablePages[index + 1]);
            }
            busyindicator.IsBusy = false;
        }


        /// <summary>
        /// Requests the balance with "GUSRBL", then waits for Flag_Userbalance to become true.
        /// </summary>
        private async void FondosBtn_Click(object sender, EventArgs e)
        {
            byte[] dummybytearray = new byte[1024];
            PanPokerDbStructure T = Cmm_Pull.SetCommandValues("GUSRBL", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", dummybytearray);
            SendSerialized(T);
            // The polling loop checks every 10 ms on a thread-pool task, so the UI thread stays
            // free while it waits. The loop has no time limit and ends only when the flag is set.
            await System.Threading.Tasks.Task.Run(() =>
            {
                while (!Flag_Userbalance)
                {
                    Thread.Sleep(10);
                }
            });
            // Resetting the flag makes the next balance request wait for a new reply instead of
            // passing straight through.
            Flag_Userbalance = false;
            Device.BeginInvokeOnMainThread(() =>
            {
                ActualAccountFoundsLbl.Text = "Saldo Actual: " + Global_Userbalance.ToString("0.00");
                AddFoundsFrm.IsVisible = true;
            });

        }

        /// <summary>
        /// Non-numeric input does nothing at all, including hiding the bottom bar. Otherwise
        /// FondosBtn is disabled first and is re-enabled here only when the amount is rejected.
        /// </summary>
        private void AddFondosBtn_Click(object sender, EventArgs e)
        {
            decimal FoundsAmount;
            decimal Player_Balance_Amt;
            byte[] dummybytearray = new byte[1024];
            if (decimal.TryParse(FoundsAmountEntry.Text, out FoundsAmount))
            {
                FondosBtn.IsEnabled = false;
                Player_Balance_Amt = decimal.Parse(Playerbalance[0].Text);

                // The table balance after the top-up must not exceed Public_Min_Entry_Amt. For
                // example, with a limit of 100.00 and a current balance of 40.00, adding 50.00
                // (total 90.00) is sent, while adding 70.00 (total 110.00) is refused.
                if ((FoundsAmount + Player_Balance_Amt) <= Public_Min_Entry_Amt)
                {
                    // The seat position goes in the 19th argument and the amount, formatted to two
                    // decimals, in the 23rd. The dialog closes without waiting for a reply.
                    PanPokerDbStructure T = Cmm_Pull.SetCommandValues("ADDFO", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", Global_Myposition.ToString(), "", "", "", FoundsAmount.ToString("0.00"), "", "", "", "", "", dummybytearray);
                    SendSerialized(T);
                    Device.BeginInvokeOnMainThread(() =>
                    {

                        AddFoundsFrm.IsVisible = false;
                    });


                }
                else
                {
                    // The alert is not awaited, so the button is re-enabled while the alert is
                    // still showing.
                    DisplayAlert("Fondos", "El monto sobrepasa lo permitido", "OK");

                    FondosBtn.IsEnabled = true;
                }


                DependencyService.Get<IHideButtomBar>()?.hideButtombar();

            }
        }

        private void CashBtn_Click(object sender, EventArgs e)
        {
            Navigation.PushAsync(new WebViewpage());
        }

        private void CancelFondosBtn_Click(object sender, EventArgs e)
        {
            AddFoundsFrm.IsVisible = false;
            DependencyService.Get<IHideButtomBar>()?.hideButtombar();
        }

        /// <summary>
        /// Unlike ToggleRighttable, this works by title. It needs this page's title to be in
        /// TablePages, takes the previous name in PagenameLst, and shows the TablePages entry with
        /// that title. It does nothing on the first name or when either lookup fails.
        /// </summary>
        private void ToggleLefTable(object sender, EventArgs e)
        {
            int index_;
            Page Page_ = Global_Variables.TablePages.FirstOrDefault(p => p.Title == this.Title);

            if (Page_ != null)
            {
                index_ = Global_Variables.PagenameLst.FindIndex(x => x == this.Title);
                if ((index_ - 1) >= 0)
                {


                    Page_ = null;
                    Page_ = Global_Variables.TablePages.FirstOrDefault(p => p.Title == Global_Variables.PagenameLst[index_ - 1]);
                    if (Page_ != null)
                    {

                        Application.Current.MainPage = new NavigationPage(Page_);

                    }
                }
            }
        }


        /// <summary>
        /// Rebuilds the picker with twelve entries, "Avatar01.png" to "Avatar12.png". The "00"
        /// format pads single digits.
        /// </summary>
        void AvatarBtnClick(System.Object sender, System.EventArgs e)
        {
            int ix = 0;

            AvatarList.Clear();
            for (ix = 1; ix < 13; ix++)
            {
                AvatarList.Add(new GlobalModels.AvatarList { AvatarImg = new Image { Source = "Avatar" + ix.ToString("00") + ".png" }, Source = "Avatar" + ix.ToString("00") + ".png" });
                AvatarFrm.IsVisible = true;
            }
            AvatarListview.ItemsSource = AvatarList;

        }

        /// <summary>
        /// The chosen file name is sent in the last string argument with the user code in the 5th.
        /// The local avatar is updated at once, without waiting for the server.
        /// </summary>
        private void AvatarSelected(object sender, Syncfusion.ListView.XForms.ItemSelectionChangedEventArgs e)
        {
            byte[] dummybyte = new byte[1024];

            GlobalModels.AvatarList _AvatarList;
            _AvatarList = (GlobalModels.AvatarList)AvatarListview.SelectedItem;
            PanPokerDbStructure T = Cmm_Pull.SetCommandValues("ADDAV", "", "", "", Global_Variables.Global_user_cd, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", _AvatarList.Source, dummybyte);
            SendSerialized(T);
            PlayerAvatar[0].ImageSource = _AvatarList.Source;
            AvatarFrm.IsVisible = false;
            AvatarListview.SelectedItem = null;
            DependencyService.Get<IHideButtomBar>()?.hideButtombar();

        }

        private void LastHand_Clicked(object sender, EventArgs e)
        {
            string SQLCom = "";
            string SQLParams = string.Empty;

            List<LastHand> LastHandLst = new List<LastHand>();
            List<Board_cards> BoardLst = new List<Board_cards>();

            try
            {

                // The second left join decides what is shown. A player with no matching
                // Final_Hand_Active_Player row gets card1 and card2 as 'Clear' and amt as '0.00'.
                SQLCom = @"select 
                    AA.user_cd
                    ,case when C.amt is null then 'Clear'
                    else
                    AA.card1
                    end card1

                    ,case when C.amt is null then 'Clear'
                    else
                    AA.card2
                    end card2
                    ,AA.Hand_cd
                    ,AA.sesion_cd
                    ,AA.game_cd
                    ,AA.tables_cd
                    ,case when C.amt is null then '0.00'
                    else
                    C.amt
                    end amt
                    from
                    (
                    select 
                    A.user_cd
                    ,A.card1
                    ,A.card2
                    ,A.Hand_cd
                    ,A.sesion_cd
                    ,A.game_cd
                    ,A.tables_cd 
                    from
                    Player_Card_History A
                    left join
                    Final_Hand_Active_Player B
                    on
                    A.sesion_cd=B.sesion_cd
                    and
                    A.game_cd=B.game_cd
                    and
                    A.tables_cd=B.tables_cd
                    and
                    A.user_cd=B.user_cd
                    and
                    A.Hand_cd=B.Hand_cd

                    ) AA

                    left join
                    Final_Hand_Active_Player C
                    on
                    AA.sesion_cd=C.sesion_cd
                    and
                    AA.game_cd=C.game_cd
                    and
                    AA.tables_cd=C.tables_cd
                    and
                    AA.hand_cd=C.hand_cd
                    and
                    AA.user_cd=C.user_cd";


                WebMethods wm = new WebMethods("http://" + Global_Variables.Global_Services_Host + "/JDSSservices.asmx/");

                SQLParams = "sever=" + Global_Variables.Global_Db_Host + "&DataBaseName= poker_db&User= <DB_USER>&Password=<DB_PASSWORD>";

                // A connection string is first obtained from the service. An empty reply ends the
                // method without any message.
                string Constr = wm.CallWebService("Create_Conexion_String", SQLParams);
                if (Constr != "")
                {
                    // The filter is passed as pipe-separated field names and matching
                    // pipe-separated values for the current session, game and table.
                    SQLParams = "ConexionStr=" + Uri.EscapeDataString(Constr) + "&Select_var=" + SQLCom + "&WhereFields=AA.sesion_cd|AA.game_cd|AA.tables_cd&Wherevalues=" + Public_Sesion_cd.ToString() + "|" + Public_Game_cd.ToString() + "|" + Public_Tables_cd.ToString();

                    string _Data = wm.CallWebService("DisconnectedSelect", SQLParams);
                    if (_Data != "")
                    {
                        var data = JsonConvert.DeserializeObject(_Data, typeof(System.Data.DataTable));
                        System.Data.DataTable dt = (System.Data.DataTable)data;

                        if (dt.Rows.Count > 0)
                        {
                            LastHandLst_var.Clear();
                            foreach (System.Data.DataRow Row in dt.Rows)
                            {
                                // Each card text "ab-cd" is rewritten as "cd_ab" to form an image
                                // name. A value without '-' makes Substring throw, which lands in
                                // the catch below.
                                LastHandLst_var.Add(new LastHand
                                {
                                    Hand_cd = int.Parse(Row["Hand_cd"].ToString()),
                                    User_cd = Row["user_cd"].ToString(),
                                    Source_card_01 = Row["card1"].ToString() == "Clear" ? "Clear" : Row["card1"].ToString().Substring(Row["card1"].ToString().IndexOf('-') + 1) + "_" + Row["card1"].ToString().Substring(0, Row["card1"].ToString().IndexOf('-')),
                                    Source_card_02 = Row["card2"].ToString() == "Clear" ? "Clear" : Row["card2"].ToString().Substring(Row["card2"].ToString().IndexOf('-') + 1) + "_" + Row["card2"].ToString().Substring(0, Row["card2"].ToString().IndexOf('-')),
                                    Amt = decimal.Parse(Row["amt"].ToString())
                                });

                            }

                            // The viewer opens on the highest Hand_cd, and Last_Hand_Last_Index
                            // records it as the upper bound for Last_Hand_Next.
                            Last_Hand_Last_Index = LastHandLst_var.ToList().OrderBy(x => x.Hand_cd).ToList().Last().Hand_cd;
                            Last_Hand_Actual_Index = Last_Hand_Last_Index;

                            LastHandLst = LastHandLst_var.FindAll(x => x.Hand_cd == Last_Hand_Actual_Index);
                            lastHandLst.ItemsSource = LastHandLst;
                            LastHandfrm.IsVisible = true;

                            SQLCom = @"select
                                hand_cd
                                ,card1
                                ,card2
                                ,card3
                                ,card4
                                ,card5
                                from
                                [dbo].[Board_Card_History] A";
                            // The board query uses unqualified filter field names because
                            // Board_Card_History is the only source in this select.
                            SQLParams = "ConexionStr=" + Uri.EscapeDataString(Constr) + "&Select_var=" + SQLCom + "&WhereFields=sesion_cd|game_cd|tables_cd&Wherevalues=" + Public_Sesion_cd.ToString() + "|" + Public_Game_cd.ToString() + "|" + Public_Tables_cd.ToString();

                            _Data = wm.CallWebService("DisconnectedSelect", SQLParams);
                            if (_Data != "")
                            {
                                data = JsonConvert.DeserializeObject(_Data, typeof(System.Data.DataTable));
                                dt = (System.Data.DataTable)data;

                                if (dt.Rows.Count > 0)
                                {
                                    Board_cards_var.Clear();
                                    foreach (System.Data.DataRow Row in dt.Rows)
                                    {
                                        // A single space in a board column marks a card not dealt
                                        // and becomes an empty image source.
                                        Board_cards_var.Add(new Board_cards
                                        {
                                            Hand_cd = int.Parse(Row["hand_cd"].ToString()),
                                            Card1 = Row["card1"].ToString() == " " ? "" : Row["card1"].ToString().Substring(Row["card1"].ToString().IndexOf('-') + 1) + "_" + Row["card1"].ToString().Substring(0, Row["card1"].ToString().IndexOf('-')),
                                            Card2 = Row["card2"].ToString() == " " ? "" : Row["card2"].ToString().Substring(Row["card2"].ToString().IndexOf('-') + 1) + "_" + Row["card2"].ToString().Substring(0, Row["card2"].ToString().IndexOf('-')),
                                            Card3 = Row["card3"].ToString() == " " ? "" : Row["card3"].ToString().Substring(Row["card3"].ToString().IndexOf('-') + 1) + "_" + Row["card3"].ToString().Substring(0, Row["card3"].ToString().IndexOf('-')),
                                            Card4 = Row["card4"].ToString() == " " ? "" : Row["card4"].ToString().Substring(Row["card4"].ToString().IndexOf('-') + 1) + "_" + Row["card4"].ToString().Substring(0, Row["card4"].ToString().IndexOf('-')),
                                            Card5 = Row["card5"].ToString() == " " ? "" : Row["card5"].ToString().Substring(Row["card5"].ToString().IndexOf('-') + 1) + "_" + Row["card5"].ToString().Substring(0, Row["card5"].ToString().IndexOf('-'))

                                        });
                                    }
                                    // DefaultIfEmpty supplies one blank Board_cards, so index 0
                                    // exists even when the hand has no board row. Only the first
                                    // matching row is shown.
                                    BoardLst = Board_cards_var.FindAll(x => x.Hand_cd == Last_Hand_Actual_Index).DefaultIfEmpty(new Board_cards()).ToList();

                                    card1Img.Source = BoardLst[0].Card1;
                                    card2Img.Source = BoardLst[0].Card2;
                                    card3Img.Source = BoardLst[0].Card3;
                                    card4Img.Source = BoardLst[0].Card4;
                                    card5Img.Source = BoardLst[0].Card5;
                                }
                            }






                        }

                    }



                }
            }
            catch (Exception)
            {
                // Any exception from the network calls, parsing or card conversion ends here. If
                // the failure happens while loading the board, the hand frame may already be
                // visible with the new player list.
                DisplayAlert("Última mano", "No se pudo cargar la última mano", "OK");
            }
        }

        private void LastHandfrm_Close(object sender, EventArgs e)
        {
            LastHandfrm.IsVisible = false;
            DependencyService.Get<IHideButtomBar>()?.hideButtombar();
        }

        /// <summary>
        /// Moves forward one hand code, stopping at Last_Hand_Last_Index, where it simply redraws
        /// the same hand. Codes are stepped by 1, so with cached hands 3 and 5, moving from 3 shows
        /// hand 4 with no players. Exceptions are swallowed without a message.
        /// </summary>
        private void Last_Hand_Next(object sender, EventArgs e)
        {
            List<LastHand> LastHandLst = new List<LastHand>();
            List<Board_cards> BoardLst = new List<Board_cards>();

            try
            {

                if ((Last_Hand_Actual_Index + 1) <= Last_Hand_Last_Index)
                {
                    Last_Hand_Actual_Index++;
                }

                LastHandLst = LastHandLst_var.FindAll(x => x.Hand_cd == Last_Hand_Actual_Index);
                lastHandLst.ItemsSource = LastHandLst;




                // As in LastHand_Clicked, the default element keeps BoardLst[0] valid when the
                // hand has no board row.
                BoardLst = Board_cards_var.FindAll(x => x.Hand_cd == Last_Hand_Actual_Index).DefaultIfEmpty(new Board_cards()).ToList();

                card1Img.Source = BoardLst[0].Card1;
                card2Img.Source = BoardLst[0].Card2;
                card3Img.Source = BoardLst[0].Card3;
                card4Img.Source = BoardLst[0].Card4;
                card5Img.Source = BoardLst[0].Card5;
                LastHandfrm.IsVisible = true;

            }
            catch (Exception)
            {
            }
        }
    }
}
