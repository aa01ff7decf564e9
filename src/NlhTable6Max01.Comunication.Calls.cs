/*
 * Turns server messages, each a PanPokerDbStructure whose char-array fields are trimmed into
 * strings and parsed into numbers, into changes on a poker table page. Each table message maps its
 * absolute seat to a seat relative to the local player through Get_Table_Relative_Pos, unless its
 * SubCommand is "Lobby". Relative seat 1 is the local player, and every per-seat view array is
 * indexed with seat minus 1. WPACT starts a turn and hands the countdown to Show_Your_Turn, which
 * runs until time is up or Global_Turn_Flag turns true, as CLRPLY sets it. The Enter handlers, Sit
 * and Send_Enter_Table request a seat and wait for a reply through Status_Sit_Flag and
 * Status_Sit_Value, while the clear routines reset the table's visuals.
 */
using Newtonsoft.Json;
using Plugin.SimpleAudioPlayer;
using Syncfusion.XForms.ProgressBar;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DaldeLia
{
    public partial class NlhTable6Max01 : ContentPage
    {



        /// <summary>
        /// Starts a player's turn. If that seat is the local player outside the lobby, it shows the
        /// action panel with only the buttons the message lists. It then shows that seat's progress
        /// bar and starts the countdown. Empty amount fields keep their default of 0, but
        /// MaxTablePlayers, Player_Pos and PlayerMaxTimetoAct are converted without an empty check,
        /// so they must hold numbers.
        /// </summary>
        void WPACT(PanPokerDbStructure T)
        {
            Image _Image = new Image();
            string ActionPanelConfig = "";
            decimal MaxStreetAmt = 0;
            decimal CalltAmt = 0;
            decimal BetAmt = 0;
            int Time_To_wait;

            // An empty Command_Sequential leaves ActionPanelConfig as "". Splitting that yields
            // one empty entry, which hits the default case, so no action button is shown.
            string TmpStrg = new string(T.Command_Sequential).Trim();
            if(TmpStrg != "")
            {
                ActionPanelConfig = TmpStrg;
            }

            TmpStrg = new string(T.Player_Bet_Total_Amt).Trim();
            if (TmpStrg != "")
            {
                MaxStreetAmt = Convert.ToDecimal(TmpStrg);
                // Public_MaxStreetAmt is only written when the field is non-empty, so an empty
                // field leaves the value from an earlier message in place.
                Public_MaxStreetAmt = MaxStreetAmt;
            }

            TmpStrg = new string(T.PlayerActionAmount).Trim();

            if (TmpStrg != "")
            {
                CalltAmt = Convert.ToDecimal(TmpStrg);
            }

            TmpStrg = new string(T.NextPlayerMinBet).Trim();
            if (TmpStrg != "")
            {
                BetAmt = Convert.ToDecimal(TmpStrg);
            }

            string SubComando = new string(T.SubCommand).Trim();

            int Max_NUm_Players = Convert.ToInt32(new string(T.MaxTablePlayers).Trim());


            int Player_pos = Convert.ToInt32(new string(T.Player_Pos).Trim());

            if (SubComando != "Lobby")
            {
                // For example, with 6 seats and the local player in absolute seat 4, a turn for
                // absolute seat 6 becomes relative seat 3.
                Player_pos = Get_Table_Relative_Pos(Player_pos, Max_NUm_Players);
            }

            if (ActionAmountTxt.Text.ToString() != "")
            {
                decimal.TryParse(ActionAmountTxt.Text, out decimal _);
            }

            if(Player_pos == 1)
            {
                // The null-conditional call does nothing when no IHideButtomBar implementation is
                // registered.
                DependencyService.Get<IHideButtomBar>()?.hideButtombar();

                if (SubComando != "Lobby")
                {
                    // The lambda is queued on the UI thread, so the progress bar and countdown
                    // below start without waiting for the buttons to be set up.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        ActionPanel.IsEnabled = true;
                        ActionPanel.IsVisible = true;

                        // Every button is first hidden and disabled, so only the codes listed in
                        // ActionPanelConfig make a button usable again.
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

                        // The codes are separated by '|'. For example, "CA|FO|RA" shows Call, Fold
                        // and Raise, while any unknown code is ignored.
                        foreach (var Opcion in ActionPanelConfig.Split('|'))
                        {
                            switch (Opcion)
                            {
                                case "CA":
                                    CallBtn.IsEnabled = true;
                                    CallBtn.IsVisible = true;
                                    // The amount is formatted with two decimals, so a CalltAmt of
                                    // 5 reads "CALL 5.00".
                                    CallBtn.Text = "CALL " + CalltAmt.ToString("0.00");
                                    break;
                                case "RA":
                                    RaiseBtn.IsEnabled = true;
                                    RaiseBtn.IsVisible = true;
                                    // When the street maximum reaches the local balance, the
                                    // amount box is capped at the balance. For example, with a
                                    // balance of 50 and a maximum of 80, the box shows "50.00" and
                                    // the button reads "ALLIN"; with a maximum of 20, it shows
                                    // "20.00" and "RAISE".
                                    if (MaxStreetAmt >= Get_User_Balance(Player_pos))
                                    {
                                        ActionAmountTxt.Text = Get_User_Balance(Player_pos).ToString("0.00");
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
                        // This return only leaves the queued lambda, not WPACT, so the progress
                        // bar and timer below still start.
                        return;
                    }); //Device.BeginInvokeOnMainThread(() =>

                }

            }

            // This runs for every seat, including the local one, so each player's turn shows its
            // own progress bar.
            Device.BeginInvokeOnMainThread(() =>
            {
                ProgressPlayer[Player_pos - 1].IsVisible = true;
            });//Device.BeginInvokeOnMainThread(() =>

            // Global_Turn_Flag is cleared before the countdown starts; otherwise the loop in
            // Show_Your_Turn would end at once. Setting it back to true ends a running turn.
            Global_Turn_Flag = false;
            Time_To_wait = Convert.ToInt32(new string(T.PlayerMaxTimetoAct).Trim());

            Show_Your_Turn(Player_pos, Time_To_wait);



        }

        /// <summary>
        /// Runs the turn countdown on a thread-pool task. Flag_Action_Panel_Open stays true while
        /// it runs. Each pass recomputes the whole seconds elapsed and queues a progress update,
        /// and the loop ends when the elapsed time reaches Time_To_Wait + 1 or Global_Turn_Flag
        /// turns true. For example, with Time_To_Wait 20, the bar reads 50 at 10 seconds, and the
        /// loop stops at 21 seconds. Afterwards the action panel and that seat's bar are hidden and
        /// the bar is reset.
        /// </summary>
        void Show_Your_Turn(int Player_Pos, int Time_To_Wait)
        {
            DateTime Now_var;
            double progress = 0;
            int TimeLeft = 0;


            Task.Run(() =>
            {
                Flag_Action_Panel_Open = true;

                    Now_var = DateTime.Now;

                    while (TimeLeft != Time_To_Wait + 1 && !Global_Turn_Flag)
                    {

                        // The elapsed time is truncated to whole seconds, so the bar moves in
                        // steps of 100 / Time_To_Wait percent.
                        TimeLeft = (int)(DateTime.Now - Now_var).TotalSeconds;

                        Device.BeginInvokeOnMainThread(() =>
                        {

                            // The lambda reads the captured TimeLeft when it runs on the UI
                            // thread, which can be a later value than the one the queuing pass
                            // computed.
                            progress = Convert.ToDouble(TimeLeft) / Convert.ToDouble(Time_To_Wait) * 100;
                            ProgressPlayer[Player_Pos - 1].Progress = progress;

                            return;
                        });
                    }



                Flag_Action_Panel_Open = false;

                Device.BeginInvokeOnMainThread(() =>
                {

                    // The whole ActionPanel is hidden when any seat's countdown ends, not only the
                    // local player's.
                    ActionPanel.IsVisible = false;
                    ProgressPlayer[Player_Pos - 1].IsVisible = false;
                    ProgressPlayer[Player_Pos - 1].Progress = 0;

                    return;
                });//Device.BeginInvokeOnMainThread(() =>

            });//Task.Run(() => 
        }

        /// <summary>
        /// Deals one card to a seat. The server's card code is turned into an image name through
        /// two lists at the same index: the first entry of App.Server_Original_card that contains
        /// Card gives the position used in App.Mobile_card. If no entry contains it, IndexOf
        /// returns -1 and the lookup in App.Mobile_card fails. The local player sees the face-up
        /// card, while other seats get a card-back image and an entry in Adjacent_Players_Card.
        /// </summary>
        void DEALP(PanPokerDbStructure T)
        {
            Image _Image = new Image();
            Adjacent_Players_Card_Cls Adjacent_Players_Card_tmp = new Adjacent_Players_Card_Cls();

            string SubCmd;
            string Card;
            int CardNum;
            int Max_NUm_Players;
            int Player_Pos;


            SubCmd = new string(T.SubCommand).Trim();
            Card = new string(T.Card).Trim();
            CardNum = Convert.ToInt32(new string(T.CardNUmber).Trim());
            Max_NUm_Players = Convert.ToInt32(new string(T.MaxTablePlayers).Trim());
            Player_Pos = Convert.ToInt32(new string(T.Player_Pos).Trim());

            if (SubCmd != "Lobby")
            {
                Player_Pos = Get_Table_Relative_Pos(Player_Pos, Max_NUm_Players);
            }

            var CardToShow = App.Server_Original_card.Find(x => x.Contains(Card));

            Card = App.Mobile_card[App.Server_Original_card.IndexOf(CardToShow)];

            Device.BeginInvokeOnMainThread(() =>
            {
                // cardSlide5.wav is loaded and played on each dealt card, for every seat.
                var simpleAudioPlayer = CrossSimpleAudioPlayer.Current;
                simpleAudioPlayer.Load("cardSlide5.wav");
                simpleAudioPlayer.Play();

                // The local player's cards go into Playercard[0]. CardNum 1 fills Card01, and any
                // other number fills Card02.
                if (Player_Pos == 1 && SubCmd != "Lobby")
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
                else //Adjacent Players
                {
                    // For other seats, the first card shows "Clear.png" at half scale with a spin,
                    // and the second replaces it with "TwoCards.png" at 0.8 scale.
                    if (CardNum == 1)
                    {
                        // A single Adjacent_Players_Card_Cls is built per message, so each list
                        // entry holds either Card1 or Card2 with Card_Ind telling which.
                        // Player_Pos is stored zero-based. MOBT empties the list before the next
                        // hand.
                        Adjacent_Players_Card_tmp.Player_Pos = Player_Pos - 1;
                        Adjacent_Players_Card_tmp.Card1 = Card;
                        Adjacent_Players_Card_tmp.Card_Ind = 1;
                        Adjacent_Players_Card.Add(Adjacent_Players_Card_tmp);

                        PlyActiveCard[Player_Pos - 1].Source = "Clear.png";
                        PlyActiveCard[Player_Pos - 1].Scale = 0.5;
                        PlyActiveCard[Player_Pos - 1].IsVisible = true;

                        // The spin is started on a separate task and not awaited, so the queued UI
                        // lambda carries on without waiting for it.
                        Task.Run(async () =>
                        {
                            await RoatetImageAsync(PlyActiveCard[Player_Pos - 1]);
                        });

                        PlyActiveCard[Player_Pos - 1].Rotation = 0;

                    }
                    else
                    {
                        Adjacent_Players_Card_tmp.Player_Pos = Player_Pos - 1;
                        Adjacent_Players_Card_tmp.Card2 = Card;
                        Adjacent_Players_Card_tmp.Card_Ind = 2;
                        Adjacent_Players_Card.Add(Adjacent_Players_Card_tmp);


                        PlyActiveCard[Player_Pos - 1].Source = "TwoCards.png";
                        PlyActiveCard[Player_Pos - 1].Scale = 0.8;
                        PlyActiveCard[Player_Pos - 1].Rotation = 0;
                        PlyActiveCard[Player_Pos - 1].IsVisible = true;
                    }
                }

            });

        }

        /// <summary>
        /// Rotates the image to 360 degrees over 250 milliseconds.
        /// </summary>
        async Task RoatetImageAsync(Image img)
        {
            await img.RotateTo(360, 250);
        }




        /// <summary>
        /// Shows the pot in the first side-pot slot. Only a positive amount is shown; zero or less
        /// leaves the slot as it was.
        /// </summary>
        void POTBL(PanPokerDbStructure T)
        {
            decimal PotAmount = 0;

            PotAmount = Convert.ToDecimal(new string(T.PotAmount).Trim());

            Device.BeginInvokeOnMainThread(() =>
            {
                if (PotAmount > Convert.ToDecimal(0.00))
                {
                    SidePotTxt[0].IsEnabled = true;
                    SidePotTxt[0].Text = PotAmount.ToString("0.00");
                    SidePotTxt[0].IsVisible = true;
                    SidePoticon[0].IsVisible = true;
                }

                return;
            });

        }

        /// <summary>
        /// Shows the total pot label and amount unconditionally, so a pot of 0 displays as "0.00".
        /// </summary>
        void TPOTBL(PanPokerDbStructure T)
        {
            decimal PotAmount = 0;

            PotAmount = Convert.ToDecimal(new string(T.PotAmount).Trim());

            Device.BeginInvokeOnMainThread(() =>
            {
                TotalPotLbl.IsEnabled = true;
                TotalPotLbl.IsVisible = true;

                TotalPotTxt.IsEnabled = true;
                TotalPotTxt.IsVisible = true;
                TotalPotTxt.Text = PotAmount.ToString("0.00");

                return;
            });
        }


        /// <summary>
        /// Posts the blind taken from the Big_Blind field at the seat's bet label. When that seat
        /// is the local player, it also refreshes the shown balance from PlayerBalance. PUTSM does
        /// the same with Small_Blind.
        /// </summary>
        void PUTBI(PanPokerDbStructure T)
        {
            string SubCmd;
            int BetPos;
            int Max_NUm_Players;
            decimal Bet_Amount;
            decimal Balance;
            int Player_Pos;


            SubCmd = new string(T.SubCommand).Trim();
            Max_NUm_Players = Convert.ToInt32(new string(T.MaxTablePlayers).Trim());
            BetPos = Convert.ToInt32(new string(T.Player_Pos).Trim());

            if (SubCmd != "Lobby")
            {
                BetPos = Get_Table_Relative_Pos(BetPos, Max_NUm_Players);
            }

            Bet_Amount = Convert.ToDecimal(new string(T.Big_Blind).Trim());
            Lit_Bet(BetPos, Bet_Amount);

            if (BetPos == 1)
            {
                Player_Pos = BetPos;
                Balance = Convert.ToDecimal(new string(T.PlayerBalance).Trim());
                Set_User_Balance(Player_Pos, Balance);
            }


        }

        /// <summary>
        /// Same steps as PUTBI, but the posted amount comes from the Small_Blind field.
        /// </summary>
        void PUTSM(PanPokerDbStructure T)
        {
            string SubCmd;
            int BetPos;
            int Max_NUm_Players;
            decimal Bet_Amount;
            decimal Balance;
            int Player_Pos;


            SubCmd = new string(T.SubCommand).Trim();
            Max_NUm_Players = Convert.ToInt32(new string(T.MaxTablePlayers).Trim());
            BetPos = Convert.ToInt32(new string(T.Player_Pos).Trim());

            if (SubCmd != "Lobby")
            {
                BetPos = Get_Table_Relative_Pos(BetPos, Max_NUm_Players);
            }

            Bet_Amount = Convert.ToDecimal(new string(T.Small_Blind).Trim());
            Lit_Bet(BetPos, Bet_Amount);

            if (BetPos == 1)
            {
                Player_Pos = BetPos;
                Balance = Convert.ToDecimal(new string(T.PlayerBalance).Trim());
                Set_User_Balance(Player_Pos, Balance);
            }
        }

        /// <summary>
        /// Shows the balance for a 1-based seat with two decimals, so 12.5 becomes "12.50". The
        /// update is queued on the UI thread, so it is safe to call from message handlers.
        /// </summary>
        void Set_User_Balance(int PlayerPos, decimal Balance)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                Playerbalance[PlayerPos - 1].IsEnabled = true;
                Playerbalance[PlayerPos - 1].IsVisible = true;
                Playerbalance[PlayerPos - 1].Text = Balance.ToString("0.00");

                return;
            });
        }

        /// <summary>
        /// Shows a 1-based seat's bet amount and bet icon on the UI thread. The amount is formatted
        /// with two decimals.
        /// </summary>
        void Lit_Bet(int PlayerPos, decimal Bet_Amount)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                BetLbl[PlayerPos - 1].Text = Bet_Amount.ToString("0.00");
                BetLbl[PlayerPos - 1].IsVisible = true;
                BetIcon[PlayerPos - 1].IsVisible = true;


                return;
            });
        }

        /// <summary>
        /// Starts a hand's layout. It empties Adjacent_Players_Card so that entries from DEALP
        /// describe only the new deal, then shows the dealer button at Button_Pos mapped to a
        /// relative seat.
        /// </summary>
        void MOBT(PanPokerDbStructure T)
        {

            string SubCmd;
            int BetPos;
            int Max_NUm_Players;


            Adjacent_Players_Card.Clear();


            SubCmd = new string(T.SubCommand).Trim();
            Max_NUm_Players = Convert.ToInt32(new string(T.MaxTablePlayers).Trim());
            BetPos = Convert.ToInt32(new string(T.Button_Pos).Trim());

            if (SubCmd != "Lobby")
            {
                BetPos = Get_Table_Relative_Pos(BetPos, Max_NUm_Players);
            }

            Lit_DealButtons(BetPos);


        }

        /// <summary>
        /// Shows the dealer-button image for a 1-based seat. Other seats' buttons are left as they
        /// are; Hide_All_Buttons_Icon hides them.
        /// </summary>
        void Lit_DealButtons(int PlayerPos)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                Boton[PlayerPos - 1].IsVisible = true;

                return;
            });
        }
        
        /// <summary>
        /// Hides every seat's block, balance, cards, bet icon, bet label and dealer button, and
        /// clears the active-player cards, all in one queued UI update.
        /// </summary>
        void CLRPLY(PanPokerDbStructure T)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                foreach (var row in PlayerBloc)
                {
                    if (row != null)
                    {
                        row.IsVisible = false;
                    }
                }

                foreach (var row in Playerbalance)
                {
                    if (row != null)
                    {
                        row.IsVisible = false;
                    }
                }

                foreach (var row in Playercard)
                {
                    if (row.Card01 != null)
                    {
                        row.Card01.IsVisible = false;
                    }
                    if (row.Card02 != null)
                    {
                        row.Card02.IsVisible = false;
                    }
                    if (row.Card03 != null)
                    {
                        row.Card03.IsVisible = false;
                    }
                    if (row.Card04 != null)
                    {
                        row.Card04.IsVisible = false;
                    }
                    if (row.Card05 != null)
                    {
                        row.Card05.IsVisible = false;
                    }
                }

                foreach (var row in BetIcon)
                {
                    if (row != null)
                    {
                        row.IsVisible = false;
                    }
                }

                foreach (var row in BetLbl)
                {
                    if (row != null)
                    {
                        row.IsVisible = false;
                    }
                }

                foreach (var row in Boton)
                {
                    if (row != null)
                    {
                        row.IsVisible = false;
                    }
                }

                Clear_Active_Player_Cards();

                return;
            });

            // This is set outside the lambda, so any running Show_Your_Turn loop sees it right
            // away and ends its countdown.
            Global_Turn_Flag = true;
        }

        /// <summary>
        /// Seats a player at the relative seat by showing their name, balance, avatar and block,
        /// and hiding that seat's enter control. An empty avatar falls back to "AvatarIcon01.png".
        /// If any step inside the try throws, the page calls Leave_From_table_BY_Error.
        /// </summary>
        void USRST(PanPokerDbStructure T)
        {
            string User_cd;
            string Avatar_cd;
            int Player_Pos;
            int Max_NUm_Players;
            decimal Player_Balance;
            string SubCmd;

            User_cd = new string(T.User_cd).Trim();
            Avatar_cd = new string(T.Avatar).Trim();
            Player_Pos = Convert.ToInt32(new string(T.Player_Pos).Trim());
            Max_NUm_Players = Convert.ToInt32(new string(T.MaxTablePlayers).Trim());
            Player_Balance = Convert.ToDecimal(new string(T.PlayerBalance).Trim());
            SubCmd = new string(T.SubCommand).Trim();

            if (SubCmd != "Lobby")
            {
                Player_Pos = Get_Table_Relative_Pos(Player_Pos, Max_NUm_Players);
            }

            if (Avatar_cd == "")
            {
                Avatar_cd = "AvatarIcon01.png";
                
            }

            var PlayerNameLabel = PlayerName[Player_Pos - 1];
            var Player_Avatar_Image = PlayerAvatar[Player_Pos - 1];

            Device.BeginInvokeOnMainThread(() =>
            {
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
                }
                catch (Exception)
                {

                    Leave_From_table_BY_Error();
                }
                


                return;
            });


        }

        /// <summary>
        /// Rotates absolute seats so that Global_Myposition becomes 1 and the other seats follow in
        /// rising order, wrapping past Max_NUm_Players. For example, with 6 seats and
        /// Global_Myposition 4, the mapping is 4→1, 5→2, 6→3, 1→4, 2→5 and 3→6; seat 2 gives 6 + 1
        /// - (4 - 2) = 5. The result stays in 1..Max_NUm_Players only while Pos lies in that range.
        /// </summary>
        int Get_Table_Relative_Pos(int Pos, int Max_NUm_Players)
        {
            int Rel_Pos;


            if (Global_Myposition == Pos)//1 position
            {

                return 1;
            }
            else if (Pos > Global_Myposition)
            {
                Rel_Pos = Pos - Global_Myposition + 1;

                return Rel_Pos;
            }
            else if (Pos < Global_Myposition)
            {
                Rel_Pos = Max_NUm_Players + 1 - (Global_Myposition - Pos);

                return Rel_Pos;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Shows a newly seated player. Unlike USRST, the fields are read inside the UI lambda and
        /// Player_Pos is used as sent, with no relative mapping. Messages with SubCommand "Lobby"
        /// are ignored. An empty avatar leaves the seat's current avatar image unchanged.
        /// </summary>
        void SHWNE(PanPokerDbStructure T)
        {
            string SubCmd, User_cd, Avatar_cd;
            int Player_Pos;
            decimal Balance;


            Device.BeginInvokeOnMainThread(() =>
            {
                SubCmd = new string(T.SubCommand).Trim();

                if (SubCmd != "Lobby")
                {

                    User_cd    = new string(T.User_cd).Trim();
                    Avatar_cd  = new string(T.Avatar).Trim();
                    Player_Pos = Convert.ToInt32(new string(T.Player_Pos).Trim());
                    SubCmd     = new string(T.SubCommand).Trim();
                    Balance    = Convert.ToDecimal(new string(T.PlayerBalance).Trim());

                    //User name
                    PlayerName[Player_Pos - 1].Text = User_cd;

                    //Player Balance
                    Playerbalance[Player_Pos - 1].Text = Balance.ToString("0.00");
                    PlayerName[Player_Pos - 1].IsVisible = true;

                    //Avatar Image
                    if (Avatar_cd != "")
                    {
                        PlayerAvatar[Player_Pos - 1].ImageSource = Avatar_cd;
                        PlayerAvatar[Player_Pos - 1].IsVisible = true;
                    }

                    //Player Block
                    PlayerBloc[Player_Pos - 1].IsVisible = true;
                    // The seat's enter control is both hidden and disabled, so it can't take a tap
                    // while a player occupies the seat.
                    EntrarObj[Player_Pos - 1].IsVisible = false;
                    EntrarObj[Player_Pos - 1].IsEnabled = false;
                }

                return;
            });
        }

        /// <summary>
        /// Hides the seat-1 bet and button block, shows the busy indicator, then sends the seat
        /// request. Send_Enter_Table is not awaited, so Sit returns before the server's reply
        /// arrives.
        /// </summary>
        void Sit(int Player_pos)
        {
            PlayerBtnAndBetBlock01();

            busyindicator.IsBusy = true;

            Send_Enter_Table(Player_pos);
        }

        /// <summary>
        /// Hides only the controls ending in "01", which belong to relative seat 1: the action
        /// text, bet icon, dealer-button icon and bet label.
        /// </summary>
        void PlayerBtnAndBetBlock01()
        {
            //ActionBtns
            ActionTxt01.IsVisible = false;


            //BetBlock
            BetIcon01.IsVisible = false;
            ButtonIcon01.IsVisible = false;


            //BetLbl
            BetLbl01.IsVisible = false;

        }

        /// <summary>
        /// Requests a seat. It clears Status_Sit_Flag, sends a PRTEC command that carries the seat
        /// number in one of its positional fields, then waits until Status_Sit_Flag turns true. It
        /// then acts on Status_Sit_Value: "OK" removes all enter controls, while "FO" (not enough
        /// funds) and "ER" (seat could not be taken) show an alert, hide the seat-1 block and the
        /// bottom bar. Any other value shows nothing. The busy indicator is cleared in every case.
        /// </summary>
        async Task Send_Enter_Table(int Player_pos)
        {
            byte[] binary_Data = new byte[1024];


            // Clearing the flag before sending means a true value left over from an earlier
            // request can't end this wait early.
            Status_Sit_Flag = false;


            var PokerObj = new PanPokerDbStructure();
            PokerObj = Cmm_Pull.SetCommandValues("PRTEC", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", Player_pos.ToString(), "", "", "", "", "", "", "", "", "", binary_Data);

            //app web socket send object
            SendSerialized(PokerObj);


            // The wait spins on a thread-pool thread, so awaiting it leaves the UI thread free to
            // process the reply.
            await Task.Run(() =>
            {
                while (!Status_Sit_Flag) ;

            });
            // This re-enables the Enter handlers whatever the reply was, so the user can try
            // another seat.
            Entering_Sit_Flag = true;

            if (Status_Sit_Value == "OK")
            {
                Clear_Enter_Buttons();
            }
            else if (Status_Sit_Value == "FO")
            {
                await DisplayAlert("Alerta", "No cuenta con suficientes fondos!", "OK");

                Device.BeginInvokeOnMainThread(() =>
                {
                    PlayerBtnAndBetBlock01();

                    return;
                });

                DependencyService.Get<IHideButtomBar>()?.hideButtombar();

            }
            else if (Status_Sit_Value == "ER")
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    PlayerBtnAndBetBlock01();

                    return;
                });


                await DisplayAlert("Alerta", "No se pudo obtener el lugar!", "OK");

                DependencyService.Get<IHideButtomBar>()?.hideButtombar();
            }


            Device.BeginInvokeOnMainThread(() =>
            {
                busyindicator.IsBusy = false;
            });


        }

        /// <summary>
        /// Hides and disables every enter control, so no other seat can be requested once a seat is
        /// taken.
        /// </summary>
        void Clear_Enter_Buttons()
        {

            Device.BeginInvokeOnMainThread(() =>
            {

                foreach (var row in EntrarObj)
                {
                    if (row != null)
                    {
                        row.IsVisible = false;
                        row.IsEnabled = false;
                    }
                }

                return;
            });

        }

        /// <summary>
        /// Entering_Sit_Flag is cleared first, so extra taps are ignored until Send_Enter_Table
        /// finishes. Global_Myposition is set before Sit, so later messages are mapped relative to
        /// the chosen seat.
        /// </summary>
        private void Enter01(object sender, EventArgs e)
        {
            try
            {
                if (Entering_Sit_Flag == true)
                {
                    Entering_Sit_Flag = false;
                    Global_Myposition = 1;
                    Sit(1);
                }



            }
            catch(Exception)
            {

            }
        }



        /// <summary>
        /// Same as Enter01, but for absolute seat 2, without the try block.
        /// </summary>
        private void Enter02(object sender, EventArgs e)
        {
            if (Entering_Sit_Flag == true)
            {
                Entering_Sit_Flag = false;

                Global_Myposition = 2;
                Sit(2);
            }

        }

        private void Enter03(object sender, EventArgs e)
        {
            if (Entering_Sit_Flag == true)
            {
                Entering_Sit_Flag = false;

                Global_Myposition = 3;
                Sit(3);
            }
        }

        private void Enter04(object sender, EventArgs e)
        {
            if (Entering_Sit_Flag == true)
            {
                Entering_Sit_Flag = false;

                Global_Myposition = 4;
                Sit(4);
            }
        }

        private void Enter05(object sender, EventArgs e)
        {
            if (Entering_Sit_Flag == true)
            {
                Entering_Sit_Flag = false;

                Global_Myposition = 5;
                Sit(5);
            }
        }

        private void Enter06(object sender, EventArgs e)
        {
            if (Entering_Sit_Flag == true)
            {
                Entering_Sit_Flag = false;

                Global_Myposition = 6;
                Sit(6);
            }
        }

        /// <summary>
        /// Seats 7 to 10 also require their name label to still read "Entrar" before a request is
        /// sent.
        /// </summary>
        private void Enter07(object sender, EventArgs e)
        {
            if (PlayerName[6].Text == "Entrar" && Entering_Sit_Flag == true)
            {
                Entering_Sit_Flag = false;

                Global_Myposition = 7;
                Sit(7);
            }


        }

        private void Enter08(object sender, EventArgs e)
        {
            if (PlayerName[7].Text == "Entrar" && Entering_Sit_Flag == true)
            {
                Entering_Sit_Flag = false;

                Global_Myposition = 8;
                Sit(8);
            }
        }

        private void Enter09(object sender, EventArgs e)
        {
            if (PlayerName[8].Text == "Entrar" && Entering_Sit_Flag == true)
            {
                Entering_Sit_Flag = false;

                Global_Myposition = 9;
                Sit(9);
            }
        }

        private void Enter10(object sender, EventArgs e)
        {
            if (PlayerName[9].Text == "Entrar" && Entering_Sit_Flag == true)
            {
                Entering_Sit_Flag = false;

                Global_Myposition = 10;
                Sit(10);
            }
        }

        /// <summary>
        /// Clears the betting round's visuals: every bet label is reset to "0.00" and hidden, bet
        /// icons are hidden, and player action labels are emptied and hidden. It also resets the
        /// first side pot and hides Poticon0.
        /// </summary>
        private void CLBET()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                foreach (var row in BetLbl)
                {
                    if (row != null)
                    {
                        row.Text = "0.00";
                        row.IsVisible = false;
                    }
                }

                foreach (var row in BetIcon)
                {
                    if (row != null)
                    {
                        row.IsVisible = false;
                    }
                }


                foreach (var row in Player_Action_Lbl)
                {
                    if (row != null)
                    {
                        row.Text = "";
                        row.IsVisible = false;
                    }
                }


                SidePotTxt[0].Text = "0.00";
                SidePotTxt[0].IsVisible = false;

                Poticon0.IsVisible = false;


                return;
            });
        }

        /// <summary>
        /// Hides every dealer-button image. Null entries are skipped.
        /// </summary>
        void Hide_All_Buttons_Icon()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                foreach (var row in Boton)
                {
                    if (row != null)
                    {
                        row.IsVisible = false;
                    }
                }
                return;
            });
        }

        /// <summary>
        /// Hides every board card. Null entries are skipped.
        /// </summary>
        void clear_All__Board_cards()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                foreach (var row in Boardcard)
                {
                    if (row != null)
                    {
                        row.IsVisible = false;
                    }
                }
                return;
            });
        }

        /// <summary>
        /// Hides and zeroes every seat's progress bar. This does not stop a running Show_Your_Turn
        /// loop; only Global_Turn_Flag does that.
        /// </summary>
        void Hide_All_Progress_Bar()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                foreach (var row in ProgressPlayer)
                {
                    if (row != null)
                    {
                        row.IsVisible = false;
                        row.Progress = 0;
                    }
                }
                return;
            });
        }

        /// <summary>
        /// Hides all five card images of every seat. Null rows and null card slots are skipped.
        /// </summary>
        void Clear_Player_Cards()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                foreach (var row in Playercard)
                {
                    if (row != null)
                    {
                        if (row.Card01 != null)
                        {
                            row.Card01.IsVisible = false;
                        }
                        if (row.Card02 != null)
                        {
                            row.Card02.IsVisible = false;
                        }
                        if (row.Card03 != null)
                        {
                            row.Card03.IsVisible = false;
                        }
                        if (row.Card04 != null)
                        {
                            row.Card04.IsVisible = false;
                        }
                        if (row.Card05 != null)
                        {
                            row.Card05.IsVisible = false;
                        }
                    }
                }

                return;
            });;
        }

        /// <summary>
        /// Resets the table between hands by calling each clear routine in turn. Each routine
        /// queues its own UI work, so the updates run in the order they are called here.
        /// SidePotIndex is reset at once, off the UI thread, before any of that queued work runs.
        /// </summary>
        async void CLRTB()
        {
            CLBET();

            Hide_All_Buttons_Icon();

            clear_All__Board_cards();

            Hide_All_Progress_Bar();

            Clear_Player_Cards();
            
            Clear_Active_Player_Cards();
            

            SidePotIndex = 0;

            Device.BeginInvokeOnMainThread(() =>
            {

                // Every side-pot icon and text is hidden, and each text is reset to "0.00", along
                // with the total pot and pot labels.
                foreach (var x in SidePoticon)
                {
                    x.IsVisible = false;
                }

                foreach (var x in SidePotTxt)
                    x.IsVisible = false;

                foreach (var x in SidePotTxt)
                    x.Text = "0.00";

                TotalPotTxt.IsVisible = false;
                TotalPotTxt.Text = "0.00";
                TotalPotLbl.IsVisible = false;
                PotLbl.IsVisible = false;

                return;
            });

        }

        /// <summary>
        /// Clears the seat visuals: avatars get a blank source and are hidden, balances are hidden,
        /// and the seat-1 bet block is hidden. Player names and player blocks are left as they are.
        /// </summary>
        void clear_all_sit()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                foreach (var row in PlayerAvatar)
                {
                    if (row != null)
                    {
                        row.ImageSource = " ";
                        row.IsVisible = false;
                    }
                }


                foreach (var row in Playerbalance)
                {
                    if (row != null)
                    {
                        row.IsVisible = false;
                    }
                }

                
                PlayerBtnAndBetBlock01();

                return;
            });


        }
    }
}
