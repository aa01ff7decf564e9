/*
 * Implements several menu features of a poker table page: picking an avatar, paging through past
 * hands, table chat and stepping the raise amount. Avatar and outgoing chat changes are sent as
 * command structures built by Cmm_Pull.SetCommandValues and passed to SendSerialized. Incoming
 * chat arrives through CHATT, which updates the unread badge counter MsgQtyvar; ChattFrm_Finish
 * resets that counter. The last-hand viewer runs two web-service queries filtered by the session,
 * game and table fields. It caches the results in LastHandLst_var and Board_cards_var, and
 * Last_Hand_Next and Last_Hand_Previous page through those cached lists using the two Last_Hand
 * index fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using GlobalModels;
using Newtonsoft.Json;
using Plugin.SimpleAudioPlayer;
using Syncfusion.ListView.XForms;
using Syncfusion.XForms.Chat;
using Syncfusion.XForms.Graphics;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DaldeLia
{
    public partial class NlhTable6Max04 : ContentPage
    {
        /// <summary>
        /// Builds the PanPokerDbStructure from a command name and positional string fields; used
        /// here for the ADDAV and CHATT commands.
        /// </summary>
        private Command_Pull Cmm_Pull;










        /// <summary>
        /// Step size for IncreaseRaise and DecreaseRaise.
        /// </summary>
        private decimal Public_Big_Blind_Amt;
        /// <summary>
        /// Together with the table and session codes, it is the filter sent with both last-hand
        /// queries, in the same pipe-separated order as the field names.
        /// </summary>
        private int Public_Game_cd;
        private int Public_Tables_cd;
        private int Public_Sesion_cd;

        /// <summary>
        /// Lower bound in DecreaseRaise: a decrement is kept only if the result is at least this
        /// value.
        /// </summary>
        private decimal Public_MaxStreetAmt;
        /// <summary>
        /// Provides the Messages collection and CurrentUser for sfChat and receives incoming chat
        /// through Send_Message.
        /// </summary>
        private GettingStartedViewModel Gsvm;
        /// <summary>
        /// Counts chat messages received since the chat frame was last closed; it is shown as the
        /// MsgQty badge.
        /// </summary>
        private int MsgQtyvar;

        /// <summary>
        /// Highest Hand_cd loaded by LastHand_Clicked; Last_Hand_Next never moves past it.
        /// </summary>
        int Last_Hand_Last_Index;
        /// <summary>
        /// Hand currently shown; both Next and Previous filter the cached player and board lists by
        /// it.
        /// </summary>
        int Last_Hand_Actual_Index;




        //***************************Controls************************************
        //******************************************************************
        private void AvatarBtnClick(object sender, EventArgs e)
        {
            GlobalModels.AvatarList A = new AvatarList();
      
            MenuExp.IsVisible = false;

            int I = 0;
            I = 0;
            // Clearing first stops repeated clicks from appending a second set of entries.
            AvatarList.Clear();
            // Adds twelve entries (I = 1 to 12); the "00" format pads the number, so I = 3 gives
            // "Avatar03.png".
            for (I = 1; I < 13; I++)
            {

                    AvatarList.Add(new AvatarList()
                    {
                        AvatarImg = new Image { Source = "Avatar" + I.ToString("00") + ".png" },
                        Source = "Avatar" + I.ToString("00") + ".png"
                    });

                AvatarFrm.IsVisible = true;
            }
            AvatarListview.ItemsSource = AvatarList;

        }
        /// <summary>
        /// Sends the chosen file name as the avatar field of an ADDAV command together with the
        /// user code, then updates seat 0 locally without waiting for a reply.
        /// </summary>
        private void AvatarSelected(object sender, ItemSelectionChangedEventArgs e)
        {
            // A 1024-byte zero buffer fills the binary payload slot, which this command does not
            // use.
            byte[] Bytes = new byte[1024];
            GlobalModels.AvatarList A = (GlobalModels.AvatarList)AvatarListview.SelectedItem;

            PanPokerDbStructure P= Cmm_Pull.SetCommandValues("ADDAV", "", "", "", Global_Variables.Global_user_cd, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", A.Source, Bytes);
            SendSerialized(P);

            PlayerAvatar[0].ImageSource = A.Source;
            AvatarFrm.IsVisible = false;
            AvatarListview.SelectedItem = null;

            //Hide Status and ButtomBar
            DependencyService.Get<IHideButtomBar>()?.hideButtombar();
        }



        /// <summary>
        /// Loads the card and amount history for every hand of the current session, game and table,
        /// then shows the highest-numbered hand with its board.
        /// </summary>
        private async void LastHand_Clicked(object sender, EventArgs e)
        {
            DataSet ds = new DataSet();
            string Var = string.Empty;
            string SQLStr;
            List<LastHand> Ll = new List<LastHand>();
            List<Board_cards> Bc = new List<Board_cards>();

            string retVarServer = string.Empty;
       
      
            busyindicator.IsBusy = true;
            this.MenuExp.IsVisible = false;


            try
            {
                busyindicator.IsBusy = true;

                // The query has no WHERE clause; the filters travel separately as WhereFields and
                // Wherevalues. A player with no matching Final_Hand_Active_Player row gets 'Clear'
                // for both cards and '0.00' for amt.
                SQLStr = @"select 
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


                // Web-service base address built from the configured services host.
                WebMethods MyWebSer = new WebMethods("https://" + Global_Variables.Global_Services_Host + "/JDSSservices.asmx/");

                List<GameInfo> gi = new List<GameInfo>();

                Var = "sever=" + Global_Variables.Global_Db_Host + "&DataBaseName= elvevel_Obnorex&User= elvevel_sa&Password=YOUR_DB_PASSWORD";
                // The first call returns a connection string; an empty reply skips all loading,
                // and the indicator is cleared at the end of the try block.
                string RetVar = MyWebSer.CallWebService("Create_Conexion_String", Var);

                if (RetVar != "")
                {

                    // Field names and values are pipe-separated and matched by position:
                    // AA.sesion_cd with Public_Sesion_cd, then game, then table.
                    Var = "ConexionStr=" + Uri.EscapeDataString(RetVar) +
                    "&Select_var=" + SQLStr +
                    "&WhereFields=" + "AA.sesion_cd" + "|" + "AA.game_cd"
                    + "|" + "AA.tables_cd" +

                    "&Wherevalues=" + Public_Sesion_cd + "|" +
                    Public_Game_cd + "|" +
                    Public_Tables_cd ;

                    // The blocking web call runs on a worker task so the page stays responsive;
                    // retVarServer is read only after the await.
                    await System.Threading.Tasks.Task.Run(() =>
                    {
                        retVarServer = MyWebSer.CallWebService("DisconnectedSelect", Var);
                    });

                    if (retVarServer != "")
                    {
                        // Newtonsoft turns the JSON reply into a DataTable whose column names
                        // match the SELECT aliases.
                        DataTable datatable = (DataTable)JsonConvert.DeserializeObject(retVarServer, typeof(DataTable));

                        if (datatable.Rows.Count > 0)
                        {
                           


                            // Cleared so that reopening the viewer replaces the cache instead of
                            // adding to it.
                            LastHandLst_var.Clear();

                            foreach (DataRow dr in datatable.Rows)
                            {
                                // Each card is rewritten as the text after the first '-', then
                                // '_', then the text before it, so "ab-cd" becomes "cd_ab";
                                // 'Clear' is kept unchanged. A card with no '-' makes Substring(0,
                                // -1) throw, and the error ends up in the catch below.
                                LastHandLst_var.Add(new LastHand()
                                {
                                    Hand_cd = int.Parse(dr["Hand_cd"].ToString()),
                                    User_cd = dr["user_cd"].ToString(),

                                    Source_card_01 = dr["card1"].ToString() != "Clear" ? dr["card1"].ToString().Substring(dr["card1"].ToString().IndexOf('-') + 1) + "_" +
                                    dr["card1"].ToString().Substring(0, dr["card1"].ToString().IndexOf('-')) : "Clear",

                                    Source_card_02 = dr["card2"].ToString() != "Clear" ? dr["card2"].ToString().Substring(dr["card2"].ToString().IndexOf('-') + 1) + "_" +
                                    dr["card2"].ToString().Substring(0, dr["card2"].ToString().IndexOf('-')) : "Clear",

                                    Amt = decimal.Parse(dr["amt"].ToString()),
                            });
                            }

                            // Ordering by Hand_cd and taking the last item gives the highest hand
                            // code: for hands 3, 4 and 5 it is 5.
                            Last_Hand_Last_Index = LastHandLst_var.OrderBy(x => x.Hand_cd).ToList().Last().Hand_cd;
                            Last_Hand_Actual_Index = Last_Hand_Last_Index;

                            // Only the rows of the current hand are bound to the list.
                            Ll = LastHandLst_var.FindAll(x => x.Hand_cd == Last_Hand_Actual_Index);

                            lastHandLst.ItemsSource = Ll;

                            //Get Board Cards
                            SQLStr = @"select
                                hand_cd
                                ,card1
                                ,card2
                                ,card3
                                ,card4
                                ,card5
                                from
                                [dbo].[Board_Card_History] A";


                            // Same filters as the first query, but with unprefixed column names
                            // because this query has no AA alias.
                            Var = "ConexionStr=" + Uri.EscapeDataString(RetVar) +
                             "&Select_var=" + SQLStr +
                             "&WhereFields=" + "sesion_cd" + "|" + "game_cd"
                            + "|" + "tables_cd" +

                            "&Wherevalues=" + Public_Sesion_cd + "|" +
                            Public_Game_cd + "|" +
                            Public_Tables_cd;

                            await System.Threading.Tasks.Task.Run(() =>
                            {
                                retVarServer = MyWebSer.CallWebService("DisconnectedSelect", Var);
                            });

                            // A reply of "[]" is also treated as no data, so the frame is not
                            // shown.
                            if (retVarServer != "" && retVarServer != "[]")
                            {
                                datatable = (DataTable)JsonConvert.DeserializeObject(retVarServer, typeof(DataTable));

                                if (datatable.Rows.Count > 0)
                                {
                                    // Cleared so a reload replaces the cached boards.
                                    Board_cards_var.Clear();

                                    foreach (DataRow dr in datatable.Rows)
                                    {
                                        // Same card rewrite as the player cards; a cell holding a
                                        // single space means no card and becomes an empty string.
                                        Board_cards_var.Add(new Board_cards()
                                        {
                                            Hand_cd = int.Parse(dr["hand_cd"].ToString()),

                                            Card1 = dr["card1"].ToString() != " " ? dr["card1"].ToString().Substring(dr["card1"].ToString().IndexOf('-') + 1) + "_" +
                                            dr["card1"].ToString().Substring(0, dr["card1"].ToString().IndexOf('-')) : "",

                                            Card2 = dr["card2"].ToString() != " " ?  dr["card2"].ToString().Substring(dr["card2"].ToString().IndexOf('-') + 1) + "_" +
                                            dr["card2"].ToString().Substring(0, dr["card2"].ToString().IndexOf('-')) : "",

                                            Card3 = dr["card3"].ToString() != " " ?  dr["card3"].ToString().Substring(dr["card3"].ToString().IndexOf('-') + 1) + "_" +
                                            dr["card3"].ToString().Substring(0, dr["card3"].ToString().IndexOf('-')) : "",

                                            Card4 = dr["card4"].ToString() != " " ? dr["card4"].ToString().Substring(dr["card4"].ToString().IndexOf('-') + 1) + "_" +
                                            dr["card4"].ToString().Substring(0, dr["card4"].ToString().IndexOf('-')) : "",


                                            Card5 = dr["card5"].ToString() != " " ? dr["card5"].ToString().Substring(dr["card5"].ToString().IndexOf('-') + 1) + "_" +
                                            dr["card5"].ToString().Substring(0, dr["card5"].ToString().IndexOf('-')) : "",

                                        }) ;
                                    }

                                    // DefaultIfEmpty guarantees that Bc[0] exists; a hand with no
                                    // board row falls back to a new Board_cards with its default
                                    // property values.
                                    Bc = Board_cards_var.FindAll(x => x.Hand_cd == Last_Hand_Actual_Index).DefaultIfEmpty(new Board_cards()).ToList();

                                    // Each string is converted implicitly to an image source, so
                                    // the rewritten card text is used as the image file name.
                                    card1Img.Source = Bc[0].Card1;
                                    card2Img.Source = Bc[0].Card2;
                                    card3Img.Source = Bc[0].Card3;
                                    card4Img.Source = Bc[0].Card4;
                                    card5Img.Source = Bc[0].Card5;

                                    // The frame is shown only when board rows were found; if the
                                    // board query returns nothing, player rows are loaded but stay
                                    // hidden.
                                    LastHandfrm.IsVisible = true;

                                    busyindicator.IsBusy = false;

                                   
                                }
                            }
                        }
                    }
                }
                // Clears the indicator on every path that skipped the inner branches.
                busyindicator.IsBusy = false;
            }

            catch (Exception ex)
            {
                busyindicator.IsBusy = false;
                // The error is logged under the method name and the page stays as it was.
                new DatalayerCls().Insert_Error(ex.Message, "LastHand_Clicked");
            }

        }

        private void LastHandfrm_Close(object sender, EventArgs e)
        {
            LastHandfrm.IsVisible = false;

            //Hide Status and ButtomBar
            DependencyService.Get<IHideButtomBar>()?.hideButtombar();
        }

        /// <summary>
        /// Moves one hand forward but never past Last_Hand_Last_Index: with the current hand and
        /// the last hand both at 5, it stays at 5 and redraws the same hand.
        /// </summary>
        private void Last_Hand_Next(object sender, EventArgs e)
        {
            List<LastHand> x=new List<LastHand>();
            List<Board_cards> Bc = new List<Board_cards>();


            try
            {
                if (Last_Hand_Actual_Index + 1 <= Last_Hand_Last_Index)
                {
                    Last_Hand_Actual_Index = Last_Hand_Actual_Index + 1;
                }

                // Hand codes are matched exactly, so a missing code gives an empty player list.
                x = LastHandLst_var.FindAll(h => h.Hand_cd == Last_Hand_Actual_Index);
                lastHandLst.ItemsSource = x;

                // Same fallback as LastHand_Clicked so that Bc[0] always exists.
                Bc= Board_cards_var.FindAll(h => h.Hand_cd == Last_Hand_Actual_Index).DefaultIfEmpty(new Board_cards()).ToList();

                card1Img.Source = Bc[0].Card1;
                card2Img.Source = Bc[0].Card2;
                card3Img.Source = Bc[0].Card3;
                card4Img.Source = Bc[0].Card4;
                card5Img.Source = Bc[0].Card5;

                LastHandfrm.IsVisible = true;

            }
            catch(Exception ex)
            {

            }



        }


        /// <summary>
        /// Moves back one hand only while the result stays above zero: 2 becomes 1, and 1 stays 1.
        /// </summary>
        private void Last_Hand_Previous(object sender, EventArgs e)
        {
            List<LastHand> x = new List<LastHand>();
            List<Board_cards> Bc = new List<Board_cards>();

            try
            {
                if (Last_Hand_Actual_Index - 1 > 0)
                {
                    Last_Hand_Actual_Index = Last_Hand_Actual_Index - 1;
                }

                x = LastHandLst_var.FindAll(h => h.Hand_cd == Last_Hand_Actual_Index);
                lastHandLst.ItemsSource = x;


                // Same fallback so the card assignments below always have an element.
                Bc = Board_cards_var.FindAll(h => h.Hand_cd == Last_Hand_Actual_Index).DefaultIfEmpty(new Board_cards()).ToList();

                card1Img.Source = Bc[0].Card1;
                card2Img.Source = Bc[0].Card2;
                card3Img.Source = Bc[0].Card3;
                card4Img.Source = Bc[0].Card4;
                card5Img.Source = Bc[0].Card5;

                LastHandfrm.IsVisible = true;

            }
            catch (Exception ex)
            {

            }

        }

        /// <summary>
        /// Opens the chat frame and makes the editor usable.
        /// </summary>
        private void Chat_Clicked(object sender, EventArgs e)
        {
            MenuExp.IsVisible = false;

            ChattFrm.IsVisible=true;
            sfChat.Editor.IsVisible = true;
            sfChat.Editor.IsEnabled = true;
        }
        /// <summary>
        /// Closing the chat clears the badge on the UI thread and resets the unread counter.
        /// </summary>
        private void ChattFrm_Finish(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                this.MsgQty.BadgeText = "";


            });

            MsgQtyvar = 0;

            //Hide Status and ButtomBar
            DependencyService.Get<IHideButtomBar>()?.hideButtombar();

            ChattFrm.IsVisible = false;
        }
   


        /// <summary>
        /// Sends the typed text as a CHATT command with the sender's avatar.
        /// </summary>
        private void SfChat_SendMessage(object sender, EventArgs e)
        {
            PanPokerDbStructure D;
            byte[] Bytes = new byte[1024];

            try
            {
                // The text is padded to 1024 characters before UTF-8 encoding; the real character
                // length goes in SubCommand so the receiver can cut off the padding.
                Bytes = System.Text.Encoding.UTF8.GetBytes(MessageSent.Text.PadRight(1024));

                // The avatar field carries the ImageSource's ToString() output, which CHATT trims
                // down to the text after its first colon.
                D = Cmm_Pull.SetCommandValues("CHATT", MessageSent.Text.Length.ToString(), "", "",
                    "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", PlayerAvatar[0].ImageSource.ToString(),
                    Bytes);

                SendSerialized(D);

                // The entry is cleared only after SendSerialized returns without throwing.
                Device.BeginInvokeOnMainThread(() =>
                {
                    MessageSent.Text = "";


                });
            }
            catch (Exception ex)
            {
                // On any failure the user gets an alert and the typed text is kept.
                DisplayAlert("Chat", "No se pudo enviar el mensaje", "OK");
            }

        }

        //*******************************Sockets Functions****************************************
        public void CHATT(PanPokerDbStructure T)
        {
            try
            {
                // Each incoming message raises the unread count; the badge update is marshalled to
                // the main thread.
                MsgQtyvar = MsgQtyvar + 1;

                    Device.BeginInvokeOnMainThread(() =>
                {
                    MsgQty.BadgeText = MsgQtyvar.ToString();
                });



                string P;
                string Avatar = new string(T.Avatar);
                Avatar = Avatar.Trim();
                // Keeps the text starting two characters after the first ':', so "ab: cd" gives
                // "cd".
                Avatar=Avatar.Substring(Avatar.IndexOf(':')+2);

                // Decodes the whole padded payload and then cuts it to the length sent in
                // SubCommand: for "hi" padded to 1024, the length is 2.
                P = System.Text.Encoding.UTF8.GetString(T.Binary_Data);
                P = P.Substring(0, Convert.ToInt16(new string(T.SubCommand).Trim()));

                string U = new string(T.User_cd).Trim();

                // Rebinds sfChat to the shared message list and user before Send_Message adds the
                // new entry.
                this.sfChat.Messages = Gsvm.Messages;
                this.sfChat.CurrentUser = Gsvm.CurrentUser;
                this.Gsvm.Send_Message(U, Avatar, P);
            }

            catch (Exception ex)
            {
                // Malformed fields, such as a non-numeric length, are logged here and the message
                // is dropped.
                new DatalayerCls().Insert_Error(ex.Message, "CHATT");
            }


        }



        private void AvatarFrm_Finish(object sender, EventArgs e)
        {
            AvatarFrm.IsVisible = false;
        }

        private void ChattFrm_Unfocused(object sender, EventArgs e)
        {
            DependencyService.Get<IHideButtomBar>()?.hideButtombar();

        }


        protected override void OnDisappearing()
        {
          base.OnDisappearing();


        }

        /// <summary>
        /// Adds one big blind to the entered amount: 4.00 with a 2.00 blind gives "6.00".
        /// Non-numeric text is left unchanged.
        /// </summary>
        private void IncreaseRaise(object sender, EventArgs e)
        {
            if (decimal.TryParse(ActionAmountTxt.Text, out decimal amt))
            {
                this.ActionAmountTxt.Text = (amt + Public_Big_Blind_Amt).ToString("0.00");
            }
        }

        /// <summary>
        /// Subtracts one big blind, but only keeps the result if it is at least
        /// Public_MaxStreetAmt. With a blind of 2.00 and a bound of 4.00, 6.00 becomes 4.00, while
        /// 5.00 would give 3.00 and stays 5.00.
        /// </summary>
        private void DecreaseRaise(object sender, EventArgs e)
        {
            decimal Var;
            if (!decimal.TryParse(ActionAmountTxt.Text, out Var))
            {
                return;
            }
            Var= Var - Public_Big_Blind_Amt;

            if (Var>= Public_MaxStreetAmt)
            {
                this.ActionAmountTxt.Text = Var.ToString("0.00");
            }
        }
    }
}
