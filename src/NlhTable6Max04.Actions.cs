/*
 * Resets and exits a poker table page and handles the player's action buttons. The reset helpers
 * hide cards, pots, seats and bet views. Each action handler reads an amount from a label, a
 * button caption or the amount entry. It then fills a command structure through
 * Cmm_Pull.SetCommandValues and sends it through Comm_Layer. Every exit path stops by setting the
 * same flags, closing the connection, finding this page in Global_Variables.GametableList by
 * title, popping or removing it on the main thread, and then setting Comm_Layer and Cmm_Pull to
 * null. The funds flow sends a balance request and then polls Flag_Userbalance until it turns
 * true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Timers;
using System.Threading.Tasks;
using Plugin.SimpleAudioPlayer;
using Xamarin.Essentials;

namespace DaldeLia
{
    public partial class NlhTable6Max04 : ContentPage
    {
        /// <summary>
        /// Clears the player cards.
        /// </summary>
        private void Clear_Player_Cards()
        {
            // The hiding is queued to the main thread because these are view properties, so the
            // caller should not assume the cards are already hidden when this method returns.
            Device.BeginInvokeOnMainThread(() =>
            {
                // Null seats and null card slots are skipped, so a seat that only has Card01 and
                // Card02 set is reset without an exception.
                foreach (var entry in Playercard)
                {
                    if (entry != null)
                    {
                        if (entry.Card01 != null)
                        {
                            entry.Card01.IsVisible = false;
                        }
                        if (entry.Card02 != null)
                        {
                            entry.Card02.IsVisible = false;
                        }

                        if (entry.Card03 != null)
                        {
                            entry.Card03.IsVisible = false;
                        }

                        if (entry.Card04 != null)
                        {
                            entry.Card04.IsVisible = false;
                        }

                        if (entry.Card05 != null)
                        {
                            entry.Card05.IsVisible = false;
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Clears the table.
        /// </summary>
        private async void CLRTB()
        {
            // Each helper resets one area of the table. Clear_Player_Cards queues its work to the
            // main thread in the same way as the pot views below.
            CLBET();
            Hide_All_Buttons_Icon();
            clear_All__Board_cards();
            Hide_All_Progress_Bar();
            Clear_Player_Cards();
            Clear_Active_Player_Cards();
            // The side-pot counter goes back to zero here, in the same reset as the side-pot
            // images and labels that the queued delegate below hides.
            SidePotIndex = 0;

            Device.BeginInvokeOnMainThread(() =>
            {

                foreach (Image image in SidePoticon)
                {
                    image.IsVisible = false;
                }

                foreach (Label lbl in SidePotTxt)
                {
                    lbl.IsVisible = false;
                    // Side-pot and total-pot texts are reset to "0.00" as well as hidden, so a
                    // view shown later without a new value reads zero rather than the last hand's
                    // amount.
                    lbl.Text = "0.00";
                }
                TotalPotTxt.IsVisible = false;
                TotalPotTxt.Text = "0.00";
                TotalPotLbl.IsVisible = false;
                PotLbl.IsVisible = false;
            });
        }

        /// <summary>
        /// Empties every seat: avatars lose their image and are hidden, balance labels are hidden,
        /// and PlayerBtnAndBetBlock01 runs inside the same main-thread delegate, after the seats
        /// are cleared.
        /// </summary>
        private void clear_all_sit()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                foreach (var avatar in PlayerAvatar)
                {
                    if (avatar != null)
                    {
                        // Assigning a string relies on ImageSource's implicit conversion from
                        // string.
                        avatar.ImageSource = " ";
                        avatar.IsVisible = false;
                    }
                }

                foreach (var balance in Playerbalance)
                {
                    if (balance != null)
                    {
                        balance.IsVisible = false;
                    }
                }
                PlayerBtnAndBetBlock01();
            });
        }

        /// <summary>
        /// Unlike Clear_Player_Cards, this runs on the calling thread, so it must be called from
        /// the main thread. Each card is hidden only when an element with the matching XAML name
        /// exists. The hiding then goes through the Playercard entry at the matching index, for
        /// example Player03Card02 maps to Playercard[2].Card02.
        /// </summary>
        private void clear_Table()
        {
            if (FindByName("Player01Card01") != null) { Playercard[0].Card01.IsVisible = false;}
            if (FindByName("Player01Card02") != null) { Playercard[0].Card02.IsVisible = false;}
            if (FindByName("Player01Card03") != null) { Playercard[0].Card03.IsVisible = false;}
            if (FindByName("Player01Card04") != null) { Playercard[0].Card04.IsVisible = false;}
            if (FindByName("Player01Card05") != null) { Playercard[0].Card05.IsVisible = false;}

            if (FindByName("Player02Card01") != null) { Playercard[1].Card01.IsVisible = false;}
            if (FindByName("Player02Card02") != null) { Playercard[1].Card02.IsVisible = false;}
            if (FindByName("Player02Card03") != null) { Playercard[1].Card03.IsVisible = false;}
            if (FindByName("Player02Card04") != null) { Playercard[1].Card04.IsVisible = false;}
            if (FindByName("Player02Card05") != null) { Playercard[1].Card05.IsVisible = false;}

            if (FindByName("Player03Card01") != null) { Playercard[2].Card01.IsVisible = false;}
            if (FindByName("Player03Card02") != null) { Playercard[2].Card02.IsVisible = false;}
            if (FindByName("Player03Card03") != null) { Playercard[2].Card03.IsVisible = false;}
            if (FindByName("Player03Card04") != null) { Playercard[2].Card04.IsVisible = false;}
            if (FindByName("Player03Card05") != null) { Playercard[2].Card05.IsVisible = false;}

            if (FindByName("Player04Card01") != null) { Playercard[3].Card01.IsVisible = false;}
            if (FindByName("Player04Card02") != null) { Playercard[3].Card02.IsVisible = false;}
            if (FindByName("Player04Card03") != null) { Playercard[3].Card03.IsVisible = false;}
            if (FindByName("Player04Card04") != null) { Playercard[3].Card04.IsVisible = false;}
            if (FindByName("Player04Card05") != null) { Playercard[3].Card05.IsVisible = false;}

            if (FindByName("Player05Card01") != null) { Playercard[4].Card01.IsVisible = false;}
            if (FindByName("Player05Card02") != null) { Playercard[4].Card02.IsVisible = false;}
            if (FindByName("Player05Card03") != null) { Playercard[4].Card03.IsVisible = false;}
            if (FindByName("Player05Card04") != null) { Playercard[4].Card04.IsVisible = false;}
            if (FindByName("Player05Card05") != null) { Playercard[4].Card05.IsVisible = false;}

            if (FindByName("Player06Card01") != null) { Playercard[5].Card01.IsVisible = false;}
            if (FindByName("Player06Card02") != null) { Playercard[5].Card02.IsVisible = false;}
            if (FindByName("Player06Card03") != null) { Playercard[5].Card03.IsVisible = false;}
            if (FindByName("Player06Card04") != null) { Playercard[5].Card04.IsVisible = false;}
            if (FindByName("Player06Card05") != null) { Playercard[5].Card05.IsVisible = false;}

            if (FindByName("Player07Card01") != null) { Playercard[6].Card01.IsVisible = false;}
            if (FindByName("Player07Card02") != null) { Playercard[6].Card02.IsVisible = false;}
            if (FindByName("Player07Card03") != null) { Playercard[6].Card03.IsVisible = false;}
            if (FindByName("Player07Card04") != null) { Playercard[6].Card04.IsVisible = false;}
            if (FindByName("Player07Card05") != null) { Playercard[6].Card05.IsVisible = false;}

            if (FindByName("Player08Card01") != null) { Playercard[7].Card01.IsVisible = false;}
            if (FindByName("Player08Card02") != null) { Playercard[7].Card02.IsVisible = false;}
            if (FindByName("Player08Card03") != null) { Playercard[7].Card03.IsVisible = false;}
            if (FindByName("Player08Card04") != null) { Playercard[7].Card04.IsVisible = false;}
            if (FindByName("Player08Card05") != null) { Playercard[7].Card05.IsVisible = false;}

            if (FindByName("Player09Card01") != null) { Playercard[8].Card01.IsVisible = false;}
            if (FindByName("Player09Card02") != null) { Playercard[8].Card02.IsVisible = false;}
            if (FindByName("Player09Card03") != null) { Playercard[8].Card03.IsVisible = false;}
            if (FindByName("Player09Card04") != null) { Playercard[8].Card04.IsVisible = false;}
            if (FindByName("Player09Card05") != null) { Playercard[8].Card05.IsVisible = false;}

            // The tenth seat's names use the "Player010" form. When no element has such a name,
            // Playercard[9] is not touched.
            if (FindByName("Player010Card01") != null) { Playercard[9].Card01.IsVisible = false;}
            if (FindByName("Player010Card02") != null) { Playercard[9].Card02.IsVisible = false;}
            if (FindByName("Player010Card03") != null) { Playercard[9].Card03.IsVisible = false;}
            if (FindByName("Player010Card04") != null) { Playercard[9].Card04.IsVisible = false;}
            if (FindByName("Player010Card05") != null) { Playercard[9].Card05.IsVisible = false;}

            // After the card checks, every non-null player block is hidden regardless of which
            // card names were found.
            foreach (var player in PlayerBloc)
            {
                if (player != null)
                {
                    player.IsVisible = false;
                }
            }
        }

        /// <summary>
        /// When the amount entry loses focus, the bottom bar is hidden again through the
        /// IHideButtomBar dependency service. Nothing happens if no implementation is registered.
        /// </summary>
        private void RaisTxtUnfocused(object sender, EventArgs e)
        {
            IHideButtomBar MI = DependencyService.Get<IHideButtomBar>();
            if (MI != null)
            {
                MI.hideButtombar();
            }
        }

        private void RaisTxtFocused(object sender, EventArgs e)
        {
            // Selecting from position 0 over the full text length highlights the whole amount, so
            // typing replaces it. For "12.50" the selection covers 5 characters, and a null text
            // gives length 0.
            this.Dispatcher.BeginInvokeOnMainThread(() =>
            {
                ActionAmountTxt.CursorPosition = 0;
                ActionAmountTxt.SelectionLength =
                    ActionAmountTxt.Text != null ? ActionAmountTxt.Text.Length : 0;
            });
        }


        /// <summary>
        /// Sends the serialized.
        /// </summary>
        /// <returns>The serialized.</returns>
        /// <param name="T">T.</param>
        public int SendSerialized(PanPokerDbStructure T)
        {
            // Sends through the shared Comm_Layer with Cmm_Pull. The result is always 1 and says
            // nothing about success. The exit methods set both fields to null, so callers after an
            // exit find them null.
            Comm_Layer.Send(T, Cmm_Pull);
            return 1;
        }

        /// <summary>
        /// Exits the table.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private void ExitTable(object sender, EventArgs e)
        {
            // The exit control goes through the same confirmation and teardown as the hardware
            // back button.
            Leave_From_table();
        }

        /// <summary>
        /// Leave_s the from_table_ by_ error.
        /// </summary>
        private void Leave_From_table_BY_Error()
        {
            // Any exception during teardown is logged through Insert_Error with this method's name
            // and is not rethrown.
            DatalayerCls DataLayer = new DatalayerCls();
            try
            {
                // Unlike Leave_From_table, no exit command is sent to the server. The alert is
                // queued and not awaited, so the teardown continues at once.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await DisplayAlert("Info.", "La mesa no esta disponible en este momento!", "OK");
                });

                // This flag sequence is shared by every exit path in this file, and it always
                // comes before the connection is closed.
                Command_Stop_Flag = 1;
                WakeUp_Stop_Flag = false;
                Global_Turn_Flag = true;
                Comm_Layer.Close_Conexion();

                ContentPage ToRemove = null;
                // The page is matched by Title. If several pages share the title, the last match
                // wins, and if none match, ToRemove stays null.
                foreach (ContentPage item in Global_Variables.GametableList.Children)
                {
                    if (item.Title == this.Title)
                    {
                        ToRemove = item;
                    }
                }

                // The pop and the removal are queued as separate main-thread delegates, in that
                // order.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Navigation.PopAsync();
                });

                Device.BeginInvokeOnMainThread(() =>
                {
                    Global_Variables.GametableList.Children.Remove(ToRemove);
                });

                // The queued delegates above do not use these fields, so setting them to null here
                // does not affect work that is still pending.
                Comm_Layer = null;
                Cmm_Pull = null;
            }
            catch (Exception ex)
            {
                DataLayer.Insert_Error(ex.Message, "Leave_From_table_BY_Error");
            }

        }

        /// <summary>
        /// Leave_s the from_table_ by_ error.
        /// </summary>
        private void Leave_From_table_BY_Error_Msg(string title, string msg)
        {
            // Follows the same teardown as Leave_From_table_BY_Error, but the caller supplies the
            // alert title and message, and navigation depends on how many table pages remain.
            DatalayerCls DataLayer = new DatalayerCls();
            try
            {
                Command_Stop_Flag = 1;
                WakeUp_Stop_Flag = false;
                Global_Turn_Flag = true;
                Comm_Layer.Close_Conexion();

                ContentPage ToRemove = null;
                foreach (ContentPage item in Global_Variables.GametableList.Children)
                {
                    if (item.Title == this.Title)
                    {
                        ToRemove = item;
                    }
                }

                // With more than one table page, only this page is removed and no pop happens.
                // With three open tables, the alert shows and two remain. With one or none, the
                // navigation page is popped first.
                if (Global_Variables.GametableList.Children.Count > 1)
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await DisplayAlert(title, msg, "OK");
                    });

                    Device.BeginInvokeOnMainThread(() =>
                    {
                       Global_Variables.GametableList.Children.Remove(ToRemove);
                    });
                }
                else
                {
                    // In this branch the pop is queued before the alert, unlike the branch above,
                    // which only shows the alert and removes the page.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await Navigation.PopAsync();
                    });

                    Device.BeginInvokeOnMainThread(async () => 
                    {
                        await DisplayAlert(title, msg, "OK");
                    });

                    Device.BeginInvokeOnMainThread(() =>
                    {
                        Global_Variables.GametableList.Children.Remove(ToRemove);
                    });
                }

                Comm_Layer = null;
                Cmm_Pull = null;
            }
            catch (Exception ex)
            {
                DataLayer.Insert_Error(ex.Message, "Leave_From_table_BY_Error_Msg");
            }
        }

        /// <summary>
        /// Leave_s the from_table.
        /// </summary>
        private async void Leave_From_table()
        {
            // The command structure and buffer are created before the dialog, so they exist even
            // when the player answers NO.
            PanPokerDbStructure Sender_Structure = new PanPokerDbStructure();
            byte[] binary_Data = new byte[1024];
            DatalayerCls DataLayer = new DatalayerCls();
            try
            {
                // The dialog is awaited, so the button and back handlers return at this point, and
                // the exit happens later, after the user answers.
                bool answer = await DisplayAlert("", "Desea salir.?", "SI", "NO");

                if (answer == true)
                {
                    // EXTBL carries no parameters: every string slot is empty and a new 1024-byte
                    // array fills the binary slot. Register, ImBack and FondosBtn_Click build
                    // their commands the same way.
                    Sender_Structure = Cmm_Pull.SetCommandValues("EXTBL", "", "", "", "", "", "",
                        "", "", "", "", "", "", "", "", "", "",
                        "", "", "", "", "", "", "", "", "", "", "", binary_Data);
                    // The exit command is sent before the connection closes. Swapping these steps
                    // would close the channel before the server receives EXTBL.
                    SendSerialized(Sender_Structure);
                    Command_Stop_Flag = 1;
                    WakeUp_Stop_Flag = false;
                    Global_Turn_Flag = true;
                    Comm_Layer.Close_Conexion();
                    // Unlike the error paths, this one also clears the pending commands in
                    // Cmm_Pull before the reference is set to null.
                    Cmm_Pull.ClearCommandPull();

                    ContentPage ToRemove = null;
                    foreach (ContentPage item in Global_Variables.GametableList.Children)
                    {
                        if (item.Title == this.Title)
                        {
                            ToRemove = item;
                        }

                    }

                    // This follows the same rule as the message variant: with several tables only
                    // this page is removed, and otherwise the navigation page is popped and then
                    // the page is removed.
                    if (Global_Variables.GametableList.Children.Count > 1)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            Global_Variables.GametableList.Children.Remove(ToRemove);
                        });
                    }
                    else
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await Navigation.PopAsync();
                        });

                        Device.BeginInvokeOnMainThread(() =>
                        {
                            Global_Variables.GametableList.Children.Remove(ToRemove);
                        });
                    }


                    Comm_Layer = null;
                    Cmm_Pull = null;
                }
                else
                {
                    // On NO the table stays open and only the bottom bar is hidden again.
                    IHideButtomBar MI = DependencyService.Get<IHideButtomBar>();
                    if (MI != null)
                    {
                        MI.hideButtombar();
                    }
                }
            }
            catch (Exception ex)
            {
                DataLayer.Insert_Error(ex.Message, "Leave_From_table");
            }
        }

        /// <summary>
        /// Handles the back button pressed.
        /// </summary>
        /// <returns>The back button pressed.</returns>
        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the back press, so the framework does not pop the page
            // itself. Leaving goes through the confirmation in Leave_From_table, which returns to
            // here at its first await.
            Leave_From_table();
            return true;
        }

        /// <summary>
        /// Checks the button click.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private void CheckBtn_Click(object sender, EventArgs e)
        {
            // Each action handler sets Global_Turn_Flag to true first, the same flag the exit
            // paths set, then hides the action panel and resets the local progress bar.
            Global_Turn_Flag = true;

            Device.BeginInvokeOnMainThread(() =>
            {
                ActionPanel.IsVisible = false;
                ProgressPlayer[0].IsVisible = false;
                ProgressPlayer[0].Progress = 0;
            });
            PanPokerDbStructure Sender_Structure = new PanPokerDbStructure();
            byte[] binary_Data = new byte[1024];

            // Action commands carry two amounts, in the 13th and 22nd string arguments. CHECK
            // sends "0.00" in both, and CALL, FOLD, RAISE and BET fill the same slots.
            Sender_Structure = Cmm_Pull.SetCommandValues("PACTI", "CHECK", "", "", "", "", "",
                        "", "", "", "", "", "0.00", "", "", "", "",
                        "", "", "", "", "0.00", "", "", "", "", "", "", binary_Data);
            SendSerialized(Sender_Structure);
        }

        private void CallBtn_Click(object sender, EventArgs e)
        {
            byte[] binary_Data = new byte[1024];

            Global_Turn_Flag = true;
            decimal BetAmt = Convert.ToDecimal(BetLbl[0].Text);
            // The call amount is read from the button caption after its first five characters, so
            // the caption must be a five-character prefix followed by a number, for example "CALL
            // 2.50" gives 2.50. Convert.ToDecimal uses the current culture and throws on text it
            // cannot parse.
            decimal CallAmt = Convert.ToDecimal(CallBtn.Text.Substring(5));
            // The 13th slot gets the player's total after calling and the 22nd gets only the call.
            // With 1.00 already bet and 2.50 to call, it sends 3.50 and 2.50.
            decimal Call_bet = BetAmt + CallAmt;

            Device.BeginInvokeOnMainThread(() =>
            {
                ActionPanel.IsVisible = false;
                ProgressPlayer[0].IsVisible = false;
                ProgressPlayer[0].Progress = 0;
            });

            PanPokerDbStructure Sender_Structure = Cmm_Pull.SetCommandValues("PACTI", "CALL", "", "", "", "", "",
                            "", "", "", "", "", Call_bet.ToString(), "",
                            "", "", "", "", "", "", "", CallAmt.ToString(), "",
                            "", "", "", "", "", binary_Data);
            SendSerialized(Sender_Structure);
        }

        private void FoldBtn_Click(object sender, EventArgs e)
        {
            byte[] binary_Data = new byte[1024];
            Global_Turn_Flag = true;
            decimal BetAmt = Convert.ToDecimal(BetLbl[0].Text);
            Device.BeginInvokeOnMainThread(() =>
            {
                ActionPanel.IsVisible = false;
                ProgressPlayer[0].IsVisible = false;
                ProgressPlayer[0].Progress = 0;
            });

            // A fold reports 0.00 in both amount slots, whatever is already bet.
            PanPokerDbStructure Sender_Structure = Cmm_Pull.SetCommandValues("PACTI", "FOLD", "", "", "", "", "",
                            "", "", "", "", "", "0.00",
                            "", "", "", "", "", "", "", "", "0.00", "", "", "", "", "", "", binary_Data);
            SendSerialized(Sender_Structure);
        }

        private void RaiseBtn_Click(object sender, EventArgs e)
        {
            byte[] binary_Data = new byte[1024];
            // A non-numeric amount makes the click do nothing: the flag is unchanged, the panel
            // stays visible and nothing is sent.
            if (!decimal.TryParse(ActionAmountTxt.Text, out decimal RiseAmt))
            {
                return;
            }
            Global_Turn_Flag = true;
            decimal Balance = 0.00M;
            decimal Call_Amt;
            string Action = string.Empty;

            decimal BetAmt = Convert.ToDecimal(BetLbl[0].Text);
            Action = RaiseBtn.Text;

            // The typed amount is capped at Get_User_Balance(1), so anything at or above the
            // balance becomes exactly the balance.
            Balance = this.Get_User_Balance(1);

            if (RiseAmt >= Balance)
            {
                RiseAmt = Balance;
            }


            // Otherwise the action word is the current RaiseBtn caption, which ActionAmountChanged
            // keeps as RAISE or ALLIN. For example, with 1.00 already bet, a typed 10.00 and a
            // balance of 6.00, the raise is capped at 6.00 and ALLIN is sent with 7.00 and 6.00.
            Call_Amt = BetAmt + RiseAmt;
            if (RiseAmt == Balance)
            {
                Action = "ALLIN";
            }
            // The caption change is only queued here, but Action was fixed above, so the command
            // sent does not depend on when the caption updates.
            Device.BeginInvokeOnMainThread(() =>
            {
                ActionPanel.IsVisible = false;
                ProgressPlayer[0].IsVisible = false;
                ProgressPlayer[0].Progress = 0;
                if (RiseAmt == Balance)
                    RaiseBtn.Text = "ALLIN";
            });

            PanPokerDbStructure Sender_Structure = Cmm_Pull.SetCommandValues("PACTI", Action, "", "", "", "", "",
                                "", "", "", "", "", Call_Amt.ToString(), "",
                                "", "", "", "", "", "", "", RiseAmt.ToString(), "",
                                "", "", "", "", "", binary_Data);
            SendSerialized(Sender_Structure);
        }

        private void BetBtn_Click(object sender, EventArgs e)
        {
            byte[] binary_Data = new byte[1024];
            Global_Turn_Flag = true;
            // The bet amount comes from the BetBtn caption after its first four characters, and
            // the same value goes into both amount slots.
            decimal Amt = Convert.ToDecimal(BetBtn.Text.Substring(4));
            Device.BeginInvokeOnMainThread(() =>
            {
                ActionPanel.IsVisible = false;
                ProgressPlayer[0].IsVisible = false;
                ProgressPlayer[0].Progress = 0;
            });

            PanPokerDbStructure Sender_Structure = Cmm_Pull.SetCommandValues("PACTI", "BET", "", "", "", "", "",
                            "", "", "", "", "", Amt.ToString(), "",
                            "", "", "", "", "", "", "", Amt.ToString(), "", "", "",
                            "", "", "", binary_Data);

            SendSerialized(Sender_Structure);
        }

        private void CheckBtn_Chg(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Adjusts the typed amount and keeps the RaiseBtn caption in step with it. An amount at or
        /// above the balance snaps to the balance and ALLIN. An amount not above
        /// Public_Player_Bet_Total_Amt becomes twice that total, or the balance if doubling reaches
        /// it. With a total of 2.00 and a balance of 50.00, a typed 1.50 becomes 4.00 RAISE and
        /// 3.00 stays RAISE. Text that does not parse changes nothing.
        /// </summary>
        private void ActionAmountChanged(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (decimal.TryParse(ActionAmountTxt.Text, out decimal amt))
                {
                    if (amt >= this.Get_User_Balance(1))
                    {
                        ActionAmountTxt.Text = this.Get_User_Balance(1).ToString("0.00");
                        RaiseBtn.Text = "ALLIN";
                    }
                    else
                    {
                        if (Public_Player_Bet_Total_Amt >= amt)
                        {
                            if ((Public_Player_Bet_Total_Amt * 2.0M) >= this.Get_User_Balance(1))
                            {
                                ActionAmountTxt.Text = this.Get_User_Balance(1).ToString("0.00");
                                RaiseBtn.Text = "ALLIN";
                            }
                            else
                            {
                                ActionAmountTxt.Text = (Public_Player_Bet_Total_Amt * 2.0M).ToString("0.00");
                                RaiseBtn.Text = "RAISE";
                            }
                        }
                        else if (amt >= this.Get_User_Balance(1))
                        {
                            RaiseBtn.Text = "ALLIN";
                            ActionAmountTxt.Text = this.Get_User_Balance(1).ToString("0.00");
                        }
                        else
                        {
                            RaiseBtn.Text = "RAISE";
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Ons the appearing.
        /// </summary>
        protected override void OnAppearing()
        {
            // Each time the page appears, the bottom bar is hidden and the navigation bar is
            // turned off on the GametableList container, not on this page.
            base.OnAppearing();
            IHideButtomBar MI = DependencyService.Get<IHideButtomBar>();
            if (MI != null)
            {
                MI.hideButtombar();
            }
            NavigationPage.SetHasNavigationBar(Global_Variables.GametableList, false);
        }

        /// <summary>
        /// Register this instance.
        /// </summary>
        private void Register()
        {
            // Sends REGPL directly through Comm_Layer.Send, the same call that SendSerialized
            // wraps.
            PanPokerDbStructure Sender_Structure = new PanPokerDbStructure();
            byte[] binary_Data = new byte[1024];
            Sender_Structure = Cmm_Pull.SetCommandValues("REGPL", "", "", "", "", "", "",
                    "", "", "", "", "", "", "", "", "", "",
                    "", "", "", "", "", "", "", "", "", "", "", binary_Data);
            Comm_Layer.Send(Sender_Structure, Cmm_Pull);
        }

        private async void TableListPage(object sender, EventArgs e)
        {
            // The pop is awaited, so MenuExp is hidden only after the navigation finishes.
            await Navigation.PopAsync();
            MenuExp.IsVisible = false;
        }

        private void ImBack(object sender, EventArgs e)
        {
            byte[] binary_Data = new byte[1024];
            // The button is hidden and the local player block is re-enabled through a queued
            // delegate, while IMBCK is sent right away on the calling thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                ImBackBtn.IsVisible = false;
                PlayerBloc[0].IsEnabled = true;
            });

            PanPokerDbStructure Sender_Structure = Cmm_Pull.SetCommandValues("IMBCK", "", "", "", "", "", "",
                "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "",
                "", "", "", "", "", binary_Data);
            SendSerialized(Sender_Structure);
        }

        private void ToggleRighttable(object sender, EventArgs e)
        {
            // Replaces the app's MainPage with a NavigationPage around the next entry in
            // TablePages. If this page is last, nothing changes. If it is not in the list, the
            // index is -1, so the first page is shown.
            busyindicator.IsBusy = true;
            int currentPageIndex = Global_Variables.TablePages.FindIndex(x => x == this);
            if (currentPageIndex +1 < Global_Variables.TablePages.Count) 
            {
                Application.Current.MainPage = new NavigationPage(Global_Variables.TablePages[currentPageIndex + 1]);
            } 
            busyindicator.IsBusy = false;
        }

        /// <summary>
        /// Requests the balance with GUSRBL, then polls Flag_Userbalance on a pool thread every 10
        /// ms for up to 3000 tries, which is at least about 30 seconds.
        /// </summary>
        private async void FondosBtn_Click(object sender, EventArgs e)
        {
            byte[] binary_Data = new byte[1024];
            int i = 0;
            MenuExp.IsVisible = false;
            PanPokerDbStructure Sender_Structure = Cmm_Pull.SetCommandValues("GUSRBL", "", "", "", "",
                    "", "", "", "", "", "", "", "", "", "",
                    "", "", "", "", "", "", "", "", "", "", "", "", "", binary_Data);
            SendSerialized(Sender_Structure);

            await Task.Run(() =>
            {
                while (Flag_Userbalance != true && i < 3000)
                {
                    Task.Delay(10).Wait();
                    i = i + 1;
                }
            });

            // When the flag never turned true, only an alert is shown and the frame stays hidden.
            if (Flag_Userbalance != true)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await DisplayAlert("Fondos", "No se pudo obtener el saldo", "OK");
                });
                return;
            }

            // The flag is reset before the balance is shown, so the next request waits for it to
            // become true again.
            Flag_Userbalance = false;

            Device.BeginInvokeOnMainThread(() =>
            {

                ActualAccountFoundsLbl.Text = "Saldo Actual: " + Global_Userbalance.ToString("0.00");
                AddFoundsFrm.IsVisible = true;
            });
        }

        /// <summary>
        /// Input that does not parse only hides the menu. The request is sent only when the added
        /// amount plus the seat balance does not exceed Public_Min_Entry_Amt. With a limit of
        /// 100.00 and a seat balance of 60.00, adding 40.00 is sent and 40.01 is refused.
        /// </summary>
        private void AddFondosBtn_Click(object sender, EventArgs e)
        {
            MenuExp.IsVisible = false;
            byte[] binary_Data = new byte[1024];
            if (decimal.TryParse(FoundsAmountEntry.Text, out decimal amt))
            {
                // FondosBtn is disabled once the amount parses, and this method re-enables it only
                // when the amount is refused.
                FondosBtn.IsEnabled = false;
                // decimal.Parse throws if the seat balance label is not numeric.
                decimal currentBalance = decimal.Parse(Playerbalance[0].Text);

                if ((amt + currentBalance) <= Public_Min_Entry_Amt)
                {
                    // ADDFO puts the seat position in the 19th string argument and the amount,
                    // formatted to two decimals, in the 23rd.
                    PanPokerDbStructure Sender_Structure = Cmm_Pull.SetCommandValues("ADDFO", "", "", "", "",
                            "", "", "", "", "", "", "", "", "", "", "", "", "",
                            Global_Myposition.ToString(), "", "", "", amt.ToString("0.00"), "", "", "", "", "",
                            binary_Data);
                    SendSerialized(Sender_Structure);
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        AddFoundsFrm.IsVisible = false;
                    });
                }
                else
                {
                    // The alert is not awaited, so the button is re-enabled and the bottom bar
                    // hidden right away.
                    DisplayAlert("Fondos", "El monto sobrepasa lo permitido", "OK");
                    FondosBtn.IsEnabled = true;
                }

                IHideButtomBar MI = DependencyService.Get<IHideButtomBar>();
                if (MI != null)
                {
                    MI.hideButtombar();
                }
            }
        }

        private void CashBtn_Click(object sender, EventArgs e)
        {
            MenuExp.IsVisible = false;
            // The push is not awaited, and the web view page goes onto this page's navigation
            // stack.
            Navigation.PushAsync(new WebViewpage());
        }

        private void CancelFondosBtn_Click(object sender, EventArgs e)
        {
            // Cancelling only closes the funds frame and hides the bottom bar again, and no
            // command is sent.
            AddFoundsFrm.IsVisible = false;
            IHideButtomBar MI = DependencyService.Get<IHideButtomBar>();
            if (MI != null)
            {
                MI.hideButtombar();
            }
        }

        private void ToggleLefTable(object sender, EventArgs e)
        {
            int currentPageIndex;
            // Moves to the previous table by name. This page's title must be on the navigation
            // stack, its index in PagenameLst picks the previous name, and that page must also be
            // on the current stack. Unlike ToggleRighttable, nothing happens at index 0 or when
            // the title is missing from PagenameLst (index -1).
            Page page = Navigation.NavigationStack.FirstOrDefault(p => p.Title == this.Title);

            if (page != null)
            {
                currentPageIndex = Global_Variables.PagenameLst.FindIndex(x => x == this.Title);

                if (currentPageIndex - 1 >= 0)
                {
                    page = null;
                    page = Navigation.NavigationStack.FirstOrDefault(p => p.Title == Global_Variables.PagenameLst[currentPageIndex - 1]);

                    if (page != null)
                    {
                        Application.Current.MainPage = new NavigationPage(page);
                    }
                }
            }
        }       
    }
}
