/*
 * Code-behind for a poker table page. Each action button (check, call, fold, raise, bet,
 * back-from-away) hides the action panel and resets the player's progress bar on the UI thread. It
 * then packs a command with Cmm_Pull.SetCommandValues and hands it to SendSerialized, which
 * forwards it to Comm_Layer. Before sending, the action handlers set Global_Turn_Flag to true.
 * Leaving the table sets the stop flags, closes the connection, puts a new NlhGames page in place
 * and drops this page from Global_Variables.GametableList. Menu handlers request the balance, add
 * funds, change the avatar and move between the pages in Global_Variables.TablePages.
 */
using System;
using System.Linq;
using Xamarin.Forms;

namespace DaldeLia
{
    public partial class NlhTable6Max01 : global::Xamarin.Forms.ContentPage
    {
        

        /// <summary>
        /// Hides every card image in Playercard slots 0 to 9, then every player block. Each card is
        /// touched only when a page element with the matching name is found, so slots whose names
        /// are absent from the page are skipped instead of being dereferenced.
        /// </summary>
        private void clear_Table()
        {
            if (this.FindByName("Player01Card01") != null)
            {
                Playercard[0].Card01.IsVisible = false;
            }
            if (this.FindByName("Player01Card02") != null)
            {
                Playercard[0].Card02.IsVisible = false;
            }
            if (this.FindByName("Player01Card03") != null)
            {
                Playercard[0].Card03.IsVisible = false;
            }
            if (this.FindByName("Player01Card04") != null)
            {
                Playercard[0].Card04.IsVisible = false;
            }
            if (this.FindByName("Player01Card05") != null)
            {
                Playercard[0].Card05.IsVisible = false;
            }
            if (this.FindByName("Player02Card01") != null)
            {
                Playercard[1].Card01.IsVisible = false;
            }
            if (this.FindByName("Player02Card02") != null)
            {
                Playercard[1].Card02.IsVisible = false;
            }
            if (this.FindByName("Player02Card03") != null)
            {
                Playercard[1].Card03.IsVisible = false;
            }
            if (this.FindByName("Player02Card04") != null)
            {
                Playercard[1].Card04.IsVisible = false;
            }
            if (this.FindByName("Player02Card05") != null)
            {
                Playercard[1].Card05.IsVisible = false;
            }
            if (this.FindByName("Player03Card01") != null)
            {
                Playercard[2].Card01.IsVisible = false;
            }
            if (this.FindByName("Player03Card02") != null)
            {
                Playercard[2].Card02.IsVisible = false;
            }
            if (this.FindByName("Player03Card03") != null)
            {
                Playercard[2].Card03.IsVisible = false;
            }
            if (this.FindByName("Player03Card04") != null)
            {
                Playercard[2].Card04.IsVisible = false;
            }
            if (this.FindByName("Player03Card05") != null)
            {
                Playercard[2].Card05.IsVisible = false;
            }
            if (this.FindByName("Player04Card01") != null)
            {
                Playercard[3].Card01.IsVisible = false;
            }
            if (this.FindByName("Player04Card02") != null)
            {
                Playercard[3].Card02.IsVisible = false;
            }
            if (this.FindByName("Player04Card03") != null)
            {
                Playercard[3].Card03.IsVisible = false;
            }
            if (this.FindByName("Player04Card04") != null)
            {
                Playercard[3].Card04.IsVisible = false;
            }
            if (this.FindByName("Player04Card05") != null)
            {
                Playercard[3].Card05.IsVisible = false;
            }
            if (this.FindByName("Player05Card01") != null)
            {
                Playercard[4].Card01.IsVisible = false;
            }
            if (this.FindByName("Player05Card02") != null)
            {
                Playercard[4].Card02.IsVisible = false;
            }
            if (this.FindByName("Player05Card03") != null)
            {
                Playercard[4].Card03.IsVisible = false;
            }
            if (this.FindByName("Player05Card04") != null)
            {
                Playercard[4].Card04.IsVisible = false;
            }
            if (this.FindByName("Player05Card05") != null)
            {
                Playercard[4].Card05.IsVisible = false;
            }
            if (this.FindByName("Player06Card01") != null)
            {
                Playercard[5].Card01.IsVisible = false;
            }
            if (this.FindByName("Player06Card02") != null)
            {
                Playercard[5].Card02.IsVisible = false;
            }
            if (this.FindByName("Player06Card03") != null)
            {
                Playercard[5].Card03.IsVisible = false;
            }
            if (this.FindByName("Player06Card04") != null)
            {
                Playercard[5].Card04.IsVisible = false;
            }
            if (this.FindByName("Player06Card05") != null)
            {
                Playercard[5].Card05.IsVisible = false;
            }
            if (this.FindByName("Player07Card01") != null)
            {
                Playercard[6].Card01.IsVisible = false;
            }
            if (this.FindByName("Player07Card02") != null)
            {
                Playercard[6].Card02.IsVisible = false;
            }
            if (this.FindByName("Player07Card03") != null)
            {
                Playercard[6].Card03.IsVisible = false;
            }
            if (this.FindByName("Player07Card04") != null)
            {
                Playercard[6].Card04.IsVisible = false;
            }
            if (this.FindByName("Player07Card05") != null)
            {
                Playercard[6].Card05.IsVisible = false;
            }
            if (this.FindByName("Player08Card01") != null)
            {
                Playercard[7].Card01.IsVisible = false;
            }
            if (this.FindByName("Player08Card02") != null)
            {
                Playercard[7].Card02.IsVisible = false;
            }
            if (this.FindByName("Player08Card03") != null)
            {
                Playercard[7].Card03.IsVisible = false;
            }
            if (this.FindByName("Player08Card04") != null)
            {
                Playercard[7].Card04.IsVisible = false;
            }
            if (this.FindByName("Player08Card05") != null)
            {
                Playercard[7].Card05.IsVisible = false;
            }
            if (this.FindByName("Player09Card01") != null)
            {
                Playercard[8].Card01.IsVisible = false;
            }
            if (this.FindByName("Player09Card02") != null)
            {
                Playercard[8].Card02.IsVisible = false;
            }
            if (this.FindByName("Player09Card03") != null)
            {
                Playercard[8].Card03.IsVisible = false;
            }
            if (this.FindByName("Player09Card04") != null)
            {
                Playercard[8].Card04.IsVisible = false;
            }
            if (this.FindByName("Player09Card05") != null)
            {
                Playercard[8].Card05.IsVisible = false;
            }
            // Slot index 9 is looked up under the names written here, which continue the
            // zero-padded pattern with a leading zero.
            if (this.FindByName("Player010Card01") != null)
            {
                Playercard[9].Card01.IsVisible = false;
            }
            if (this.FindByName("Player010Card02") != null)
            {
                Playercard[9].Card02.IsVisible = false;
            }
            if (this.FindByName("Player010Card03") != null)
            {
                Playercard[9].Card03.IsVisible = false;
            }
            if (this.FindByName("Player010Card04") != null)
            {
                Playercard[9].Card04.IsVisible = false;
            }
            if (this.FindByName("Player010Card05") != null)
            {
                Playercard[9].Card05.IsVisible = false;
            }

            // Runs after the cards are hidden. It skips null entries, so a partially filled
            // PlayerBloc array is tolerated.
            foreach (StackLayout player in PlayerBloc)
            {
                if (player != null)
                {
                    player.IsVisible = false;
                }
            }

        }

