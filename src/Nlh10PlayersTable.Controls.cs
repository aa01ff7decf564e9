/*
 * Collects the page's named views into per-seat arrays and sets up their layout.
 * create_Control_Array maps seat views 01 to 10 onto array indexes 0 to 9, so a seat can be
 * addressed by index. format_And_Positioning_controls gives each view AbsoluteLayout flags, then
 * sizes the grid and the table image from ScreenWidth, ScreenHeight and density in
 * Global_Variables, which must already be set. Both methods rely on the named view fields already
 * holding views.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Threading;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Syncfusion.XForms.Chat;
using System.Linq;
using Syncfusion.XForms.PopupLayout;

namespace DaldeLia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Nlh10PlayersTable : ContentPage
    {
        /// <summary>
        /// Index i always holds seat i+1: Player03Card01 goes to Playercard[2] and playername10 to
        /// PlayerName[9]. Every seat array used here needs at least ten slots, and the board and
        /// side-pot arrays at least five, or the assignments throw.
        /// </summary>
        private void create_Control_Array() {

            // A fresh holder is made for each of the ten seats first, because assigning Card01
            // into an empty slot would throw a NullReferenceException.
            for (int i = 0; i < 10; i++)
            {
                Playercard[i] = new Playercards_cls();
            }

            // Each seat holder takes five card views, Card01 to Card05, from that seat's own
            // numbered views.
            Playercard[0].Card01 = Player01Card01;
            Playercard[0].Card02 = Player01Card02;
            Playercard[0].Card03 = Player01Card03;
            Playercard[0].Card04 = Player01Card04;
            Playercard[0].Card05 = Player01Card05;

            // Seat 2 goes into index 1, with the same five card slots in the same order.
            Playercard[1].Card01 = Player02Card01;
            Playercard[1].Card02 = Player02Card02;
            Playercard[1].Card03 = Player02Card03;
            Playercard[1].Card04 = Player02Card04;
            Playercard[1].Card05 = Player02Card05;

            Playercard[2].Card01 = Player03Card01;
            Playercard[2].Card02 = Player03Card02;
            Playercard[2].Card03 = Player03Card03;
            Playercard[2].Card04 = Player03Card04;
            Playercard[2].Card05 = Player03Card05;

            // Seat 4 goes into index 3; this offset of one holds for all ten seats.
            Playercard[3].Card01 = Player04Card01;
            Playercard[3].Card02 = Player04Card02;
            Playercard[3].Card03 = Player04Card03;
            Playercard[3].Card04 = Player04Card04;
            Playercard[3].Card05 = Player04Card05;

            Playercard[4].Card01 = Player05Card01;
            Playercard[4].Card02 = Player05Card02;
            Playercard[4].Card03 = Player05Card03;
            Playercard[4].Card04 = Player05Card04;
            Playercard[4].Card05 = Player05Card05;

            // Seat 6 fills index 5. The holders made in the loop above are filled in place, not
            // replaced.
            Playercard[5].Card01 = Player06Card01;
            Playercard[5].Card02 = Player06Card02;
            Playercard[5].Card03 = Player06Card03;
            Playercard[5].Card04 = Player06Card04;
            Playercard[5].Card05 = Player06Card05;

            Playercard[6].Card01 = Player07Card01;
            Playercard[6].Card02 = Player07Card02;
            Playercard[6].Card03 = Player07Card03;
            Playercard[6].Card04 = Player07Card04;
            Playercard[6].Card05 = Player07Card05;

            Playercard[7].Card01 = Player08Card01;
            Playercard[7].Card02 = Player08Card02;
            Playercard[7].Card03 = Player08Card03;
            Playercard[7].Card04 = Player08Card04;
            Playercard[7].Card05 = Player08Card05;

            // The card number in each view name always matches the CardNN property it goes to, as
            // with Player09Card05 into Card05.
            Playercard[8].Card01 = Player09Card01;
            Playercard[8].Card02 = Player09Card02;
            Playercard[8].Card03 = Player09Card03;
            Playercard[8].Card04 = Player09Card04;
            Playercard[8].Card05 = Player09Card05;

            // The last seat, 10, fills index 9.
            Playercard[9].Card01 = Player10Card01;
            Playercard[9].Card02 = Player10Card02;
            Playercard[9].Card03 = Player10Card03;
            Playercard[9].Card04 = Player10Card04;
            Playercard[9].Card05 = Player10Card05;


            // Name labels follow the same rule: seat n goes to index n-1.
            PlayerName[0] = playername01;
            PlayerName[1] = playername02;
            PlayerName[2] = playername03;
            PlayerName[3] = playername04;
            PlayerName[4] = playername05;
            PlayerName[5] = playername06;
            PlayerName[6] = playername07;
            PlayerName[7] = playername08;
            PlayerName[8] = playername09;
            PlayerName[9] = playername10;

            // Balance views follow the same seat-to-index rule.
            Playerbalance[0] = playerbalance01;
            Playerbalance[1] = playerbalance02;
            Playerbalance[2] = playerbalance03;
            Playerbalance[3] = playerbalance04;
            Playerbalance[4] = playerbalance05;
            Playerbalance[5] = playerbalance06;
            Playerbalance[6] = playerbalance07;
            Playerbalance[7] = playerbalance08;
            Playerbalance[8] = playerbalance09;
            Playerbalance[9] = playerbalance10;

            // BetIcon and BetLbl are filled separately but with the same indexes, so BetIcon[i]
            // and BetLbl[i] belong to one seat.
            BetIcon[0] = BetIcon01;
            BetIcon[1] = BetIcon02;
            BetIcon[2] = BetIcon03;
            BetIcon[3] = BetIcon04;
            BetIcon[4] = BetIcon05;
            BetIcon[5] = BetIcon06;
            BetIcon[6] = BetIcon07;
            BetIcon[7] = BetIcon08;
            BetIcon[8] = BetIcon09;
            BetIcon[9] = BetIcon10;

            BetLbl[0] = BetLbl01;
            BetLbl[1] = BetLbl02;
            BetLbl[2] = BetLbl03;
            BetLbl[3] = BetLbl04;
            BetLbl[4] = BetLbl05;
            BetLbl[5] = BetLbl06;
            BetLbl[6] = BetLbl07;
            BetLbl[7] = BetLbl08;
            BetLbl[8] = BetLbl09;
            BetLbl[9] = BetLbl10;

            // Boton takes the ButtonIcon views, again with seat n at index n-1.
            Boton[0] = ButtonIcon01;
            Boton[1] = ButtonIcon02;
            Boton[2] = ButtonIcon03;
            Boton[3] = ButtonIcon04;
            Boton[4] = ButtonIcon05;
            Boton[5] = ButtonIcon06;
            Boton[6] = ButtonIcon07;
            Boton[7] = ButtonIcon08;
            Boton[8] = ButtonIcon09;
            Boton[9] = ButtonIcon10;


            // One progress view per seat in the same order; PlayerProgress07 lands at index 6.
            ProgressPlayer[0] = PlayerProgress01;
            ProgressPlayer[1] = PlayerProgress02;
            ProgressPlayer[2] = PlayerProgress03;
            ProgressPlayer[3] = PlayerProgress04;
            ProgressPlayer[4] = PlayerProgress05;
            ProgressPlayer[5] = PlayerProgress06;
            ProgressPlayer[6] = PlayerProgress07;
            ProgressPlayer[7] = PlayerProgress08;
            ProgressPlayer[8] = PlayerProgress09;
            ProgressPlayer[9] = PlayerProgress10;

            // Only five board slots: Boardcard01 to Boardcard05 map onto indexes 0 to 4.
            Boardcard[0] = Boardcard01;
            Boardcard[1] = Boardcard02;
            Boardcard[2] = Boardcard03;
            Boardcard[3] = Boardcard04;
            Boardcard[4] = Boardcard05;

            // Pot icon and text names count from 0, so here the number in the name equals the
            // index: Poticon3 is SidePoticon[3].
            SidePoticon[0] = Poticon0;
            SidePoticon[1] = Poticon1;
            SidePoticon[2] = Poticon2;
            SidePoticon[3] = Poticon3;
            SidePoticon[4] = Poticon4;

            // SidePotTxt[i] goes with SidePoticon[i], both counting from 0.
            SidePotTxt[0] = SidePot0Txt;
            SidePotTxt[1] = SidePot1Txt;
            SidePotTxt[2] = SidePot2Txt;
            SidePotTxt[3] = SidePot3Txt;
            SidePotTxt[4] = SidePot4Txt;

            // The blank-line grouping has no effect: indexes still run from Avatar01 at 0 to
            // Avatar10 at 9.
            PlayerAvatar[0] = Avatar01;
            PlayerAvatar[1] = Avatar02;
            PlayerAvatar[2] = Avatar03;

            PlayerAvatar[3] = Avatar04;
            PlayerAvatar[4] = Avatar05;
            PlayerAvatar[5] = Avatar06;

            PlayerAvatar[6] = Avatar07;
            PlayerAvatar[7] = Avatar08;
            PlayerAvatar[8] = Avatar09;

            PlayerAvatar[9] = Avatar10;

            // Action labels finish the mapping; after this, every seat array from index 0 to 9
            // refers to a view.
            Player_Action_Lbl[0] = ActionTxt01;
            Player_Action_Lbl[1] = ActionTxt02;
            Player_Action_Lbl[2] = ActionTxt03;
            Player_Action_Lbl[3] = ActionTxt04;
            Player_Action_Lbl[4] = ActionTxt05;
            Player_Action_Lbl[5] = ActionTxt06;
            Player_Action_Lbl[6] = ActionTxt07;
            Player_Action_Lbl[7] = ActionTxt08;
            Player_Action_Lbl[8] = ActionTxt09;
            Player_Action_Lbl[9] = ActionTxt10;
        }

        /// <summary>
        /// Sets each view's AbsoluteLayout flags, then sizes the grid rows, the first grid column
        /// and the table image from ScreenHeight and ScreenWidth divided by density.
        /// </summary>
        private void format_And_Positioning_controls() {

            // With AbsoluteLayoutFlags.All, the x, y, width and height of a view's layout bounds
            // are all read as proportions of the layout, from 0 to 1, not as fixed sizes.
            AbsoluteLayout.SetLayoutFlags(PlayerBlock01, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(PlayerBlock02, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(PlayerBlock03, Xamarin.Forms.AbsoluteLayoutFlags.All);
            // The blocks are set with 09 and 10 before 04. The order has no effect, since each
            // call sets only that view's own flags.
            AbsoluteLayout.SetLayoutFlags(PlayerBlock09, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(PlayerBlock10, Xamarin.Forms.AbsoluteLayoutFlags.All);

            // These are the other five player blocks; together the two groups cover all ten.
            AbsoluteLayout.SetLayoutFlags(PlayerBlock04, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(PlayerBlock05, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(PlayerBlock07, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(PlayerBlock08, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(PlayerBlock06, Xamarin.Forms.AbsoluteLayoutFlags.All);


            // All fifty seat card views, five per seat, get proportional bounds as well.
            AbsoluteLayout.SetLayoutFlags(Player01Card01, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(Player01Card02, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(Player01Card03, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(Player01Card04, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(Player01Card05, Xamarin.Forms.AbsoluteLayoutFlags.All);

            AbsoluteLayout.SetLayoutFlags(Player02Card01, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(Player02Card02, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(Player02Card03, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(Player02Card04, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(Player02Card05, Xamarin.Forms.AbsoluteLayoutFlags.All);

            AbsoluteLayout.SetLayoutFlags(Player03Card01, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(Player03Card02, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(Player03Card03, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(Player03Card04, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(Player03Card05, Xamarin.Forms.AbsoluteLayoutFlags.All);

            AbsoluteLayout.SetLayoutFlags(Player04Card01, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(Player04Card02, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(Player04Card03, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(Player04Card04, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(Player04Card05, Xamarin.Forms.AbsoluteLayoutFlags.All);

            AbsoluteLayout.SetLayoutFlags(Player05Card01, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(Player05Card02, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(Player05Card03, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(Player05Card04, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(Player05Card05, Xamarin.Forms.AbsoluteLayoutFlags.All);

            AbsoluteLayout.SetLayoutFlags(Player06Card01, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(Player06Card02, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(Player06Card03, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(Player06Card04, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(Player06Card05, Xamarin.Forms.AbsoluteLayoutFlags.All);

            AbsoluteLayout.SetLayoutFlags(Player07Card01, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(Player07Card02, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(Player07Card03, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(Player07Card04, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(Player07Card05, Xamarin.Forms.AbsoluteLayoutFlags.All);

            AbsoluteLayout.SetLayoutFlags(Player08Card01, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(Player08Card02, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(Player08Card03, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(Player08Card04, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(Player08Card05, Xamarin.Forms.AbsoluteLayoutFlags.All);

            AbsoluteLayout.SetLayoutFlags(Player09Card01, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(Player09Card02, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(Player09Card03, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(Player09Card04, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(Player09Card05, Xamarin.Forms.AbsoluteLayoutFlags.All);

            // Seat 10's cards complete the fifty. A card view left out here would keep its default
            // absolute bounds.
            AbsoluteLayout.SetLayoutFlags(Player10Card01, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(Player10Card02, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(Player10Card03, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(Player10Card04, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(Player10Card05, Xamarin.Forms.AbsoluteLayoutFlags.All);

            // Only the table image uses PositionProportional. Its x and y are proportions, but its
            // width and height are fixed sizes, which SetLayoutBounds sets from the screen at the
            // end of this method.
            AbsoluteLayout.SetLayoutFlags(PokerTableImg, Xamarin.Forms.AbsoluteLayoutFlags.PositionProportional);

            //board card

            AbsoluteLayout.SetLayoutFlags(Boardcard01, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(Boardcard02, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(Boardcard03, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(Boardcard04, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(Boardcard05, Xamarin.Forms.AbsoluteLayoutFlags.All);


            // The button-and-bet blocks, one per seat, scale with the layout like the seat blocks.
            AbsoluteLayout.SetLayoutFlags(PlayerBtnAndBetBlock01, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(PlayerBtnAndBetBlock02, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(PlayerBtnAndBetBlock03, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(PlayerBtnAndBetBlock04, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(PlayerBtnAndBetBlock05, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(PlayerBtnAndBetBlock06, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(PlayerBtnAndBetBlock07, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(PlayerBtnAndBetBlock08, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(PlayerBtnAndBetBlock09, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(PlayerBtnAndBetBlock10, Xamarin.Forms.AbsoluteLayoutFlags.All);


            // The pot icons, pot texts and the pot labels below all scale with the layout.
            AbsoluteLayout.SetLayoutFlags(Poticon0, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(Poticon1, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(Poticon2, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(Poticon3, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(Poticon4, Xamarin.Forms.AbsoluteLayoutFlags.All);

            AbsoluteLayout.SetLayoutFlags(SidePot0Txt, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(SidePot1Txt, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(SidePot2Txt, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(SidePot3Txt, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(SidePot4Txt, Xamarin.Forms.AbsoluteLayoutFlags.All);


            // PotLbl and the total pot label and text are proportional too.
            AbsoluteLayout.SetLayoutFlags(PotLbl, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(TotalPotLbl, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(TotalPotTxt, Xamarin.Forms.AbsoluteLayoutFlags.All);

            // The back button, the wait checkbox, and the frames for funds, avatar, last hand and
            // chat also scale, so they keep their relative place on any screen.
            AbsoluteLayout.SetLayoutFlags(ImBackBtn, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(WaitForBigChk, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(AddFoundsFrm, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(AvatarFrm, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(LastHandfrm, Xamarin.Forms.AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutFlags(ChattFrm, Xamarin.Forms.AbsoluteLayoutFlags.All);


            // Above the threshold, the three rows get fixed heights of 50, 675 and 120, which is
            // 845 in all. At or below it, they take 6.65%, 79.0764% and about 14.19% of
            // ScreenHeight / density. Example: ScreenHeight 1600 and density 2 give 800, so the
            // rows are 53.2, about 632.61 and about 113.51.
            if ((Global_Variables.ScreenHeight / Global_Variables.density) > 845.7142857142857)
            {
                TableGrid01.RowDefinitions[0].Height = 50;
                TableGrid01.RowDefinitions[1].Height = 675;
                TableGrid01.RowDefinitions[2].Height = 120;

            }
            else
            {
                /* Grid */

                TableGrid01.RowDefinitions[0].Height = (Global_Variables.ScreenHeight / Global_Variables.density) * 6.65 / 100;
                TableGrid01.RowDefinitions[1].Height = (Global_Variables.ScreenHeight / Global_Variables.density) * 79.0764 / 100;
                // The three shares add up to about 99.92%, so the rows take slightly less than the
                // full height.
                TableGrid01.RowDefinitions[2].Height = (Global_Variables.ScreenHeight / Global_Variables.density) * 14.18918918918919 / 100;

            }

            /* /Grid */

            double TableWidth_Ltx;

            // The first column is fixed at 405 above the threshold. Otherwise it is 98.4375% of
            // ScreenWidth / density, and the same value is kept in TableWidth_Ltx for the table
            // image. Example: ScreenWidth 720 and density 2 give 360, so the width is 354.375.
            if ((Global_Variables.ScreenWidth / Global_Variables.density) > 411.428571428571)
            {

                // TableWidth_Ltx is 405 here as well, so the image width always equals the first
                // column's width.
                TableGrid01.ColumnDefinitions[0].Width = 405;
                TableWidth_Ltx = 405;

            }
            else
            {

                TableGrid01.ColumnDefinitions[0].Width = (Global_Variables.ScreenWidth / Global_Variables.density) * 98.4375000000001 / 100;

                TableWidth_Ltx = (Global_Variables.ScreenWidth / Global_Variables.density) * 98.4375000000001 / 100;

            }

            // The table height is taken from ScreenHeight / density in every case, with no fixed
            // value for tall screens; 800 gives about 638.51.
            double NlhtableHeight_Ltx = ((Global_Variables.ScreenHeight / Global_Variables.density) * 79.8141891891892 / 100);

            // Centered at 0.5, 0.5 as proportions, with the width and height in fixed units, which
            // matches PositionProportional.
            AbsoluteLayout.SetLayoutBounds(PokerTableImg, new Rectangle(0.5, 0.5, TableWidth_Ltx, NlhtableHeight_Ltx));
        }
    }
}
