/*
 * Renders server poker commands onto a ten-seat table page and sends the local player's request to
 * take a seat. Each command handler reads fixed-width character fields from a PanPokerDbStructure,
 * trims and parses them, and queues the widget changes with Device.BeginInvokeOnMainThread. Seat
 * numbers from the server are absolute; outside the "Lobby" subcommand they pass through
 * Get_Table_Relative_Pos, so the local player always lands in slot 1 and indexes into the seat
 * arrays as position minus one. Turn timing depends on the shared Global_Turn_Flag: WPACT clears
 * it, Show_Your_Turn polls it, and CLRPLY sets it to end the timer. Seat entry runs from an
 * EnterNN tap handler through Sit to Send_Enter_Table, which waits on Status_Sit_Flag and
 * Status_Sit_Value.
 */
using Plugin.SimpleAudioPlayer;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DaldeLia
{
    public partial class Nlh10PlayersTable : ContentPage
    {
        /// <summary>
        /// Hides all five action buttons and re-enables Fold, Check, Call and Raise; BetBtn keeps
        /// whatever enabled state it had.
        /// </summary>
        void Clear_Action_Panel()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                FoldBtn.IsVisible = false;
                CheckBtn.IsVisible = false;
                CallBtn.IsVisible = false;
                BetBtn.IsVisible = false;
                RaiseBtn.IsVisible = false;

                FoldBtn.IsEnabled = true;
                CheckBtn.IsEnabled = true;
                CallBtn.IsEnabled = true;
                RaiseBtn.IsEnabled = true;
            });
        }

        /// <summary>
        /// Handles a turn prompt. For the local seat it builds the action panel from the
        /// pipe-separated codes and amounts. For any seat it shows that seat's progress bar and
        /// starts the turn countdown.
        /// </summary>
        void WPACT(PanPokerDbStructure T)
        {
            string ActionPanelConfig = "";

            decimal MaxStreetAmt = 0.00M;
            decimal CalltAmt = 0.00M;
            decimal BetAmt = 0.00M;

            {
                // One buffer is reused for all four optional fields; a blank field leaves the
                // default of "" or 0.00 in place.
                string p = new string(T.Command_Sequential).Trim();

                if (p != "") { ActionPanelConfig = p; }

                p = new string(T.Player_Bet_Total_Amt).Trim();
                if (p != "") { MaxStreetAmt = Convert.ToDecimal(p); }

                p = new string(T.PlayerActionAmount).Trim();
                if (p != "") { CalltAmt = Convert.ToDecimal(p); }

                p = new string(T.NextPlayerMinBet).Trim();
                if (p != "") { BetAmt = Convert.ToDecimal(p); }
            }

            string SubsCommand = new string(T.SubCommand).Trim();

            // These two fields have no blank fallback, so an empty or non-numeric value makes
            // Convert.ToInt32 throw FormatException.
            int MaximumTablePlayers = Convert.ToInt32(new String(T.MaxTablePlayers).Trim());
            int Player_pos = Convert.ToInt32(new String(T.Player_Pos).Trim());

            // "Lobby" messages keep the absolute seat number; all others are rotated so that the
            // local player becomes seat 1.
            if (SubsCommand != "Lobby")
            {
                Player_pos = Get_Table_Relative_Pos(Player_pos, MaximumTablePlayers);
            }

            decimal Max_Amt = 0;

            if (ActionAmountTxt.Text.ToString() != "")
            {
                Max_Amt = Convert.ToDecimal(ActionAmountTxt.Text);
            }

            // The buttons are built only when the turn belongs to the local player at a table;
            // other players' turns just get the timer below.
            if ((Player_pos == 1) && (SubsCommand != "Lobby"))
            {
                // Every button is first hidden and disabled, so only the codes in this message can
                // bring a button back.
                Device.BeginInvokeOnMainThread(() =>
                {
                    ActionPanel.IsEnabled = true;
                    ActionPanel.IsVisible = true;
                    CallBtn.IsEnabled = true;
                    CallBtn.IsVisible = false;
                    CallBtn.IsEnabled = false;

                    CheckBtn.IsEnabled = true;
                    CheckBtn.IsVisible = false;
                    CheckBtn.IsEnabled = false;

                    RaiseBtn.IsEnabled = true;
                    RaiseBtn.IsVisible = false;
                    RaiseBtn.IsEnabled = false;

                    FoldBtn.IsEnabled = true;
                    FoldBtn.IsVisible = false;
                    FoldBtn.IsEnabled = false;

                    BetBtn.IsEnabled = true;
                    BetBtn.IsVisible = false;
                    BetBtn.IsEnabled = false;

                    // For example, "CH|BE|FO" shows Check, Bet (labelled with BetAmt) and Fold.
                    // Unknown or empty tokens match no case, so a blank config leaves every button
                    // hidden.
                    var myactionpanelconfig = ActionPanelConfig.Split('|');

                    foreach (string s in myactionpanelconfig)
                    {
                        switch (s)
                        {
                            case "CA":
                                CallBtn.IsEnabled = true;
                                CallBtn.IsVisible = true;
                                CallBtn.Text = "CALL " + CalltAmt.ToString("0.00");
                                break;
                            case "RA":
                                RaiseBtn.IsEnabled = true;
                                RaiseBtn.IsVisible = true;

                                // The raise amount is capped at the player's balance. With a
                                // balance of 50.00 and MaxStreetAmt 80.00, the amount box shows
                                // "50.00" and the button reads ALLIN; with MaxStreetAmt 30.00 it
                                // shows "30.00" and RAISE.
                                if (MaxStreetAmt >= Get_User_Balance(1))
                                {
                                    ActionAmountTxt.Text = Get_User_Balance(1).ToString("0.00");
                                    RaiseBtn.Text = "ALLIN";
                                }
                                else
                                {
                                    ActionAmountTxt.Text = MaxStreetAmt.ToString("0.00");
                                    RaiseBtn.Text = "RAISE";
                                }
                                break;
                            case "FO":
                                FoldBtn.IsEnabled = true;
                                FoldBtn.IsVisible = true;
                                break;

                            case "BE":
                                BetBtn.IsEnabled = true;
                                BetBtn.IsVisible = true;
                                BetBtn.Text = "BET " + BetAmt.ToString("0.00");
                                break;

                            case "CH":
                                CheckBtn.IsEnabled = true;
                                CheckBtn.IsVisible = true;
                                break;
                        }
                    }
                });
            }

            // Position 1 maps to index 0, so a relative position of 0 or below would index outside
            // the array here.
            Device.BeginInvokeOnMainThread(() =>
            {
                ProgressPlayer[Player_pos - 1].IsVisible = true;
            });

            // The flag must be cleared before the timer starts; if it were left true from a
            // CLRPLY, the countdown loop would exit at once and hide the panel.
            Global_Turn_Flag = false;
            int Time_To_Wait = Convert.ToInt32(new String(T.PlayerMaxTimetoAct).Trim());

            Show_Your_Turn(Player_pos, Time_To_Wait);
        }

        /// <summary>
        /// Runs the turn countdown on a thread-pool task and keeps the seat's progress bar in step
        /// with elapsed time. It stops when the time runs out or when Global_Turn_Flag turns true,
        /// then hides the action panel and resets the bar. The static Flag_Action_Panel_Open is
        /// true only while the loop runs.
        /// </summary>
        void Show_Your_Turn(int Player_Pos, int Time_To_Wait)
        {
            double progress = 0;

            int i = 0;

            Task.Run(() =>
            {
                Nlh10PlayersTable.Flag_Action_Panel_Open = true;

                DateTime Now_var = DateTime.Now;
                // The loop ends when elapsed whole seconds reach Time_To_Wait + 1. It polls
                // without sleeping, so it posts a UI update on every pass.
                while ((i != Time_To_Wait + 1) && (!Nlh10PlayersTable.Global_Turn_Flag))
                {
                    TimeSpan span = DateTime.Now - Now_var;

                    // Truncating TotalSeconds makes i step 0, 1, 2 and so on, which lets the !=
                    // test hit Time_To_Wait + 1 exactly.
                    i = (int)span.TotalSeconds;

                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // The lambda reads the shared i when it runs on the main thread, not when
                        // it was queued. With Time_To_Wait 20 and i 5, progress is 25; the last
                        // pass can post 21/20*100 = 105.
                        progress = (Convert.ToDouble(i) / Convert.ToDouble(Time_To_Wait)) * 100;
                        ProgressPlayer[Player_Pos - 1].Progress = progress;
                    });
                }
                // The flag is cleared before the hide is queued, so it can read false briefly
                // while the panel is still on screen.
                Nlh10PlayersTable.Flag_Action_Panel_Open = false;


                Device.BeginInvokeOnMainThread(() =>
                {
                    ActionPanel.IsVisible = false;
                    ProgressPlayer[Player_Pos - 1].IsVisible = false;
                    ProgressPlayer[Player_Pos - 1].Progress = 0;
                });
            });
        }


        /// <summary>
        /// Deals one hole card. The server card code is turned into a local image name. The local
        /// player sees it face up in Card01 or Card02. For other seats the real card is kept in
        /// Adjacent_Players_Card, a card back is shown, and the image is animated with a slide
        /// sound.
        /// </summary>
        void DEALP(PanPokerDbStructure T)
        {
            Adjacent_Players_Card_Cls Adjacent_Players_Card_Tmp = new Adjacent_Players_Card_Cls();

            string SubsCommand = new string(T.SubCommand).Trim();
            string Card = new String(T.Card).Trim();
            int CardNum = Convert.ToInt32(new String(T.CardNUmber).Trim());
            int MaximumTablePlayers = Convert.ToInt32(new String(T.MaxTablePlayers).Trim());
            int Player_pos = Convert.ToInt32(new String(T.Player_Pos).Trim());

            if (SubsCommand != "Lobby")
            {
                Player_pos = Get_Table_Relative_Pos(Player_pos, MaximumTablePlayers);
            }

            // The match uses Contains on each server code and takes the first hit; Mobile_card
            // must be index-aligned with Server_Original_card for the image to match.
            string p = App.Server_Original_card.Find(x => x.Contains(Card));
            var Index = App.Server_Original_card.IndexOf(p);
            Card = App.Mobile_card[Index];

            Device.BeginInvokeOnMainThread(async () =>
            {
                // CardNum 1 fills Card01; any other number fills Card02.
                if ((Player_pos == 1) && (SubsCommand != "Lobby"))
                {
                    if (CardNum == 1)
                    {
                        Playercard[0].Card01.Source = Card;
                        Playercard[0].Card01.IsVisible = true;
                    }
                    else
                    {
                        Playercard[0].Card02.Source = Card;
                        Playercard[0].Card02.IsVisible = true;
                    }
                }
                else
                {
                    // Each call adds its own record holding one card and Card_Ind telling which of
                    // the two it is, so a seat dealt both cards has two list entries.
                    if (CardNum == 1)
                    {
                        Adjacent_Players_Card_Tmp.Player_Pos = Player_pos - 1;
                        Adjacent_Players_Card_Tmp.Card1 = Card;
                        Adjacent_Players_Card_Tmp.Card_Ind = 1;
                        Adjacent_Players_Card.Add(Adjacent_Players_Card_Tmp);


                        // Only the first card sets the card-back image; a second card reuses the
                        // Card01 image already shown.
                        Playercard[Player_pos - 1].Card01.Source = "Clear.png";
                        Playercard[Player_pos - 1].Card01.IsVisible = true;

                        // The wiggle runs fire-and-forget, so the Rotation reset below runs before
                        // the animation finishes.
                        Task.Run(async () =>
                        {
                            await RoatetImageAsync(Playercard[Player_pos - 1].Card01);
                        });
                        Playercard[Player_pos - 1].Card01.Rotation = 0;
                    }
                    else
                    {
                        Adjacent_Players_Card_Tmp.Player_Pos = Player_pos - 1;
                        Adjacent_Players_Card_Tmp.Card2 = Card;
                        Adjacent_Players_Card_Tmp.Card_Ind = 2;
                        Adjacent_Players_Card.Add(Adjacent_Players_Card_Tmp);

                        // This branch also animates Card01, not Card02.
                        Task.Run(async () =>
                        {
                            await RoatetImageAsync(Playercard[Player_pos - 1].Card01);
                        });
                        Playercard[Player_pos - 1].Card01.Rotation = 0;
                    }

                    // The delay is inside the async main-thread lambda, so the sound plays about
                    // 300 ms after the card appears without blocking the UI thread.
                    await Task.Delay(300);

                    var _player = CrossSimpleAudioPlayer.Current;
                    _player.Load("cardSlide5.wav");
                    _player.Play();
                }
            });
        }

        /// <summary>
        /// Tilts the image to 25 degrees over 250 ms, then back to 0 over another 250 ms.
        /// </summary>
        async Task RoatetImageAsync(Image img)
        {
            await img.RotateTo(25, 250);
            await img.RotateTo(0, 250);
        }

        /// <summary>
        /// Shows the pot amount in the first side-pot slot and its icon, only when the amount is
        /// above zero; zero or less leaves them as they were.
        /// </summary>
        void POTBL(PanPokerDbStructure T)
        {
            decimal PotAmount = Convert.ToDecimal(new string(T.PotAmount).Trim());




            Device.BeginInvokeOnMainThread(() =>
            {
                if (PotAmount > 0.00M)
                {
                    SidePotTxt[0].IsEnabled = true;
                    SidePotTxt[0].Text = PotAmount.ToString("0.00");
                    SidePotTxt[0].IsVisible = true;

                    SidePoticon[0].IsVisible = true;
                }
            });
        }

        /// <summary>
        /// Unlike POTBL, this always shows the total pot, even when the amount is 0.00.
        /// </summary>
        void TPOTBL(PanPokerDbStructure T)
        {
            decimal PotAmount = Convert.ToDecimal(new string(T.PotAmount).Trim());


            Device.BeginInvokeOnMainThread(() =>
            {
                TotalPotLbl.IsEnabled = true;
                TotalPotLbl.IsVisible = true;
                TotalPotTxt.IsEnabled = true;
                TotalPotTxt.IsVisible = true;
                TotalPotTxt.Text = PotAmount.ToString("0.00");
            });
        }

        /// <summary>
        /// Posts the big blind as a bet chip at the seat. The balance label is refreshed only for
        /// the local player.
        /// </summary>
        void PUTBI(PanPokerDbStructure T)
        {
            string SubsCommand = new String(T.SubCommand).Trim();
            int MaximumTablePlayers = Convert.ToInt32(new String(T.MaxTablePlayers).Trim());


            int Player_pos = Convert.ToInt32(new String(T.Player_Pos).Trim());

            if (SubsCommand != "Lobby")
            {
                Player_pos = Get_Table_Relative_Pos(Player_pos, MaximumTablePlayers);
            }

            Lit_Bet(Player_pos, Convert.ToDecimal(new String(T.Big_Blind).Trim()));

            // Only the local seat's balance is rewritten from this message; other seats keep their
            // displayed balance.
            if ((Player_pos) == 1)
            {

                Set_User_Balance(Player_pos, Convert.ToDecimal(new String(T.PlayerBalance).Trim()));
            }
        }

        /// <summary>
        /// Same flow as PUTBI, but posts the small blind.
        /// </summary>
        void PUTSM(PanPokerDbStructure T)
        {
            string SubsCommand = new String(T.SubCommand).Trim();
            int MaximumTablePlayers = Convert.ToInt32(new String(T.MaxTablePlayers).Trim());


            int Player_pos = Convert.ToInt32(new String(T.Player_Pos).Trim());

            if (SubsCommand != "Lobby")
            {
                Player_pos = Get_Table_Relative_Pos(Player_pos, MaximumTablePlayers);
            }

            Lit_Bet(Player_pos, Convert.ToDecimal(new String(T.Small_Blind).Trim()));

            if (Player_pos == 1)
            {
                Set_User_Balance(Player_pos, Convert.ToDecimal(new String(T.PlayerBalance).Trim()));
            }
        }
        /// <summary>
        /// PlayerPos is 1-based; seat 1 writes Playerbalance[0].
        /// </summary>
        void Set_User_Balance(int PlayerPos, decimal Balance)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                Playerbalance[PlayerPos - 1].IsEnabled = true;
                Playerbalance[PlayerPos - 1].IsVisible = true;
                Playerbalance[PlayerPos - 1].Text = Balance.ToString("0.00");
            });
        }

        /// <summary>
        /// PlayerPos is 1-based. The amount is shown with two decimals, and the chip icon appears
        /// next to it.
        /// </summary>
        void Lit_Bet(int PlayerPos, decimal Bet_Amount)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                BetLbl[PlayerPos - 1].Text = Bet_Amount.ToString("0.00");
                BetLbl[PlayerPos - 1].IsVisible = true;
                BetIcon[PlayerPos - 1].IsVisible = true;

            });
        }

        /// <summary>
        /// Moves the dealer button to the seat given in Button_Pos and empties the list of other
        /// players' dealt cards.
        /// </summary>
        void MOBT(PanPokerDbStructure T)
        {
            // Clearing here drops the previous hand's stored opponent cards before DEALP adds new
            // ones.
            Adjacent_Players_Card.Clear();
            string SubsCommand = new String(T.SubCommand).Trim();
            int MaximumTablePlayers = Convert.ToInt32(new String(T.MaxTablePlayers).Trim());

            int Player_pos = Convert.ToInt32(new String(T.Button_Pos).Trim());

            if (SubsCommand != "Lobby")
            {
                Player_pos = Get_Table_Relative_Pos(Player_pos, MaximumTablePlayers);
            }

            Lit_DealButtons(Player_pos);
        }
        /// <summary>
        /// Only shows the button at the given seat; the earlier button is hidden elsewhere by
        /// Hide_All_Buttons_Icon or CLRPLY.
        /// </summary>
        void Lit_DealButtons(int PlayerPos)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                Boton[PlayerPos - 1].IsVisible = true;

            });
        }

        /// <summary>
        /// Resets every seat to an empty state: names read "Libre", and avatars, balances, cards,
        /// bets and dealer buttons are hidden.
        /// </summary>
        void CLRPLY(PanPokerDbStructure T)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                foreach (var item in PlayerName)
                {

                    item.IsVisible = true;
                    item.Text = "Libre";
                }

                foreach (var item in PlayerAvatar)
                {
                    item.ImageSource = "";
                    item.IsVisible = false;
                }

                foreach (var item in Playerbalance)
                {
                    item.IsVisible = false;
                }

                foreach (var item in Playercard)
                {
                    item.Card01.IsVisible = false;
                    item.Card02.IsVisible = false;
                    item.Card03.IsVisible = false;
                    item.Card04.IsVisible = false;
                    item.Card05.IsVisible = false;
                }

                foreach (var item in BetIcon)
                {
                    item.IsVisible = false;
                }

                foreach (var item in BetLbl)
                {
                    item.IsVisible = false;
                }

                foreach (var item in Boton)
                {
                    item.IsVisible = false;
                }


            });
            // Set right away, not on the main thread, so any running Show_Your_Turn loop stops on
            // its next check.
            Global_Turn_Flag = true;
        }

        /// <summary>
        /// Places a seated user's name, balance and avatar at their seat, mapped to a relative
        /// position outside the lobby.
        /// </summary>
        void USRST(PanPokerDbStructure T)
        {
            string User_cd = new String(T.User_cd).Trim();
            string Avatar_cd = new String(T.Avatar).Trim();
            int Player_Pos = Convert.ToInt32(new String(T.Player_Pos).Trim());
            int MaximumTablePlayers = Convert.ToInt32(new String(T.MaxTablePlayers).Trim());
            decimal Player_Balance = Convert.ToDecimal(new String(T.PlayerBalance).Trim());
            string SubsCommand = new String(T.SubCommand).Trim();

            if (SubsCommand != "Lobby")
            {
                Player_Pos = Get_Table_Relative_Pos(Player_Pos, MaximumTablePlayers);
            }

            // A blank avatar code falls back to the default icon, so the avatar is always shown.
            if (Avatar_cd == "")
            {
                Avatar_cd = "AvatarIcon01.png";
            }

            Device.BeginInvokeOnMainThread(() =>
            {
                PlayerName[Player_Pos - 1].Text = User_cd.Trim();
                PlayerName[Player_Pos - 1].IsVisible = true;

                Playerbalance[Player_Pos - 1].Text = Player_Balance.ToString("0.00");
                Playerbalance[Player_Pos - 1].IsVisible = true;

                PlayerAvatar[Player_Pos - 1].ImageSource = Avatar_cd;
                PlayerAvatar[Player_Pos - 1].IsVisible = true;

            // At a table, any seat still showing the join prompt "Entrar" or "Entrando..." goes
            // back to "Libre". The nested BeginInvokeOnMainThread queues each change after the
            // current UI work.
            if (SubsCommand != "Lobby")
            {
                foreach (var My_sit in PlayerName)
                {
                    if (My_sit != null && (My_sit.Text == "Entrar" || My_sit.Text == "Entrando..."))
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            My_sit.Text = "Libre";
                            My_sit.IsEnabled = true;
                            My_sit.IsVisible = true;
                        });
                    };
                }
            }
            });

        }

        /// <summary>
        /// Rotates an absolute seat so that Global_Myposition becomes 1 and later seats follow in
        /// order, wrapping around. With Global_Myposition 4 and 10 seats: seat 4 gives 1, seat 7
        /// gives 7-4+1 = 4, and seat 2 gives 10+1-(4-2) = 9.
        /// </summary>
        int Get_Table_Relative_Pos(int Pos, int Max_NUm_Players)
        {

            if (Nlh10PlayersTable.Global_Myposition == Pos)
            {
                return 1;
            }
            else
            {
                if (Pos > Nlh10PlayersTable.Global_Myposition)
                {
                    return (Pos - Nlh10PlayersTable.Global_Myposition) + 1;
                }
                else
                {
                    if (Pos < Nlh10PlayersTable.Global_Myposition)
                    {
                        return Max_NUm_Players + 1 - (Nlh10PlayersTable.Global_Myposition - Pos);
                    }
                    else
                    {
                        return 0;
                    }
                }
            }


        }

        /// <summary>
        /// Handles a seat-info reply. All parsing runs inside the main-thread lambda, so parse
        /// errors are raised on the UI thread.
        /// </summary>
        void SHWNE(PanPokerDbStructure T)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                string SubCmd = new String(T.SubCommand).Trim();

                // In the lobby, the only work is to turn every "Obtener info." placeholder into an
                // enabled "Entrar" prompt.
                if (SubCmd == "Lobby")
                {
                    foreach (var My_sit in PlayerName)
                    {
                        if (My_sit != null)
                        {
                            if (My_sit.Text == "Obtener info.")
                            {
                                My_sit.IsEnabled = true;
                                My_sit.Text = "Entrar";
                            }
                        }
                    }

                    return;
                }

                string User_cd = new String(T.User_cd).Trim();
                string Avatar_cd = new String(T.Avatar).Trim();
                // The seat number is used as sent, without Get_Table_Relative_Pos, so it indexes
                // the arrays by absolute seat.
                int Player_Pos = Convert.ToInt32(new String(T.Player_Pos).Trim());
                SubCmd = new String(T.SubCommand).Trim();
                decimal Balance = Convert.ToDecimal(new String(T.PlayerBalance).Trim());

                PlayerName[Player_Pos - 1].Text = User_cd;
                Playerbalance[Player_Pos - 1].Text = Balance.ToString("0.00");

                PlayerName[Player_Pos - 1].IsVisible = true;



                // A blank avatar code leaves the seat's current avatar untouched.
                if (Avatar_cd != "")
                {
                    PlayerAvatar[Player_Pos - 1].ImageSource = Avatar_cd;
                    PlayerAvatar[Player_Pos - 1].IsVisible = true;
                }

                foreach (var My_sit in PlayerName)
                {
                    if (My_sit != null)
                    {
                        if (My_sit.Text == "Obtener info.")
                        {
                            My_sit.Text = "Entrar";
                            My_sit.IsEnabled = true;
                        }
                    }
                }
            });
        }




        //Seat Selection & communication to server.

        void Sit(int Player_pos)
        {
            // Called from the UI thread. It shows the player's block and busy indicator before the
            // seat request goes out.
            PlayerBtnAndBetBlock01.IsVisible = true;
            busyindicator.IsBusy = true;
            // The returned Task is not awaited, so Sit returns at once and the reply is handled
            // inside Send_Enter_Table.
            Send_Enter_Table(Player_pos);
        }

        /// <summary>
        /// Sends a PRTEC request for the chosen seat, waits for a reply status, and then enables
        /// options, or shows an alert and hides the block. The busy indicator is cleared for every
        /// status.
        /// </summary>
        async Task Send_Enter_Table(int Player_pos)
        {
            byte[] buf = new byte[1024];
            PanPokerDbStructure T;

            // Status_Sit_Flag is cleared before sending, so a flag left over from an earlier reply
            // cannot end the wait early.
            Entering_Sit_Flag = true;
            Status_Sit_Flag = false;

            // The seat number goes in one fixed argument slot of SetCommandValues; every other
            // argument is blank.
            T = Cmm_Pull.SetCommandValues("PRTEC", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", Player_pos.ToString(), "", "", "", "", "", "", "", "", "", buf);

            SendSerialized(T);



            // The empty loop spins a thread-pool thread at full speed until Status_Sit_Flag
            // becomes true. If no reply ever sets it, the method never continues.
            await Task.Run(() =>
            {
                while (!Status_Sit_Flag)
                {

                }
            });

            // Only "OK", "FO" and "ER" are handled; any other value just clears the busy
            // indicator.
            if (Status_Sit_Value == "OK")
            {
                EnableOptions();
            }
            else if (Status_Sit_Value == "FO")
            {
                await DisplayAlert("Alerta", "No cuenta con suficientes fondos!", "OK");
                PlayerBtnAndBetBlock01.IsVisible = false;
                // The null-conditional call skips hiding the bar when no IHideButtomBar
                // implementation is registered.
                DependencyService.Get<IHideButtomBar>()?.hideButtombar();
            }
            else if (Status_Sit_Value == "ER")
            {
                PlayerBtnAndBetBlock01.IsVisible = false;
                await DisplayAlert("Alerta", "No se pudo obtener el lugar!", "OK");
                DependencyService.Get<IHideButtomBar>()?.hideButtombar();
            }

            // Queued for every outcome, so the busy indicator is cleared whichever branch ran.
            Device.BeginInvokeOnMainThread(() =>
            {
                busyindicator.IsBusy = false;
            });

        }

        /// <summary>
        /// Tap handler for seat 1. The try/catch discards any exception from the check or from Sit.
        /// </summary>
        void Enter01(System.Object sender, System.EventArgs e)
        {
            try
            {
                // Acts only when the seat shows the "Entrar" prompt and no entry is in progress.
                // Clearing Entering_Sit_Flag blocks a second tap until Send_Enter_Table sets it
                // again.
                if ((PlayerName[0].Text == "Entrar") && (Entering_Sit_Flag))
                {
                    Entering_Sit_Flag = false;
                    // Global_Myposition must be set before Sit, because every later
                    // Get_Table_Relative_Pos call rotates seats around it.
                    Global_Myposition = 1;
                    Sit(1);
                }

            }
            catch (System.Exception)
            {
            }

        }

        /// <summary>
        /// Seats 2 to 10 follow the Enter01 pattern: PlayerName index n-1 is checked and
        /// Global_Myposition is set to n, without a try/catch.
        /// </summary>
        void Enter02(System.Object sender, System.EventArgs e)
        {
            if ((PlayerName[1].Text == "Entrar") && (Entering_Sit_Flag))
            {
                Entering_Sit_Flag = false;
                Global_Myposition = 2;
                Sit(2);
            }
        }

        void Enter03(System.Object sender, System.EventArgs e)
        {
            if ((PlayerName[2].Text == "Entrar") && (Entering_Sit_Flag))
            {
                Entering_Sit_Flag = false;
                Global_Myposition = 3;
                Sit(3);
            }

        }

        void Enter04(System.Object sender, System.EventArgs e)
        {
            if ((PlayerName[3].Text == "Entrar") && (Entering_Sit_Flag))
            {
                Entering_Sit_Flag = false;
                Global_Myposition = 4;
                Sit(4);
            }

        }

        void Enter05(System.Object sender, System.EventArgs e)
        {
            if ((PlayerName[4].Text == "Entrar") && (Entering_Sit_Flag))
            {
                Entering_Sit_Flag = false;
                Global_Myposition = 5;
                Sit(5);
            }

        }

        void Enter06(System.Object sender, System.EventArgs e)
        {
            if ((PlayerName[5].Text == "Entrar") && (Entering_Sit_Flag))
            {
                Entering_Sit_Flag = false;
                Global_Myposition = 6;
                Sit(6);
            }


        }

        void Enter07(System.Object sender, System.EventArgs e)
        {
            if ((PlayerName[6].Text == "Entrar") && (Entering_Sit_Flag))
            {
                Entering_Sit_Flag = false;
                Global_Myposition = 7;
                Sit(7);
            }

        }

        void Enter08(System.Object sender, System.EventArgs e)
        {
            if ((PlayerName[7].Text == "Entrar") && (Entering_Sit_Flag))
            {
                Entering_Sit_Flag = false;
                Global_Myposition = 8;
                Sit(8);
            }

        }

        void Enter09(System.Object sender, System.EventArgs e)
        {
            if ((PlayerName[8].Text == "Entrar") && (Entering_Sit_Flag))
            {
                Entering_Sit_Flag = false;
                Global_Myposition = 9;
                Sit(9);
            }

        }

        void Enter10(System.Object sender, System.EventArgs e)
        {
            if ((PlayerName[9].Text == "Entrar") && (Entering_Sit_Flag))
            {
                Entering_Sit_Flag = false;
                Global_Myposition = 10;
                Sit(10);
            }

        }

        /// <summary>
        /// Clears one betting round: bet labels go back to "0.00", and bet icons and per-player
        /// action labels are hidden. It also hides the first side pot and Poticon0.
        /// </summary>
        void CLBET()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                foreach (var item in BetLbl)
                {
                    item.Text = "0.00";
                    item.IsVisible = false;
                }

                foreach (var item in BetIcon)
                {
                    item.IsVisible = false;
                }

                foreach (var item in Player_Action_Lbl)
                {
                    item.Text = "";
                    item.IsVisible = false;
                }

                // Only the first side-pot slot is reset here; CLRTB resets all of them.
                SidePotTxt[0].Text = "0.00";
                SidePotTxt[0].IsVisible = false;
                Poticon0.IsVisible = false;
            });
        }

        /// <summary>
        /// Hides the dealer button at every seat.
        /// </summary>
        void Hide_All_Buttons_Icon()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                foreach (var item in Boton)
                {
                    item.IsVisible = false;
                }
            });
        }
        /// <summary>
        /// Hides every community card image.
        /// </summary>
        void clear_All__Board_cards()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                foreach (var item in Boardcard)
                {
                    item.IsVisible = false;
                }

            });
        }

        /// <summary>
        /// Hides every player's countdown bar and resets it to 0.
        /// </summary>
        void Hide_All_Progress_Bar()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                foreach (var item in ProgressPlayer)
                {
                    item.IsVisible = false;
                    item.Progress = 0;
                }
            });
        }

        /// <summary>
        /// Hides all five card images at every seat, not just the two hole cards.
        /// </summary>
        void Clear_Player_Cards()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                foreach (var item in Playercard)
                {
                    item.Card01.IsVisible = false;
                    item.Card02.IsVisible = false;
                    item.Card03.IsVisible = false;
                    item.Card04.IsVisible = false;
                    item.Card05.IsVisible = false;
                }
            });
        }
        /// <summary>
        /// Clears the table between hands by calling the five clear helpers and then resetting
        /// every pot widget. Each helper queues its own main-thread work, so the updates run in
        /// call order but none is awaited.
        /// </summary>
        async void CLRTB()
        {

            CLBET();

            Hide_All_Buttons_Icon();

            clear_All__Board_cards();

            Hide_All_Progress_Bar();

            Clear_Player_Cards();

            // SidePotIndex goes back to 0 together with the side-pot slots, so the next hand
            // starts filling from the first slot.
            SidePotIndex = 0;

            Device.BeginInvokeOnMainThread(() =>
            {
                foreach (var item in SidePoticon)
                {
                    item.IsVisible = false;
                }

                foreach (var item in SidePotTxt)
                {
                    item.IsVisible = false;

                    item.Text = "0.00";
                }

                TotalPotTxt.IsVisible = false;
                TotalPotTxt.Text = "0.00";

                TotalPotLbl.IsVisible = false;
                PotLbl.IsVisible = false;
            });
        }


        /// <summary>
        /// Hides every avatar and balance and the local player's button block, but leaves seat
        /// names as they are.
        /// </summary>
        void clear_all_sit()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                foreach (var item in PlayerAvatar)
                {
                    item.ImageSource = "";
                    item.IsVisible = false;
                }

                foreach (var item in Playerbalance)
                {
                    item.IsVisible = false;
                }
                PlayerBtnAndBetBlock01.IsVisible = false;
            });

        }
    }
}