        /// <summary>
        /// Hides the bottom bar again when the amount entry loses focus; the null-conditional call
        /// does nothing on platforms with no IHideButtomBar implementation.
        /// </summary>
        private void RaisTxtUnfocused(object sender, EventArgs e)
        {
            DependencyService.Get<IHideButtomBar>()?.hideButtombar();
        }

        private void RaisTxtFocused(object sender, EventArgs e)
        {
            // Posted to the main thread so the selection is applied after the focus change
            // finishes. The whole entered amount is selected, and a null Text gives a selection
            // length of 0, so typing replaces the old value.
            Dispatcher.BeginInvokeOnMainThread(() =>
            {
                ActionAmountTxt.CursorPosition = 0;
                ActionAmountTxt.SelectionLength = ActionAmountTxt.Text != null ? ActionAmountTxt.Text.Length : 0;
            });
        }

      

        /// <summary>
        /// Sends the command through Comm_Layer using the shared Cmm_Pull instance. The method
        /// returns 1 on every path, so callers cannot learn from it whether the send worked.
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
        /// Same teardown as Leave_From_table, but without asking the player; it waits only for the
        /// alert to be dismissed before tearing down.
        /// </summary>
        private async void Leave_From_table_BY_Error()
        {
            await this.DisplayAlert("Info.", "La mesa no esta disponible en este momento!",
                        "OK");

            // The flags are set before the connection is closed, so their new values are already
            // in place when Close_Conexion runs.
            Command_Stop_Flag = 1;
            WakeUp_Stop_Flag = false;
            Global_Turn_Flag = true;


            Comm_Layer.Close_Conexion();

            ContentPage ToRomve = null;
            // The loop has no break, so if several pages in GametableList share this page's title,
            // the last one found is the one removed.
            foreach (var ctpage in Global_Variables.GametableList.Children)
            {
                if (ctpage.Title == this.Title)
                {
                    ToRomve = ctpage;
                }
            }

            // A fresh NlhGames page becomes the root before this table is removed from the list,
            // so the app always has a main page during the switch.
            Global_Variables.ActiveGamesVar = new NlhGames();
            Xamarin.Forms.Application.Current.MainPage = new NavigationPage(Global_Variables.ActiveGamesVar);


            Global_Variables.GametableList.Children.Remove(ToRomve);


        }

