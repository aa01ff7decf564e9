/*
 * Turns table commands from the server into updates of a six-seat poker table page. Each command
 * arrives as a PanPokerDbStructure whose fixed char-array fields are trimmed and parsed into
 * strings, decimals and ints. Most handlers map the server seat to a seat relative to the local
 * player with Get_Table_Relative_Pos, so the local player is always seat 1 (index 0 in the
 * per-seat arrays), unless SubCommand is "Lobby"; all view changes are then posted to the main
 * thread. WPACT builds the action panel and starts Show_Your_Turn, a background countdown that
 * ends when time runs out or Global_Turn_Flag becomes true, which CLRPLY and a successful sit both
 * do. Taking a seat runs Enter handler → Sit → Send_Enter_Table, which sends PRTEC, waits for
 * Status_Sit_Flag and, on "OK", sends UTONEW.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Plugin.SimpleAudioPlayer;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.ComboBox;
using Syncfusion.XForms.ProgressBar;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Internals;

namespace DaldeLia
{
    public partial class NlhTable6Max04 : ContentPage
    {
        /// <summary>
        /// Hides all five action buttons and leaves Fold, Check, Call and Raise enabled; BetBtn's
        /// enabled state is not touched here.
        /// </summary>
        private void Clear_Action_Panel()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                FoldBtn.IsVisible = false;
                CheckBtn.IsVisible = false;
                CallBtn.IsVisible = false;
                BetBtn.IsVisible = false;
                RaiseBtn.IsVisible = false;
                // Re-enabling happens while the buttons are hidden, so they are usable as soon as
                // something makes them visible again.
                FoldBtn.IsEnabled = true;
                CheckBtn.IsEnabled = true;
                CallBtn.IsEnabled = true;
                RaiseBtn.IsEnabled = true;
            });
            
        }

        /// <summary>
        /// Handles a player's turn: parses the allowed actions and amounts, builds the action panel
        /// when the turn belongs to the local seat, and starts the countdown bar for whichever seat
        /// is acting.
        /// </summary>
        private void WPACT(PanPokerDbStructure T)
        {
            String tmp_Str;
            List<String> Actions_Buttons = new List<string>();
            Image My_card_Img = new Image();
            Adjacent_Players_Card_Cls Adjacent_Players_Card_Tmp = new Adjacent_Players_Card_Cls();
            Byte[] Command_Data = new Byte[1024];
            String ActionPanelConfig = "";
            Decimal MaxStreetAmt = 0.00m;
            Decimal CalltAmt = 0.00m;
            Decimal BetAmt = 0.00m;
            int waittime;
            int my_Parent_Pos;

            // Command_Sequential carries the allowed actions as codes separated by '|', such as
            // "CA|RA|FO"; if it is blank the panel config stays empty and no button is switched
            // on.
            tmp_Str = new String(T.Command_Sequential).Trim();
            if (tmp_Str != "")
            {
                ActionPanelConfig = tmp_Str;
            }
            // The street's highest bet is also stored in Public_MaxStreetAmt, so other code can
            // read it after this call returns.
            tmp_Str = new String(T.Player_Bet_Total_Amt).Trim();
            if (tmp_Str != "")
            {
                MaxStreetAmt = Convert.ToDecimal(tmp_Str);
                Public_MaxStreetAmt = MaxStreetAmt;
            }
            tmp_Str = new String(T.PlayerActionAmount).Trim();
            if (tmp_Str != "")
            {
                CalltAmt = Convert.ToDecimal(tmp_Str);
            }
            tmp_Str = new String(T.NextPlayerMinBet).Trim();
            if (tmp_Str != "")
            {
                BetAmt = Convert.ToDecimal(tmp_Str);
            }
            String SubCmd = new String(T.SubCommand).Trim();
            // Convert.ToInt32 throws a FormatException on a blank or non-numeric field, so seat
            // count, seat and wait time must always be present.
            int Max_number_Of_Players = Convert.ToInt32(new String(T.MaxTablePlayers).Trim());
            int Player_pos = Convert.ToInt32(new String(T.Player_Pos).Trim());
            // my_Parent_Pos keeps the absolute server seat before any conversion.
            my_Parent_Pos = Player_pos;
            // In the lobby the server seat is used unchanged; at the table it becomes a seat
            // relative to the local player.
            if (SubCmd != "Lobby")
                Player_pos = Get_Table_Relative_Pos(Player_pos, Max_number_Of_Players);
            if(ActionAmountTxt.Text.ToString() != "")
            {
                decimal.TryParse(ActionAmountTxt.Text, out Decimal aaa);
            }
            // Only the local player (relative seat 1) gets the action panel; other seats only get
            // the progress bar below.
            if ((Player_pos == 1) && (SubCmd != "Lobby"))
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    // The net effect of each triple is a hidden, disabled button, so only the
                    // codes listed in ActionPanelConfig turn buttons on.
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

                    // Unknown codes fall to default and are ignored; a code listed twice just sets
                    // the same button again.
                    foreach (string action in ActionPanelConfig.Split('|'))
                    {
                        switch (action)
                        {
                            case "CA":
                                CallBtn.IsEnabled = true;
                                CallBtn.IsVisible = true;
                                CallBtn.Text = "CALL " + CalltAmt.ToString("0.00");
                                break;
                            case "RA":
                                RaiseBtn.IsEnabled = true;
                                RaiseBtn.IsVisible = true;
                                // Raising is capped at the local balance: with a street amount of
                                // 80.00 and a balance of 50.00, the amount box shows 50.00 and the
                                // button reads "ALLIN"; with a street amount of 30.00 it shows
                                // 30.00 and reads "RAISE".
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
                            default:
                                break;
                        }
                    }
                    // Relative seats start at 1, so seat N uses index N-1 in Player_Action_Lbl and
                    // ProgressPlayer.
                    Player_Action_Lbl[Player_pos - 1].IsVisible = false;
                    // Bar
                    ProgressPlayer[Player_pos - 1].IsVisible = true;
                    ActionPanel.IsVisible = true;
                    ActionPanel.IsEnabled = true;
                });
            }
            // This runs for every acting seat, local or not, so each player's last action label is
            // hidden and their timer bar shown.
            Device.BeginInvokeOnMainThread(() =>
            {
                Player_Action_Lbl[Player_pos - 1].IsVisible = false;
                ProgressPlayer[Player_pos - 1].IsVisible = true;
            });
            // Global_Turn_Flag must be false before the countdown starts, or Show_Your_Turn's loop
            // would exit at once.
            Global_Turn_Flag = false;
            // PlayerMaxTimetoAct is taken as whole seconds, the unit Show_Your_Turn counts in.
            waittime = Convert.ToInt32(new String(T.PlayerMaxTimetoAct).Trim());
            Show_Your_Turn(Player_pos, waittime, Player_pos);
        }

        /// <summary>
        /// Runs the turn timer on a background task, filling ProgressPlayer for the given relative
        /// seat and hiding the action panel and bar when the loop ends.
        /// </summary>
        private void Show_Your_Turn(int Player_Pos, int Time_To_Wait, int Player_pos)
        {
            DateTime Now_var;
            double progress;
            int Sec_Timmer = 0;
            Task.Run(() =>
            {
                Flag_Action_Panel_Open = true;
                Now_var = DateTime.Now;
                // The loop checks continuously and stops when the whole elapsed seconds reach
                // Time_To_Wait + 1 or when Global_Turn_Flag turns true; with Time_To_Wait 15 it
                // ends once 16 full seconds have passed.
                while ((Sec_Timmer != Time_To_Wait + 1) && (!Global_Turn_Flag))
                {
                    Sec_Timmer = (Int32)(DateTime.Now - Now_var).TotalSeconds;
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // Sec_Timmer is a captured variable, so the value used is the one current
                        // when the main thread runs this; at 6 seconds of 15 the bar is 6/15*100 =
                        // 40.
                        progress = Convert.ToDouble(Sec_Timmer) / Convert.ToDouble(Time_To_Wait) * 100.00;
                        ProgressPlayer[Player_Pos - 1].Progress = progress;
                    });
                }
                // Flag_Action_Panel_Open is true exactly while the countdown loop runs.
                Flag_Action_Panel_Open = false;
                Device.BeginInvokeOnMainThread(() =>
                {
                    ActionPanel.IsVisible = false;
                    ProgressPlayer[Player_Pos - 1].IsVisible = false;
                    ProgressPlayer[Player_Pos - 1].Progress = 0.00;
                    
                });
            });
        }

        /// <summary>
        /// Handles one dealt hole card: shows its face in the local player's slot, or for another
        /// seat records it in Adjacent_Players_Card and shows a spinning face-down image.
        /// </summary>
        private void DEALP(PanPokerDbStructure T)
        {
            Image My_card_Img = new Image();
            Adjacent_Players_Card_Cls Adjacent_Players_Card_Tmp = new Adjacent_Players_Card_Cls();
            Byte[] Command_Data = new Byte[1024];
            String SubCmd = new String(T.SubCommand).Trim();
            String Card_Name_01 = new String(T.Card).Trim();
            int CardNum = Convert.ToInt32(new String(T.CardNUmber).Trim());
            int Max_number_Of_Players = Convert.ToInt32(new String(T.MaxTablePlayers).Trim());
            int Player_pos = Convert.ToInt32(new String(T.Player_Pos).Trim());
            if (SubCmd != "Lobby")
                Player_pos = Get_Table_Relative_Pos(Player_pos, Max_number_Of_Players);
            // App.Server_Original_card and App.Mobile_card are parallel lists: the first server
            // name containing the card text gives the index of the image name used on the device.
            String A = App.Server_Original_card.Find(x => x.Contains(Card_Name_01));
            Card_Name_01 = App.Mobile_card[App.Server_Original_card.IndexOf(A)];
            Device.BeginInvokeOnMainThread(async () =>
            {
                var Sound = CrossSimpleAudioPlayer.Current;
                Sound.Load("cardSlide5.wav");
                Sound.Play();
                // CardNUmber 1 fills Card01; any other value fills Card02.
                if ((Player_pos == 1) && (SubCmd != "Lobby"))
                {
                    if (CardNum == 1)
                    {
                        Playercard[0].Card01.Source = Card_Name_01;
                        Playercard[0].Card01.IsVisible = true;
                    }
                    else
                    {
                        Playercard[0].Card02.Source = Card_Name_01;
                        Playercard[0].Card02.IsVisible = true;
                    }
                }
                else
                {
                    // A new Adjacent_Players_Card_Cls is created per call, so each other seat gets
                    // two list entries, one with Card1 and Card_Ind 1, one with Card2 and Card_Ind
                    // 2.
                    if (CardNum == 1)
                    {
                        Adjacent_Players_Card_Tmp.Player_Pos = Player_pos - 1;
                        Adjacent_Players_Card_Tmp.Card1 = Card_Name_01;
                        Adjacent_Players_Card_Tmp.Card_Ind = 1;
                        Adjacent_Players_Card.Add(Adjacent_Players_Card_Tmp);
                        PlyActiveCard[Player_pos - 1].Source = "Clear.png";
                        PlyActiveCard[Player_pos - 1].Scale = 0.5;
                        PlyActiveCard[Player_pos - 1].IsVisible = true;
                        // Rotation is reset to 0 after the spin so the next RotateTo(360) animates
                        // a full turn again instead of starting from 360.
                        await RoatetImageAsync(PlyActiveCard[Player_pos - 1]);
                        PlyActiveCard[Player_pos - 1].Rotation = 0;
                    }
                    else
                    {
                        Adjacent_Players_Card_Tmp.Player_Pos = Player_pos - 1;
                        Adjacent_Players_Card_Tmp.Card2 = Card_Name_01;
                        Adjacent_Players_Card_Tmp.Card_Ind = 2;
                        Adjacent_Players_Card.Add(Adjacent_Players_Card_Tmp);
                        PlyActiveCard[Player_pos - 1].Source = "TwoCards.png";
                        PlyActiveCard[Player_pos - 1].Scale = 0.8;
                        PlyActiveCard[Player_pos - 1].Rotation = 0;
                        PlyActiveCard[Player_pos - 1].IsVisible = true;
                        await RoatetImageAsync(PlyActiveCard[Player_pos - 1]);
                        PlyActiveCard[Player_pos - 1].Rotation = 0;
                    }
                }
            });
        }

        /// <summary>
        /// Spins the image to 360 degrees over 250 ms with the default easing.
        /// </summary>
        private async Task RoatetImageAsync(Image img)
        {
            await img.RotateTo(360, 250, null);
        }

        /// <summary>
        /// Shows the first side pot only when the amount is above zero; a zero or negative amount
        /// leaves the pot display as it was.
        /// </summary>
        private void POTBL(PanPokerDbStructure T)
        {
            Decimal Pot_Amt = Convert.ToDecimal(new String(T.PotAmount).Trim());
            if (Pot_Amt > 0.00m)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    SidePotTxt[0].IsEnabled = true;
                    SidePotTxt[0].Text = Pot_Amt.ToString("0.00");
                    SidePotTxt[0].IsVisible = true;
                    SidePoticon[0].IsVisible = true;
                });
            }
        }

        /// <summary>
        /// Shows the total pot every time, even when the amount is zero.
        /// </summary>
        private void TPOTBL(PanPokerDbStructure T)
        {
            Decimal Pot_Amt = Convert.ToDecimal(new String(T.PotAmount).Trim());
            Device.BeginInvokeOnMainThread(() =>
            {
                TotalPotLbl.IsEnabled = true;
                TotalPotLbl.IsVisible = true;
                TotalPotTxt.IsEnabled = true;
                TotalPotTxt.IsVisible = true;
                TotalPotTxt.Text = Pot_Amt.ToString("0.00");                
            });
        }

        /// <summary>
        /// Posts the big blind for the given seat and, for seat 1, refreshes the balance shown
        /// there.
        /// </summary>
        private void PUTBI(PanPokerDbStructure T)
        {
            String SubCmd = new String(T.SubCommand).Trim();
            int Max_number_Of_Players = Convert.ToInt32(new String(T.MaxTablePlayers).Trim());
            int Player_pos = Convert.ToInt32(new String(T.Player_Pos).Trim());
            if (SubCmd != "Lobby")
                Player_pos = Get_Table_Relative_Pos(Player_pos, Max_number_Of_Players);
            Lit_Bet(Player_pos, Convert.ToDecimal(new String(T.Big_Blind).Trim()));
            // Only the seat that resolves to 1 gets its balance updated from this command.
            if (Player_pos == 1)
                Set_User_Balance(Player_pos, Convert.ToDecimal(new String(T.PlayerBalance).Trim()));
        }

        /// <summary>
        /// Same as PUTBI but posts the small blind amount.
        /// </summary>
        private void PUTSM(PanPokerDbStructure T)
        {
            String SubCmd = new String(T.SubCommand).Trim();
            int Max_number_Of_Players = Convert.ToInt32(new String(T.MaxTablePlayers).Trim());
            int Player_pos = Convert.ToInt32(new String(T.Player_Pos).Trim());
            if (SubCmd != "Lobby")
                Player_pos = Get_Table_Relative_Pos(Player_pos, Max_number_Of_Players);
            Lit_Bet(Player_pos, Convert.ToDecimal(new String(T.Small_Blind).Trim()));
            if (Player_pos == 1)
                Set_User_Balance(Player_pos, Convert.ToDecimal(new String(T.PlayerBalance).Trim()));
        }

        /// <summary>
        /// PlayerPos is 1-based and maps to Playerbalance[PlayerPos - 1].
        /// </summary>
        private void Set_User_Balance(int PlayerPos, decimal Balance)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                Playerbalance[PlayerPos - 1].IsEnabled = true;
                Playerbalance[PlayerPos - 1].IsVisible = true;
                Playerbalance[PlayerPos - 1].Text = Balance.ToString("0.00");                
            });
        }

        /// <summary>
        /// Shows a bet amount with its chip icon in front of the seat and plays the chip sound.
        /// </summary>
        private void Lit_Bet(int PlayerPos, decimal Bet_Amount)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                BetLbl[PlayerPos - 1].Text = Bet_Amount.ToString("0.00"); 
                BetLbl[PlayerPos - 1].IsVisible = true;
                BetIcon[PlayerPos - 1].IsVisible = true;
                var Sound = CrossSimpleAudioPlayer.Current;
                Sound.Load("chipsHandle1.wav");
                Sound.Play();
                
            });
        }

        /// <summary>
        /// Places the dealer button at Button_Pos and clears the other seats' card records kept by
        /// DEALP.
        /// </summary>
        private void MOBT(PanPokerDbStructure T)
        {
            // Clearing here keeps Adjacent_Players_Card from gathering entries across hands.
            Adjacent_Players_Card.Clear();
            String SubCmd = new String(T.SubCommand).Trim();
            int Max_number_Of_Players = Convert.ToInt32(new String(T.MaxTablePlayers).Trim());
            int Player_pos = Convert.ToInt32(new String(T.Button_Pos).Trim());
            if (SubCmd != "Lobby")
            {
                Player_pos = Get_Table_Relative_Pos(Player_pos, Max_number_Of_Players);
            }
            Lit_DealButtons(Player_pos);
        }

        /// <summary>
        /// Only shows the button at the given seat; hiding earlier buttons is left to CLRPLY and
        /// Hide_All_Buttons_Icon.
        /// </summary>
        private void Lit_DealButtons(int PlayerPos)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                Boton[PlayerPos - 1].IsVisible = true;
            });
        }

        /// <summary>
        /// Hides every seat block, balance, card, bet and dealer button, then clears the active
        /// player cards.
        /// </summary>
        private void CLRPLY(PanPokerDbStructure T)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                foreach (Grid PlayerBoc in PlayerBloc)
                {
                    if (PlayerBoc != null)
                        PlayerBoc.IsVisible = false;
                }
                foreach (Label BalanceLbl in Playerbalance)
                {
                    if (BalanceLbl != null)
                        BalanceLbl.IsVisible = false;
                }
                // Each Playercard entry has five card slots; each slot is hidden separately and
                // skipped when null.
                foreach (Playercards_cls EachPlayerCard in Playercard)
                {
                    if (EachPlayerCard.Card01 != null)
                        EachPlayerCard.Card01.IsVisible = false;
                    if (EachPlayerCard.Card02 != null)
                        EachPlayerCard.Card02.IsVisible = false;
                    if (EachPlayerCard.Card03 != null)
                        EachPlayerCard.Card03.IsVisible = false;
                    if (EachPlayerCard.Card04 != null)
                        EachPlayerCard.Card04.IsVisible = false;
                    if (EachPlayerCard.Card05 != null)
                        EachPlayerCard.Card05.IsVisible = false;
                }
                foreach (Image BetIc in BetIcon)
                {
                    if (BetIc != null)
                        BetIc.IsVisible = false;
                }
                foreach (Label BetLb in BetLbl)
                {
                    if (BetLb != null)
                        BetLb.IsVisible = false;
                }
                foreach (Image ButtonsIcon in Boton)
                {
                    if (ButtonsIcon != null)
                        ButtonsIcon.IsVisible = false;
                }
                Clear_Active_Player_Cards();
            });
            // Setting Global_Turn_Flag stops any countdown still running in Show_Your_Turn.
            Global_Turn_Flag = true;
        }

        /// <summary>
        /// Shows a seated user's name, balance and avatar at their seat and hides that seat's enter
        /// button.
        /// </summary>
        private void USRST(PanPokerDbStructure T)
        {
            string User_cd = new string(T.User_cd).Trim();
            string Avatar_cd = new string(T.Avatar).Trim();
            int Player_Pos = Convert.ToInt32(new String(T.Player_Pos).Trim());
            int Max_number_Of_Players = Convert.ToInt32(new String(T.MaxTablePlayers).Trim());
            decimal Player_Balance = Convert.ToDecimal(new String(T.PlayerBalance).Trim());
            string SubCmd = new String(T.SubCommand).Trim();
            // Unlike most handlers here, the seat is always converted to relative, even when
            // SubCommand is "Lobby".
            Player_Pos = Get_Table_Relative_Pos(Player_Pos, Max_number_Of_Players);

            // A blank avatar falls back to AvatarIcon01.png.
            if (Avatar_cd == "")
            {
                Avatar_cd = "AvatarIcon01.png";
            }
                var PlayerNameLbl = PlayerName[Player_Pos - 1];
                var PlayerAvatarImg = PlayerAvatar[Player_Pos - 1];
                Device.BeginInvokeOnMainThread(() =>
                {
                    // Any exception while updating the seat views makes the client leave the table
                    // through Leave_From_table_BY_Error.
                    try
                    {
                        PlayerName[Player_Pos - 1].Text = User_cd.Trim();
                        PlayerName[Player_Pos - 1].IsVisible = true;
                        Playerbalance[Player_Pos - 1].Text = Player_Balance.ToString("0.00");
                        Playerbalance[Player_Pos - 1].IsVisible = true;
                        PlayerAvatar[Player_Pos - 1].ImageSource = Avatar_cd;
                        PlayerAvatar[Player_Pos - 1].IsVisible = true;
                        PlayerBloc[Player_Pos - 1].IsVisible = true;
                        EntrarObj[Player_Pos - 1].IsVisible = false;
                    }catch(Exception Ex)
                    {
                        Leave_From_table_BY_Error();
                    }
            });
        }

        /// <summary>
        /// Maps an absolute seat to one relative to Global_Myposition, so the local player is 1 and
        /// others follow clockwise: with 6 seats and Global_Myposition 4, seat 4 → 1, seat 6 →
        /// 6-4+1 = 3, seat 2 → 6+1-(4-2) = 5.
        /// </summary>
        private int Get_Table_Relative_Pos(int Pos, int Max_NUm_Players)
        {
            if (Global_Myposition == Pos)
                return 1;
            else if (Pos > Global_Myposition)
            {
                return Pos - Global_Myposition + 1;
            }
            else if (Pos < Global_Myposition)
            {
                return Max_NUm_Players + 1 - (Global_Myposition - Pos);
            }
            else
                return 0;
        }

        /// <summary>
        /// Shows a player at an absolute seat, parsing all fields inside the main-thread callback.
        /// </summary>
        private void SHWNE(PanPokerDbStructure T)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                String SubCmd = new String(T.SubCommand).Trim();
                String User_cd = new String(T.User_cd).Trim();
                String Avatar_cd = new String(T.Avatar).Trim();
                // The seat is used as sent by the server, without conversion to a relative seat.
                int Player_Pos = Convert.ToInt32(new String(T.Player_Pos).Trim());
                SubCmd = new String(T.SubCommand).Trim();
                Decimal Balance = Convert.ToDecimal(new String(T.PlayerBalance).Trim());
                PlayerName[Player_Pos - 1].Text = User_cd;
                Playerbalance[Player_Pos - 1].Text = Balance.ToString("0.00");
                PlayerName[Player_Pos - 1].IsVisible = true;
                // The balance is set above in every case but only made visible when an avatar is
                // given.
                if (Avatar_cd != "")
                {
                    PlayerAvatar[Player_Pos - 1].ImageSource = Avatar_cd;
                    PlayerAvatar[Player_Pos - 1].IsVisible = true;
                    Playerbalance[Player_Pos - 1].Text = Balance.ToString("0.00");
                    Playerbalance[Player_Pos - 1].IsVisible = true;
                }
                PlayerBloc[Player_Pos - 1].IsVisible = true;
                EntrarObj[Player_Pos - 1].IsVisible = false;
                EntrarObj[Player_Pos - 1].IsEnabled = false;
            });
            
        }

        /// <summary>
        /// Hides the local seat's action, bet and button indicators, shows the busy indicator and
        /// starts the seat request.
        /// </summary>
        private void Sit(int Player_pos)
        {
            Byte[] Command_Data = new Byte[1024];
            PlayerBtnAndBetBlock01();
            busyindicator.IsBusy = true;
            // Send_Enter_Table is not awaited, so Sit returns as soon as the request has been
            // sent.
            Send_Enter_Table(Player_pos);
        }

        /// <summary>
        /// Hides seat 1's action text, bet icon, dealer button and bet label.
        /// </summary>
        private void PlayerBtnAndBetBlock01()
        {
            ActionTxt01.IsVisible = false;
            BetIcon01.IsVisible = false;
            ButtonIcon01.IsVisible = false;
            BetLbl01.IsVisible = false;
        }

        /// <summary>
        /// Asks the server for a seat and acts on the reply code held in Status_Sit_Value.
        /// </summary>
        private async Task Send_Enter_Table(int Player_pos)
        {
            Byte[] Command_Data = new Byte[1024];
            // Entering_Sit_Flag is set back to true here, so the Enter handlers accept clicks
            // again before the reply arrives.
            Entering_Sit_Flag = true;
            Status_Sit_Flag = false;
            PanPokerDbStructure A;
            PanPokerDbStructure Sender_Structure = new PanPokerDbStructure();
            // The seat number travels in the nineteenth text argument of SetCommandValues; all
            // other text fields are blank.
            Sender_Structure = Cmm_Pull.SetCommandValues("PRTEC", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", Player_pos.ToString(), "", "", "", "", "", "", "", "", "", Command_Data);
            SendSerialized(Sender_Structure);
            // Blocks a pool thread, checking every millisecond, until Status_Sit_Flag becomes
            // true; if it never does, this method never continues.
            await Task.Run(() =>
            {
                while (!Status_Sit_Flag)
                {
                    Thread.Sleep(1);
                }
            });
            // On "OK" pending commands are cleared, options enabled, all enter buttons hidden and
            // the turn flag set before UTONEW announces the user at the seat.
            if (Status_Sit_Value == "OK")
            {
                Cmm_Pull.ClearCommandPull();
                EnableOptions();
                Clear_Enter_Buttons();
                Global_Turn_Flag = true;
                // UTONEW carries the global user code and the seat just taken.
                A = Cmm_Pull.SetCommandValues("UTONEW", "", "", "", Global_Variables.Global_user_cd, "", "", "", "", "", "", "", "", "", "", "", "", "", Player_pos.ToString(), "", "", "", "", "", "", "", "", "", new Byte[1024]);
                SendSerialized(A);
            }
            else if (Status_Sit_Value == "FO")
            {
                // "FO" means the balance is too low for the table; the local indicators are reset
                // and an alert shown.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    PlayerBtnAndBetBlock01();
                    await DisplayAlert("Alerta", "No cuenta con suficientes fondos!", "OK");
                });
                DependencyService.Get<IHideButtomBar>()?.hideButtombar();
            }
            else if (Status_Sit_Value == "ER")
            {
                // "ER" means the seat could not be taken; handled like "FO" with a different
                // alert.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    PlayerBtnAndBetBlock01();
                    await DisplayAlert("Alerta", "No se pudo obtener el lugar!", "OK");
                });
                DependencyService.Get<IHideButtomBar>()?.hideButtombar();
            }
            // The busy indicator is cleared for every reply, including codes other than OK, FO and
            // ER.
            Device.BeginInvokeOnMainThread(() =>
            {
                busyindicator.IsBusy = false;
            });
        }

        /// <summary>
        /// Hides and disables every non-null enter button.
        /// </summary>
        private void Clear_Enter_Buttons()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                foreach (SfButton Enter in EntrarObj)
                {
                    if (Enter != null)
                    {
                        Enter.IsVisible = false;
                        Enter.IsEnabled = false;
                    }
                }
            });
        }

        /// <summary>
        /// Seat-1 click; the flag check and reset stop a second click from sending another request
        /// before Send_Enter_Table runs.
        /// </summary>
        private void Enter01(object sender, EventArgs e)
        {
            try
            {
                if (Entering_Sit_Flag)
                {
                    Entering_Sit_Flag = false;
                    Global_Myposition = 1;
                    Sit(1);
                }
            }
            catch (Exception ex)
            {
                // Any exception is caught and only its message kept in a local, so the click never
                // fails outward.
                String Err = ex.Message;
            }
        }

        /// <summary>
        /// Seat-2 click; Enter03 to Enter06 follow the same pattern for seats 3 to 6.
        /// </summary>
        private void Enter02(object sender, EventArgs e)
        {
            if (Entering_Sit_Flag)
            {
                Entering_Sit_Flag = false;
                Global_Myposition = 2;
                Sit(2);
            }
        }

        private void Enter03(object sender, EventArgs e)
        {
            if (Entering_Sit_Flag)
            {
                Entering_Sit_Flag = false;
                Global_Myposition = 3;
                Sit(3);
            }
        }

        private void Enter04(object sender, EventArgs e)
        {
            if (Entering_Sit_Flag)
            {
                Entering_Sit_Flag = false;
                Global_Myposition = 4;
                Sit(4);
            }
        }

        private void Enter05(object sender, EventArgs e)
        {
            if (Entering_Sit_Flag)
            {
                Entering_Sit_Flag = false;
                Global_Myposition = 5;
                Sit(5);
            }
        }

        private void Enter06(object sender, EventArgs e)
        {
            if (Entering_Sit_Flag)
            {
                Entering_Sit_Flag = false;
                Global_Myposition = 6;
                Sit(6);
            }
        }

        /// <summary>
        /// Seats 7 to 10 also require the seat's name label to read "Entrar" before a request is
        /// sent.
        /// </summary>
        private void Enter07(object sender, EventArgs e)
        {
            if ((PlayerName[6].Text == "Entrar") && Entering_Sit_Flag)
            {
                Entering_Sit_Flag = false;
                Global_Myposition = 7;
                Sit(7);
            }
        }

        private void Enter08(object sender, EventArgs e)
        {
            if ((PlayerName[7].Text == "Entrar") && Entering_Sit_Flag)
            {
                Entering_Sit_Flag = false;
                Global_Myposition = 8;
                Sit(8);
            }
        }

        private void Enter09(object sender, EventArgs e)
        {
            if ((PlayerName[8].Text == "Entrar") && Entering_Sit_Flag)
            {
                Entering_Sit_Flag = false;
                Global_Myposition = 9;
                Sit(9);
            }
        }

        private void Enter10(object sender, EventArgs e)
        {
            if ((PlayerName[9].Text == "Entrar") && Entering_Sit_Flag)
            {
                Entering_Sit_Flag = false;
                Global_Myposition = 10;
                Sit(10);
            }
        }


        /// <summary>
        /// Resets all bets, action labels and the first side pot for a new street or hand.
        /// </summary>
        private void CLBET()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                foreach (Label LBetLbl in BetLbl)
                {
                    if (LBetLbl != null)
                    {
                        LBetLbl.Text = "0.00";
                        LBetLbl.IsVisible = false;
                    }
                }
                foreach (Image LBetIcon in BetIcon)
                {
                    if (LBetIcon != null)
                        LBetIcon.IsVisible = false;
                }
                foreach (Label LPlayer_Action_Lbl in Player_Action_Lbl)
                {
                    if (LPlayer_Action_Lbl != null)
                    {
                        LPlayer_Action_Lbl.Text = "";
                        LPlayer_Action_Lbl.IsVisible = false;
                    }
                }
                // Only the first side pot is reset; its text goes back to 0.00.
                SidePotTxt[0].Text = "0.00";
                SidePotTxt[0].IsVisible = false;
                Poticon0.IsVisible = false;
            });
        }

        /// <summary>
        /// Hides every dealer button image.
        /// </summary>
        private void Hide_All_Buttons_Icon()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                foreach (Image ButtonsIcon in Boton)
                {
                    if (ButtonsIcon != null)
                        ButtonsIcon.IsVisible = false;
                }
            });
        }

        /// <summary>
        /// Hides every community card image without changing its source.
        /// </summary>
        private void clear_All__Board_cards()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                foreach (Image Card_on_Board in Boardcard)
                {
                    if (Card_on_Board != null)
                        Card_on_Board.IsVisible = false;
                }
            });
        }

        /// <summary>
        /// Hides every timer bar and resets its progress to zero.
        /// </summary>
        private void Hide_All_Progress_Bar()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                foreach (SfLinearProgressBar BarProgress in ProgressPlayer)
                {
                    if (BarProgress != null)
                    {
                        BarProgress.IsVisible = false;
                        BarProgress.Progress = 0;
                    }
                }
            });
        }
    }
}
