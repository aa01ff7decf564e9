/*
 * Drives the table page's hand-history viewer, its chat panel and the raise-amount buttons.
 * LastHand_Clicked asks a web service for a connection string, runs two selects through it, and
 * fills the shared lists LastHandLst_var and Board_cards_var plus the indexes Last_Hand_Last_Index
 * and Last_Hand_Actual_Index. Last_Hand_Next and Last_Hand_Previous only re-filter those lists, so
 * they show nothing useful until LastHand_Clicked has loaded them. Outgoing chat text goes out as
 * a CHATT command with the text padded into a byte buffer and its length in the subcommand field.
 * Incoming CHATT commands are cut back to that length, counted on the badge and handed to Gsvm.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.ListView.XForms;
using Syncfusion.Licensing;
using Syncfusion.XForms.Chat;
using Syncfusion.XForms.Expander;
using Syncfusion.XForms.ProgressBar;
using Newtonsoft.Json;
using Plugin.SimpleAudioPlayer;


namespace DaldeLia
{
    public partial class NlhTable6Max01 : ContentPage
    {
        //=========================== Ultima Mano Jugada ==============================================
        private void LastHand_Clicked(object sender, EventArgs e)
        {
            string Query;
            string Parameters = string.Empty;

            List<GlobalModels.LastHand> LstLastHand = new List<GlobalModels.LastHand>();

            List<GlobalModels.Board_cards> LstBoard_cards = new List<GlobalModels.Board_cards>();

            MenuExp.IsExpanded = false;
            // Collapses the menu expander and shrinks it back to a small box before the viewer is
            // shown.
            AbsoluteLayout.SetLayoutBounds(MenuExp, new Rectangle(.055, .01, 25, 25));

            try
            {
                // When a player has no matching Final_Hand_Active_Player row, C.amt is null, so
                // both cards come back as 'Clear' and amt as '0.00'. The card parsing and
                // decimal.Parse below depend on those fallbacks.
                Query = @"select 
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

                Parameters = "sever=" + Global_Variables.Global_Db_Host + "&DataBaseName= poker_db&User= poker_sa&Password=YOUR_DB_PASSWORD";
                // The first call only builds the connection string. An empty reply skips
                // everything, so the viewer stays hidden and no alert is shown.
                var Conexion_value = wm.CallWebService("Create_Conexion_String", Parameters);

                if (Conexion_value != "")
                {
                    // WhereFields and Wherevalues are pipe-separated lists matched by position, so
                    // AA.sesion_cd pairs with Public_Sesion_cd, and so on. Only the connection
                    // string is URI-escaped here.
                    Parameters = "ConexionStr=" + Uri.EscapeDataString(Conexion_value) + "&Select_var=" + Query + "&WhereFields=AA.sesion_cd|AA.game_cd|AA.tables_cd" + "&Wherevalues=" + Public_Sesion_cd.ToString() + "|" + Public_Game_cd.ToString() + "|" + Public_Tables_cd.ToString(); ;
                    var result = wm.CallWebService("DisconnectedSelect", Parameters);

                    if (result != "")
                    {
                        DataTable dt_temp = (DataTable)JsonConvert.DeserializeObject(result, (typeof(DataTable)));
                        // With zero rows, the lists and indexes from any earlier load are kept and
                        // the viewer is not opened.
                        if (dt_temp.Rows.Count > 0)
                        {
                            LastHandLst_var.Clear();
                            foreach (DataRow row in dt_temp.Rows)
                            {
                                // Each card is stored as text around a '-' and is flipped to the
                                // part after the dash, an underscore, then the part before it. For
                                // example, "P-Q" becomes "Q_P". A value with no dash makes
                                // Substring(0, -1) throw, which lands in the catch below.
                                LastHandLst_var.Add(new GlobalModels.LastHand
                                {
                                    Hand_cd = int.Parse(row["Hand_cd"].ToString()),
                                    User_cd = row["user_cd"].ToString(),
                                    Source_card_01 = row["card1"].ToString() != "Clear" ? row["card1"].ToString().Substring(row["card1"].ToString().IndexOf('-') + 1) + "_" + row["card1"].ToString().Substring(0, row["card1"].ToString().IndexOf('-')) : "Clear",
                                    Source_card_02 = row["card2"].ToString() != "Clear" ? row["card2"].ToString().Substring(row["card2"].ToString().IndexOf('-') + 1) + "_" + row["card2"].ToString().Substring(0, row["card2"].ToString().IndexOf('-')) : "Clear",
                                    Amt = decimal.Parse(row["amt"].ToString()),
                                });
                            }
                            
                            // The highest Hand_cd becomes both the upper bound and the current
                            // hand, so the viewer always opens on the most recent hand.
                            Last_Hand_Last_Index = LastHandLst_var.OrderBy(x => x.Hand_cd).ToList().Last().Hand_cd;

                            Last_Hand_Actual_Index = Last_Hand_Last_Index;

                            LstLastHand = LastHandLst_var.FindAll(x => x.Hand_cd == Last_Hand_Actual_Index);

                            lastHandLst.ItemsSource = LstLastHand;

                            LastHandfrm.IsVisible = true;

                            Query = @"select
                                hand_cd
                                ,card1
                                ,card2
                                ,card3
                                ,card4
                                ,card5
                                from
                                [dbo].[Board_Card_History] A";

                            // Board_Card_History is not aliased in this query, so the filter
                            // fields are unqualified.
                            Parameters = "ConexionStr=" + Uri.EscapeDataString(Conexion_value) + "&Select_var=" + Query + "&WhereFields=sesion_cd|game_cd|tables_cd" + "&Wherevalues=" + Public_Sesion_cd.ToString() + "|" + Public_Game_cd.ToString() + "|" + Public_Tables_cd.ToString(); ;
                            result = wm.CallWebService("DisconnectedSelect", Parameters);

                            if (result != "")
                            {
                                dt_temp = (DataTable)JsonConvert.DeserializeObject(result, (typeof(DataTable)));
                                if (dt_temp.Rows.Count > 0)
                                {
                                    Board_cards_var.Clear();
                                    foreach (DataRow row in dt_temp.Rows)
                                    {
                                        // A single-space card means no card was dealt, and it maps
                                        // to an empty image source. Otherwise the same dash-flip
                                        // as the hole cards applies.
                                        Board_cards_var.Add(new GlobalModels.Board_cards
                                        {
                                            Hand_cd = int.Parse(row["hand_cd"].ToString()),
                                            Card1 = row["card1"].ToString() != " " ? row["card1"].ToString().Substring(row["card1"].ToString().IndexOf('-') + 1) + "_" + row["card1"].ToString().Substring(0, row["card1"].ToString().IndexOf('-')) : "",
                                            Card2 = row["card2"].ToString() != " " ? row["card2"].ToString().Substring(row["card2"].ToString().IndexOf('-') + 1) + "_" + row["card2"].ToString().Substring(0, row["card2"].ToString().IndexOf('-')) : "",
                                            Card3 = row["card3"].ToString() != " " ? row["card3"].ToString().Substring(row["card3"].ToString().IndexOf('-') + 1) + "_" + row["card3"].ToString().Substring(0, row["card3"].ToString().IndexOf('-')) : "",
                                            Card4 = row["card4"].ToString() != " " ? row["card4"].ToString().Substring(row["card4"].ToString().IndexOf('-') + 1) + "_" + row["card4"].ToString().Substring(0, row["card4"].ToString().IndexOf('-')) : "",
                                            Card5 = row["card5"].ToString() != " " ? row["card5"].ToString().Substring(row["card5"].ToString().IndexOf('-') + 1) + "_" + row["card5"].ToString().Substring(0, row["card5"].ToString().IndexOf('-')) : "",
                                        });
                                    }

                                    // DefaultIfEmpty guarantees an element at index 0, so a hand
                                    // without a board row shows a freshly constructed Board_cards
                                    // instead of throwing.
                                    LstBoard_cards = Board_cards_var.FindAll(x => x.Hand_cd == Last_Hand_Actual_Index).DefaultIfEmpty(new GlobalModels.Board_cards()).ToList();

                                    card1Img.Source = LstBoard_cards[0].Card1;
                                    card2Img.Source = LstBoard_cards[0].Card2;
                                    card3Img.Source = LstBoard_cards[0].Card3;
                                    card4Img.Source = LstBoard_cards[0].Card4;
                                    card5Img.Source = LstBoard_cards[0].Card5;
                                }
                            }

                        }                       
                    }
                }
            }
            catch (Exception)
            {
                // Reached on any failure in the calls, the JSON conversion, or the int, decimal
                // and card parsing.
                DisplayAlert("Error", "No se pudo obtener la última mano", "OK");
            }
        }

        private void LastHandfrm_Close(object sender, EventArgs e)
        {
            LastHandfrm.IsVisible = false;
            // The null-conditional call skips hiding the bottom bar when no platform
            // implementation is registered.
            DependencyService.Get<IHideButtomBar>()?.hideButtombar();
        }

        private void Last_Hand_Next(object sender, EventArgs e)
        {
            List<GlobalModels.LastHand> LstLastHand = new List<GlobalModels.LastHand>();

            List<GlobalModels.Board_cards> LstBoard_cards = new List<GlobalModels.Board_cards>();

            try
            {

                // Caps the index at the newest hand. With a last index of 7 and a current index of
                // 7, it stays 7 and the same hand is simply redrawn.
                if ((Last_Hand_Actual_Index + 1) <= Last_Hand_Last_Index)
                {
                    Last_Hand_Actual_Index++;
                }

                // A hand number with no stored rows binds an empty list rather than failing.
                LstLastHand = LastHandLst_var.FindAll(x => x.Hand_cd == Last_Hand_Actual_Index);

                lastHandLst.ItemsSource = LstLastHand;

                // Same DefaultIfEmpty guard as in LastHand_Clicked, so index 0 always exists.
                LstBoard_cards = Board_cards_var.FindAll(x => x.Hand_cd == Last_Hand_Actual_Index).DefaultIfEmpty(new GlobalModels.Board_cards()).ToList();

                card1Img.Source = LstBoard_cards[0].Card1;
                card2Img.Source = LstBoard_cards[0].Card2;
                card3Img.Source = LstBoard_cards[0].Card3;
                card4Img.Source = LstBoard_cards[0].Card4;
                card5Img.Source = LstBoard_cards[0].Card5;

                LastHandfrm.IsVisible = true;
            }
            catch (Exception)
            {

            }

         
        }

        private void Last_Hand_Previous(object sender, EventArgs e)
        {
            List<GlobalModels.LastHand> LstLastHand = new List<GlobalModels.LastHand>();

            List<GlobalModels.Board_cards> LstBoard_cards = new List<GlobalModels.Board_cards>();

            try
            {
                // Keeps the index at 1 or above. At 1, the test is 0 > 0 and fails, so hand 1
                // stays shown.
                if ((Last_Hand_Actual_Index - 1) > 0)
                {
                    Last_Hand_Actual_Index--;
                }


                LstLastHand = LastHandLst_var.FindAll(x => x.Hand_cd == Last_Hand_Actual_Index);

                lastHandLst.ItemsSource = LstLastHand;

                LstBoard_cards = Board_cards_var.FindAll(x => x.Hand_cd == Last_Hand_Actual_Index).DefaultIfEmpty(new GlobalModels.Board_cards()).ToList();

                card1Img.Source = LstBoard_cards[0].Card1;
                card2Img.Source = LstBoard_cards[0].Card2;
                card3Img.Source = LstBoard_cards[0].Card3;
                card4Img.Source = LstBoard_cards[0].Card4;
                card5Img.Source = LstBoard_cards[0].Card5;

                LastHandfrm.IsVisible = true;

            }

            catch (Exception)
            {

            }
        }

        //=========================== Ultima Mano Jugada ==============================================


        //------------Chat---------------

        private void Chat_Clicked(object sender, EventArgs e)
        {
            MenuExp.IsExpanded = false;
            AbsoluteLayout.SetLayoutBounds(MenuExp, new Rectangle(.055, .01, 25, 25));

            ChattFrm.IsVisible = true;
            // The chat control's own editor is hidden and disabled. Outgoing text is read from
            // MessageSent instead, in SfChat_SendMessage.
            sfChat.Editor.IsVisible = false;
            sfChat.Editor.IsEnabled = false;

        }

        private void ChattFrm_Finish(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                // The badge is cleared on the main thread, and MsgQtyvar is reset so the next
                // CHATT counts from 1 again.
                MsgQty.BadgeText = "";
            });
            MsgQtyvar = 0;

            DependencyService.Get<IHideButtomBar>()?.hideButtombar();

            ChattFrm.IsVisible = false;

        }

        private void SfChat_SendMessage(object sender, EventArgs e)
        {

            PanPokerDbStructure T_new;
            byte[] buffer = new byte[1024];

            try
            {
                // Pads the text with spaces to 1024 characters before UTF-8 encoding. This
                // replaces the array allocated above, and non-ASCII characters make it longer than
                // 1024 bytes.
                buffer = System.Text.Encoding.UTF8.GetBytes(MessageSent.Text.PadRight(1024));

                // The subcommand carries the character count, for example "5" for "Hello", which
                // CHATT uses to cut off the padding. The avatar field carries the first avatar's
                // image source text, which receivers parse for the sender name.
                T_new = Cmm_Pull.SetCommandValues("CHATT", MessageSent.Text.Length.ToString(), "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", PlayerAvatar[0].ImageSource.ToString(), buffer);

                SendSerialized(T_new);

                Device.BeginInvokeOnMainThread(() =>
                {
                    MessageSent.Text = "";
                });
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Runs for each received CHATT command. It counts unread messages, rebuilds the sender
        /// name and text from the fixed fields, and posts the message through Gsvm.
        /// </summary>
        public void CHATT(PanPokerDbStructure T)
        {
            try
            {
                // The counter is shared with ChattFrm_Finish, which zeroes it. Only the badge
                // update is marshalled to the main thread.
                MsgQtyvar++;
                Device.BeginInvokeOnMainThread(() =>
                {
                    MsgQty.BadgeText = MsgQtyvar.ToString();
                });

                string User_cd;
                string User_nm;
                string msg;

                User_nm = new string(T.Avatar).Trim();

                // Keeps the text starting two characters after the first colon. For "abc: Def",
                // IndexOf returns 3, so the name is "Def".
                User_nm = User_nm.Substring(User_nm.IndexOf(':') + 2);

                msg = System.Text.Encoding.UTF8.GetString(T.Binary_Data);

                // Uses the sender's subcommand length to drop the space padding. Convert.ToInt16
                // throws above 32767, and the catch then discards the message.
                msg = msg.Substring(0, Convert.ToInt16(new string(T.SubCommand).Trim()));

                User_cd = new string(T.User_cd).Trim();

                // Rebinds the chat control to Gsvm's collection and user before each message, so
                // Send_Message adds to what the control displays.
                sfChat.Messages = Gsvm.Messages;
                sfChat.CurrentUser = Gsvm.CurrentUser;

                Gsvm.Send_Message(User_cd, User_nm, msg);


            }
            catch (Exception)
            {
            }


        }

        private void AvatarFrm_Finish(object sender, EventArgs ee)
        {
            AvatarFrm.IsVisible = false;
        }


        private void ChattFrm_Unfocused(object sender, EventArgs e)
        {
            DependencyService.Get<IHideButtomBar>()?.hideButtombar();
        }

        //------------Chat---------------

        protected override void OnDisappearing()
        {

            base.OnDisappearing();
        }

        private void IncreaseRaise(object sender, EventArgs ee)
        {
            if (decimal.TryParse(ActionAmountTxt.Text, out decimal amount))
            {
                // Adds one big blind and formats to two decimals. For example, 2.00 with a 0.50
                // blind becomes "2.50". Text that does not parse is left unchanged.
                ActionAmountTxt.Text = (amount + Public_Big_Blind_Amt).ToString("0.00");
            }
        }

        private void DecreaseRaise(object sender, EventArgs ee)
        {
            if (!decimal.TryParse(ActionAmountTxt.Text, out decimal amount))
            {
                return;
            }
            // The stepped-down value is applied only while it stays at or above
            // Public_MaxStreetAmt. For example, 3.00 minus a 1.00 blind gives 2.00, and against a
            // street maximum of 2.50 the text stays 3.00.
            decimal temp = amount - Public_Big_Blind_Amt;

            if (temp >= Public_MaxStreetAmt)
            {
                ActionAmountTxt.Text = temp.ToString("0.00");
            }
        }



    }
}