        /// <summary>
        /// Asks for confirmation first. Only "SI" runs the teardown (flags, connection close, page
        /// swap and removal, in that order); "NO" just hides the bottom bar again.
        /// </summary>
        private async void Leave_From_table()
        {
            var action = await this.DisplayAlert("", "Desea salir.?",
                         "SI", "NO");

            if (action == true)
            {
                Command_Stop_Flag = 1;
                WakeUp_Stop_Flag = false;
                Global_Turn_Flag = true;


                Comm_Layer.Close_Conexion();

                ContentPage ToRomve = null;
                foreach (var ctpage in Global_Variables.GametableList.Children)
                {
                    if (ctpage.Title == this.Title)
                    {
                        ToRomve = ctpage;
                    }
                }

                Global_Variables.ActiveGamesVar = new NlhGames();
                Xamarin.Forms.Application.Current.MainPage = new NavigationPage(Global_Variables.ActiveGamesVar);


                Global_Variables.GametableList.Children.Remove(ToRomve);

            }
            else
            {
                DependencyService.Get<IHideButtomBar>()?.hideButtombar();
            }

        }

        /// <summary>
        /// Returning true consumes the hardware back press, so the page is not popped directly;
        /// leaving happens only through the confirmation in Leave_From_table.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            Leave_From_table();
            return true;

        }

       

        /// <summary>
        /// Sends a CHECK action with both amount fields set to "0.00".
        /// </summary>
        private void CheckBtn_Click(object sender, EventArgs e)
        {
            PanPokerDbStructure Cmm_T = new PanPokerDbStructure();
            byte[] binary_Data = new byte[1024];
            Global_Turn_Flag = true;

            // UI changes are posted to the main thread while the command is built and sent on the
            // current thread, so the send does not wait for the panel to hide.
            Device.BeginInvokeOnMainThread(() =>
            {
                ActionPanel.IsVisible = false;
                ProgressPlayer[0].IsVisible = false;
                ProgressPlayer[0].Progress = 0;
            });

            Cmm_T = Cmm_Pull.SetCommandValues("PACTI", "CHECK", "", "", "", "", "", "", "", "", "", "", "0.00", "", "", "", "", "", "", "",
                                                                      "", "0.00", "", "", "", "", "", "", binary_Data);
            SendSerialized(Cmm_T);
        }



        /// <summary>
        /// The call amount is read from the button caption after its first five characters; for
        /// example, "CALL 2.50" gives 2.50.
        /// </summary>
        private void CallBtn_Click(object sender, EventArgs e)
        {
            byte[] binary_Data = new byte[1024];
            Global_Turn_Flag = true;

            decimal baseamt = Convert.ToDecimal(BetLbl[0].Text);
            decimal CallAmt = Convert.ToDecimal(CallBtn.Text.Substring(5));
            // The first amount field carries the player's current bet plus the call amount, and
            // the later field carries only the call. With BetLbl[0] showing 1.00 and a call of
            // 2.50, that is 3.50 and 2.50.
            decimal amtToSend = baseamt + CallAmt;

            Device.BeginInvokeOnMainThread(() =>
            {
                ActionPanel.IsVisible = false;
                ProgressPlayer[0].IsVisible = false;
                ProgressPlayer[0].Progress = 0;
            });

            PanPokerDbStructure Cmm_T = Cmm_Pull.SetCommandValues("PACTI", "CALL", "", "", "", "", "", "", "", "", "", "", amtToSend.ToString(), "", "", "", "", "", "", "",
                                                                   "", CallAmt.ToString(), "", "", "", "", "", "", binary_Data);
            SendSerialized(Cmm_T);
        }



        /// <summary>
        /// Sends FOLD with both amount fields set to "0.00". The bet label is still parsed
        /// beforehand, so its text must be a valid decimal.
        /// </summary>
        private void FoldBtn_Click(object sender, EventArgs e)
        {
            byte[] binary_Data = new byte[1024];
            Global_Turn_Flag = true;
            decimal saldo;
            saldo = Convert.ToDecimal(BetLbl[0].Text);

            Device.BeginInvokeOnMainThread(() =>
            {
                ActionPanel.IsVisible = false;
                ProgressPlayer[0].IsVisible = false;
                ProgressPlayer[0].Progress = 0;
            });

            PanPokerDbStructure Cmm_T = Cmm_Pull.SetCommandValues("PACTI", "FOLD", "", "", "", "", "", "", "", "", "", "", "0.00", "", "", "", "", "", "", "", "",
                                                                      "0.00", "", "", "", "", "", "", binary_Data);
            SendSerialized(Cmm_T);

        }

        /// <summary>
        /// Returns before setting any flag if the amount entry is not a decimal, so an invalid
        /// raise sends nothing.
        /// </summary>
        private void RaiseBtn_Click(object sender, EventArgs e)
        {
            byte[] binary_Data = new byte[1024];
            if (!decimal.TryParse(ActionAmountTxt.Text, out decimal amount))
            {
                return;
            }
            Global_Turn_Flag = true;
            decimal Balance = 0.00m;
            decimal baseamt = Convert.ToDecimal(BetLbl[0].Text);
            Balance = Get_User_Balance(1);
            // Caps the raise at the balance returned by Get_User_Balance(1). For example, typing
            // 50 with a balance of 40 sends 40, labelled ALLIN, and the total is base + 40.
            if (amount >= Balance)
            {
                amount = Balance;
            }

            decimal amtToSend = baseamt + amount;

            Device.BeginInvokeOnMainThread(() =>
            {

                // Runs on the main thread and compares the captured amount after the cap, so the
                // caption becomes ALLIN only when the raise equals the whole balance.
                if (amount == Balance)
                {
                    RaiseBtn.Text = "ALLIN";
                }

                ActionPanel.IsVisible = false;
                ProgressPlayer[0].IsVisible = false;
                ProgressPlayer[0].Progress = 0;
            });
            // The action name is ALLIN when the amount equals the balance; otherwise it is
            // whatever caption RaiseBtn shows at this moment (RAISE or ALLIN from
            // ActionAmountChanged).
            PanPokerDbStructure Cmm_T = Cmm_Pull.SetCommandValues("PACTI", amount == Balance ? "ALLIN" : RaiseBtn.Text, "", "", "", "", "", "", "", "", "", "", amtToSend.ToString(), "", "", "", "", "", "", "",
                                                                    "", amount.ToString(), "", "", "", "", "", "", binary_Data);
            SendSerialized(Cmm_T);
        }


        /// <summary>
        /// The bet amount comes from the button caption after its first four characters; for
        /// example, "BET 4.00" sends 4.00 in both amount fields.
        /// </summary>
        private void BetBtn_Click(object sender, EventArgs e)
        {
            byte[] binary_Data = new byte[1024];
            Global_Turn_Flag = true;

            decimal baseamt = Convert.ToDecimal(BetBtn.Text.Substring(4));

            Device.BeginInvokeOnMainThread(() =>
            {
                ActionPanel.IsVisible = false;
                ProgressPlayer[0].IsVisible = false;
                ProgressPlayer[0].Progress = 0;
            });

            PanPokerDbStructure Cmm_T = Cmm_Pull.SetCommandValues("PACTI", "BET", "", "", "", "", "", "", "", "", "", "", baseamt.ToString(), "", "", "", "", "", "", "",
                                                                  "", baseamt.ToString(), "", "", "", "", "", "", binary_Data);
            SendSerialized(Cmm_T);
        }


        private void CheckBtn_Chg(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Adjusts the typed raise on the main thread. If the entry does not parse as a decimal,
        /// nothing changes.
        /// </summary>
        private void ActionAmountChanged(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (decimal.TryParse(ActionAmountTxt.Text, out decimal amount))
                {
                    // A value at or below the current bet total is replaced by twice that total,
                    // capped at the balance. For example, with a total of 10, typing 8 gives
                    // 20.00, or 15.00 with ALLIN if the balance is 15.
                    if (Public_Player_Bet_Total_Amt >= amount)
                    {
                        // 2X
                        if ((Public_Player_Bet_Total_Amt * 2) >= Get_User_Balance(1))
                        {
                            ActionAmountTxt.Text = Get_User_Balance(1).ToString("0.00");
                            RaiseBtn.Text = "ALLIN";
                        }
                        else
                        {
                            ActionAmountTxt.Text = (Public_Player_Bet_Total_Amt * 2).ToString("0.00");
                            RaiseBtn.Text = "RAISE";
                        }

                    }
                    else if (amount >= Get_User_Balance(1))
                    {
                        RaiseBtn.Text = "ALLIN";
                        ActionAmountTxt.Text = Get_User_Balance(1).ToString("0.00");
                    }
                    else
                        RaiseBtn.Text = "RAISE";
                }
            });
        }

        /// <summary>
        /// Each time the page shows, it hides the bottom bar and applies the platform locks through
        /// optional dependency services, then restyles the balance, bet and pot labels on the main
        /// thread.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            DependencyService.Get<IHideButtomBar>()?.hideButtombar();
            DependencyService.Get<ISet_Locks>()?.Set_Locks();
            Device.BeginInvokeOnMainThread(() =>
            {
                // Null entries in Playerbalance and BetLbl are skipped, so unused seats need no
                // label.
                foreach (Label item in Playerbalance)
                {
                    if (item != null)
                    {
                        item.FontAttributes = FontAttributes.Bold;
                        item.FontSize = 18;
                    }

                }

                foreach (Label item in BetLbl)
                {
                    if (item != null)
                    {
                        item.FontAttributes = FontAttributes.Bold;
                        item.FontSize = 18;
                    }

                }
                TotalPotLbl.FontAttributes = FontAttributes.Bold;
                TotalPotTxt.FontAttributes = FontAttributes.Bold;
                SidePot0Txt.FontAttributes = FontAttributes.Bold;
                playername01.FontAttributes = FontAttributes.Bold;

                TotalPotLbl.FontSize = 18;
                TotalPotTxt.FontSize = 18;
                SidePot0Txt.FontSize = 18;
            });

            // Hides the navigation bar of the page list that holds the tables, not of this page
            // itself.
            Xamarin.Forms.NavigationPage.SetHasNavigationBar(Global_Variables.GametableList, false);

        }

        /// <summary>
        /// Replaces the root with a new NavigationPage around a new NlhGames page; this table is
        /// not removed from any global list here.
        /// </summary>
        private void TableListPage(object sender, EventArgs e)
        {
            Application.Current.MainPage = new NavigationPage(new NlhGames());
        }

        /// <summary>
        /// Hides the back button and re-enables the player's own block (PlayerBloc[0]) before
        /// sending IMBCK, which carries no field values.
        /// </summary>
        private void ImBack(object sender, EventArgs e)
        {
            byte[] binary_Data = new byte[1024];
            Device.BeginInvokeOnMainThread(() =>
            {
                ImBackBtn.IsVisible = false;
                PlayerBloc[0].IsEnabled = true;
            });
            PanPokerDbStructure Cmm_T = Cmm_Pull.SetCommandValues("IMBCK", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "",
                                                                    "", "", "", "", "", "", "", "", binary_Data);
            SendSerialized(Cmm_T);
        }

        private void ToggleRighttable(object sender, EventArgs e)
        {
            busyindicator.IsBusy = true;
            // FindIndex returns -1 when this page is not in TablePages, so index + 1 is 0 and the
            // first table is shown.
            var index = Global_Variables.TablePages.FindIndex(x => x == this);

            // Moves only when a next page exists. For example, with three pages and this at index
            // 2, 3 is not below 3 and nothing changes.
            if (index + 1 < Global_Variables.TablePages.Count)
            {
                Application.Current.MainPage = new NavigationPage(Global_Variables.TablePages[index + 1]); ;
            }
            // The busy flag is cleared in the same synchronous call that set it.
            busyindicator.IsBusy = false;
        }

        /// <summary>
        /// Requests the account balance, then waits for the reply before showing the add-funds
        /// frame.
        /// </summary>
        private async void FondosBtn_Click(object sender, EventArgs e)
        {
            byte[] binary_Data = new byte[1024];

            MenuExp.IsExpanded = false;

            // Collapses the menu and restores the expander to the same bounds that the other menu
            // handlers use.
            MenuExp.SetValue(AbsoluteLayout.LayoutBoundsProperty, new Rectangle(.055, .01, 25, 25));

            PanPokerDbStructure Cmm_T = Cmm_Pull.SetCommandValues("GUSRBL", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "",
                                                                  "", "", "", "", "", "", "", "", binary_Data);
            SendSerialized(Cmm_T);

            // Polls Flag_Userbalance every 10 ms on a thread-pool thread so the UI thread stays
            // free; the loop ends only once the flag becomes true.
            await System.Threading.Tasks.Task.Run(() =>
            {
                while (Flag_Userbalance == false)
                {
                    System.Threading.Thread.Sleep(10);
                }
            });

            // Resetting the flag right after the wait ensures the next balance request waits for
            // its own reply instead of passing at once.
            Flag_Userbalance = false;

            Device.BeginInvokeOnMainThread(() =>
            {
                ActualAccountFoundsLbl.Text = "Saldo Actual: " + Global_Userbalance.ToString("0.00");
                AddFoundsFrm.IsVisible = true;
            });

        }

        /// <summary>
        /// Does nothing beyond closing the menu when the entered amount is not a decimal; in that
        /// case the bottom bar is not hidden either.
        /// </summary>
        private void AddFondosBtn_Click(object sender, EventArgs e)
        {
            byte[] binary_Data = new byte[1024];
            MenuExp.IsExpanded = false;
            MenuExp.SetValue(AbsoluteLayout.LayoutBoundsProperty, new Rectangle(.055, .01, 25, 25));

            if (decimal.TryParse(FoundsAmountEntry.Text, out decimal amount))
            {
                // The funds button is disabled on entry and re-enabled only on the rejected path,
                // so an accepted request leaves it off.
                FondosBtn.IsEnabled = false;
                decimal actualMount = 0;

                actualMount = decimal.Parse(Playerbalance[0].Text);

                // The request is sent only when the new amount plus the current table balance is
                // at most Public_Min_Entry_Amt. For example, 30 on the table plus 20 against a
                // limit of 100 gives 50, so ADDFO is sent with the seat position and "20.00".
                if ((amount + actualMount) <= Public_Min_Entry_Amt)
                {
                    PanPokerDbStructure Cmm_T = Cmm_Pull.SetCommandValues("ADDFO", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "",
                                                              Global_Myposition.ToString(), "", "", "", amount.ToString("0.00"), "", "", "", "", "", binary_Data);
                    SendSerialized(Cmm_T);


                    Device.BeginInvokeOnMainThread(() =>
                    {
                        AddFoundsFrm.IsVisible = false;
                    });


                }
                else
                {
                    // The alert is shown without awaiting it, so the button is re-enabled and the
                    // bottom bar hidden straight away.
                    this.DisplayAlert("Fondos", "El monto sobrepasa lo permitido", "OK");
                    FondosBtn.IsEnabled = true;
                }

                DependencyService.Get<IHideButtomBar>()?.hideButtombar();

            }


        }

        /// <summary>
        /// Closes the menu and pushes the web view onto this page's navigation stack rather than
        /// replacing the root page.
        /// </summary>
        private void CashBtn_Click(object sender, EventArgs e)
        {
            MenuExp.IsExpanded = false;
            MenuExp.SetValue(AbsoluteLayout.LayoutBoundsProperty, new Rectangle(.055, .01, 25, 25));
            this.Navigation.PushAsync(new WebViewpage());
        }

        private void CancelFondosBtn_Click(object sender, EventArgs e)
        {
            AddFoundsFrm.IsVisible = false;
            DependencyService.Get<IHideButtomBar>()?.hideButtombar();
        }

        /// <summary>
        /// The page is located in TablePages by title, but the position comes from PagenameLst.
        /// This relies on both lists keeping their tables in the same order.
        /// </summary>
        private void ToggleLefTable(object sender, EventArgs e)
        {

            Xamarin.Forms.Page ToShow = Global_Variables.TablePages.FirstOrDefault(p => p.Title == this.Title);
            if (ToShow != null)
            {
                int index = Global_Variables.PagenameLst.FindIndex(x => x == this.Title);

                // Moves only when a previous entry exists. For example, a title at position 2
                // shows TablePages[1], while position 0 or an unknown title (-1) shows nothing.
                if (index - 1 >= 0)
                {
                    ToShow = null;
                    ToShow = Global_Variables.TablePages[index - 1];
                    if (ToShow != null)
                    {
                        Application.Current.MainPage = new NavigationPage(ToShow);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the avatar list from scratch, so repeated opens do not add duplicates.
        /// </summary>
        private void AvatarBtnClick(object sender, EventArgs e)
        {
            var index = 0;
            GlobalModels.AvatarList AvaLst = new GlobalModels.AvatarList();

            MenuExp.IsExpanded = false;

            MenuExp.SetValue(AbsoluteLayout.LayoutBoundsProperty, new Rectangle(.055, .01, 25, 25));

            AvatarList.Clear();
            // Runs for index 1 to 12, giving twelve entries named Avatar01.png through
            // Avatar12.png with two-digit padding. Both the image and the plain Source string hold
            // the same name.
            for (index = 1; index < 13; index++)
            {
                AvaLst = new GlobalModels.AvatarList();
                AvaLst.AvatarImg = new Image();
                AvaLst.AvatarImg.Source = "Avatar" + index.ToString("00") + ".png";
                AvaLst.Source = "Avatar" + index.ToString("00") + ".png";
                AvatarList.Add(AvaLst);
                AvatarFrm.IsVisible = true;
            }

            AvatarListview.ItemsSource = AvatarList;


        }

        /// <summary>
        /// Sends ADDAV with the user code and the chosen file name, then shows that image on the
        /// player's own avatar without waiting for a reply.
        /// </summary>
        private void AvatarSelected(object sender, Syncfusion.ListView.XForms.ItemSelectionChangedEventArgs e)
        {
            byte[] binary_Data = new byte[1024];
            var selectedAvatar = (GlobalModels.AvatarList)AvatarListview.SelectedItem;

            PanPokerDbStructure Cmm_T = Cmm_Pull.SetCommandValues("ADDAV", "", "", "", Global_Variables.Global_user_cd, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "",
                                                                    "", "", "", "", "", "", "", selectedAvatar.Source, binary_Data);

            SendSerialized(Cmm_T);

            PlayerAvatar[0].ImageSource = selectedAvatar.Source;

            AvatarFrm.IsVisible = false;

            // Clears the list selection after the avatar is applied, so the next opening of the
            // list starts with nothing selected.
            AvatarListview.SelectedItem = null;

            DependencyService.Get<IHideButtomBar>()?.hideButtombar();

        }
    }
}
