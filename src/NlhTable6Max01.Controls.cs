/*
 * Binds the page's named XAML elements into per-seat arrays so the rest of the table code can
 * address each seat by index instead of by element name, and toggles the page's option buttons.
 * create_Control_Array first fills Playercard with ten fresh holders, then looks up each seat
 * control by name and stores it at the index one below the name's two-digit suffix, skipping names
 * the layout does not declare. The five board cards, pot icons and pot labels are copied straight
 * from page members rather than looked up. DisableOptions and EnableOptions queue their button
 * changes onto the UI thread.
 */
using Syncfusion.XForms.Chat;
using Syncfusion.XForms.ProgressBar;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace DaldeLia
{
    //**********FUNCTIONS THAT CREATE CONTROL ARRAYS ON LAYOUT FIRST LOAD *************

    //**********CREATE CONTROL ARRAYS****************************
    public partial class NlhTable6Max01 : ContentPage
    {

        /// <summary>
        /// Fills every per-seat control array from the current layout and should run once the
        /// page's XAML is loaded, before any code reads these arrays. Each seat block follows one
        /// pattern: "XxxNN" goes to index NN-1, so "PlayerBlock03" lands in PlayerBloc[2]. The
        /// loops and indices are fixed at ten seats and five board and pot slots, so every array
        /// must be at least that long or the first out-of-range write throws.
        /// </summary>
        private void create_Control_Array(int Max_Players_Qty)
        {

            // Always creates ten holders, one per possible seat, whatever the argument passed in.
            // This has to happen before the card image assignments below, which write into
            // Playercard[i].CardNN and would throw a NullReferenceException on an empty slot.
            for (int i = 0; i < 10; i++)
            {
                // Each call replaces any holder already in the slot, so running this method again
                // drops image references stored in earlier holders until the lookups below fill
                // them in again.
                Playercard[i] = new Playercards_cls();
            }

            // FindByName returns an object, or null when the layout has no element with that name.
            // The check matters because a null result leaves the slot untouched rather than
            // overwriting it, so a layout with fewer than ten seats loads without error and the
            // missing seats keep whatever the arrays held before. If an element with the name
            // exists but has another type, the explicit cast throws InvalidCastException.
            if (this.FindByName("PlayerBlock01") != null)
            PlayerBloc[0] = (StackLayout)this.FindByName("PlayerBlock01");

            if (this.FindByName("PlayerBlock02") != null)
            PlayerBloc[1] = (StackLayout)this.FindByName("PlayerBlock02");

            if (this.FindByName("PlayerBlock03") != null)
            PlayerBloc[2] = (StackLayout)this.FindByName("PlayerBlock03");

            if (this.FindByName("PlayerBlock04") != null)
            PlayerBloc[3] = (StackLayout)this.FindByName("PlayerBlock04");

            if (this.FindByName("PlayerBlock05") != null)
            PlayerBloc[4] = (StackLayout)this.FindByName("PlayerBlock05");

            if (this.FindByName("PlayerBlock06") != null)
            PlayerBloc[5] = (StackLayout)this.FindByName("PlayerBlock06");

            if (this.FindByName("PlayerBlock07") != null)
            PlayerBloc[6] = (StackLayout)this.FindByName("PlayerBlock07");

            if (this.FindByName("PlayerBlock08") != null)
            PlayerBloc[7] = (StackLayout)this.FindByName("PlayerBlock08");

            if (this.FindByName("PlayerBlock09") != null)
            PlayerBloc[8] = (StackLayout)this.FindByName("PlayerBlock09");

            if (this.FindByName("PlayerBlock10") != null)
            PlayerBloc[9] = (StackLayout)this.FindByName("PlayerBlock10");

            //PLAYER 1

            if (this.FindByName("Player01Card01") != null)
            Playercard[0].Card01 = (Image)this.FindByName("Player01Card01");

            // Each seat holds up to five card images, Card01 through Card05. A name that is
            // missing from the layout leaves that CardNN property of the holder unset.
            if (this.FindByName("Player01Card02") != null)
            Playercard[0].Card02 = (Image)this.FindByName("Player01Card02");

            if (this.FindByName("Player01Card03") != null)
            Playercard[0].Card03 = (Image)this.FindByName("Player01Card03");

            if (this.FindByName("Player01Card04") != null)
            Playercard[0].Card04 = (Image)this.FindByName("Player01Card04");

            if (this.FindByName("Player01Card05") != null)
            Playercard[0].Card05 = (Image)this.FindByName("Player01Card05");


            //PLAYER 2

            if (this.FindByName("Player02Card01") != null)
            Playercard[1].Card01 = (Image)this.FindByName("Player02Card01");

            // The second seat maps to Playercard[1]. Its image names follow the same two-digit
            // pattern, "Player02CardNN".
            if (this.FindByName("Player02Card02") != null)
            Playercard[1].Card02 = (Image)this.FindByName("Player02Card02");

            if (this.FindByName("Player02Card03") != null)
            Playercard[1].Card03 = (Image)this.FindByName("Player02Card03");

            if (this.FindByName("Player02Card04") != null)
            Playercard[1].Card04 = (Image)this.FindByName("Player02Card04");

            if (this.FindByName("Player02Card05") != null)
            Playercard[1].Card05 = (Image)this.FindByName("Player02Card05");

            //PLAYER 3

            if (this.FindByName("Player03Card01") != null)
            Playercard[2].Card01 = (Image)this.FindByName("Player03Card01");

            if (this.FindByName("Player03Card02") != null)
            Playercard[2].Card02 = (Image)this.FindByName("Player03Card02");

            if (this.FindByName("Player03Card03") != null)
            Playercard[2].Card03 = (Image)this.FindByName("Player03Card03");

            if (this.FindByName("Player03Card04") != null)
            Playercard[2].Card04 = (Image)this.FindByName("Player03Card04");

            if (this.FindByName("Player03Card05") != null)
            Playercard[2].Card05 = (Image)this.FindByName("Player03Card05");

            //PLAYER 4

            if (this.FindByName("Player04Card01") != null)
            Playercard[3].Card01 = (Image)this.FindByName("Player04Card01");

            if (this.FindByName("Player04Card02") != null)
            Playercard[3].Card02 = (Image)this.FindByName("Player04Card02");

            if (this.FindByName("Player04Card03") != null)
            Playercard[3].Card03 = (Image)this.FindByName("Player04Card03");

            if (this.FindByName("Player04Card04") != null)
            Playercard[3].Card04 = (Image)this.FindByName("Player04Card04");

            if (this.FindByName("Player04Card05") != null)
            Playercard[3].Card05 = (Image)this.FindByName("Player04Card05");

            //PLAYER 5


            if (this.FindByName("Player05Card01") != null)
            Playercard[4].Card01 = (Image)this.FindByName("Player05Card01");

            if (this.FindByName("Player05Card02") != null)
            Playercard[4].Card02 = (Image)this.FindByName("Player05Card02");

            if (this.FindByName("Player05Card03") != null)
            Playercard[4].Card03 = (Image)this.FindByName("Player05Card03");

            if (this.FindByName("Player05Card04") != null)
            Playercard[4].Card04 = (Image)this.FindByName("Player05Card04");

            if (this.FindByName("Player05Card05") != null)
            Playercard[4].Card05 = (Image)this.FindByName("Player05Card05");

            //PLAYER 6


            if (this.FindByName("Player06Card01") != null)
            Playercard[5].Card01 = (Image)this.FindByName("Player06Card01");

            if (this.FindByName("Player06Card02") != null)
            Playercard[5].Card02 = (Image)this.FindByName("Player06Card02");

            if (this.FindByName("Player06Card03") != null)
            Playercard[5].Card03 = (Image)this.FindByName("Player06Card03");

            if (this.FindByName("Player06Card04") != null)
            Playercard[5].Card04 = (Image)this.FindByName("Player06Card04");

            if (this.FindByName("Player06Card05") != null)
            Playercard[5].Card05 = (Image)this.FindByName("Player06Card05");

            //PLAYER 7


            if (this.FindByName("Player07Card01") != null)
            Playercard[6].Card01 = (Image)this.FindByName("Player07Card01");

            if (this.FindByName("Player07Card02") != null)
            Playercard[6].Card02 = (Image)this.FindByName("Player07Card02");

            if (this.FindByName("Player07Card03") != null)
            Playercard[6].Card03 = (Image)this.FindByName("Player07Card03");

            if (this.FindByName("Player07Card04") != null)
            Playercard[6].Card04 = (Image)this.FindByName("Player07Card04");

            if (this.FindByName("Player07Card05") != null)
            Playercard[6].Card05 = (Image)this.FindByName("Player07Card05");

            //PLAYER 8


            if (this.FindByName("Player08Card01") != null)
            Playercard[7].Card01 = (Image)this.FindByName("Player08Card01");

            if (this.FindByName("Player08Card02") != null)
            Playercard[7].Card02 = (Image)this.FindByName("Player08Card02");

            if (this.FindByName("Player08Card03") != null)
            Playercard[7].Card03 = (Image)this.FindByName("Player08Card03");

            if (this.FindByName("Player08Card04") != null)
            Playercard[7].Card04 = (Image)this.FindByName("Player08Card04");

            if (this.FindByName("Player08Card05") != null)
            Playercard[7].Card05 = (Image)this.FindByName("Player08Card05");

            //PLAYER 9


            if (this.FindByName("Player09Card01") != null)
            Playercard[8].Card01 = (Image)this.FindByName("Player09Card01");

            if (this.FindByName("Player09Card02") != null)
            Playercard[8].Card02 = (Image)this.FindByName("Player09Card02");

            if (this.FindByName("Player09Card03") != null)
            Playercard[8].Card03 = (Image)this.FindByName("Player09Card03");

            if (this.FindByName("Player09Card04") != null)
            Playercard[8].Card04 = (Image)this.FindByName("Player09Card04");

            if (this.FindByName("Player09Card05") != null)
            Playercard[8].Card05 = (Image)this.FindByName("Player09Card05");

            //PLAYER 10


            if (this.FindByName("Player010Card01") != null)
            Playercard[9].Card01 = (Image)this.FindByName("Player010Card01");

            // The tenth seat's image names use the form "Player010CardNN", not "Player10CardNN",
            // so only layout elements named exactly that way are bound to Playercard[9].
            if (this.FindByName("Player010Card02") != null)
            Playercard[9].Card02 = (Image)this.FindByName("Player010Card02");

            if (this.FindByName("Player010Card03") != null)
            Playercard[9].Card03 = (Image)this.FindByName("Player010Card03");

            if (this.FindByName("Player010Card04") != null)
            Playercard[9].Card04 = (Image)this.FindByName("Player010Card04");

            if (this.FindByName("Player010Card05") != null)
            Playercard[9].Card05 = (Image)this.FindByName("Player010Card05");

            //PLAYER NAMES

            if (this.FindByName("playername01") != null)
            PlayerName[0] = (Label)this.FindByName("playername01");

            // Name labels use the lowercase prefix "playername", so the case has to match the
            // element names in the layout exactly. "playername10" goes to PlayerName[9].
            if (this.FindByName("playername02") != null)
            PlayerName[1] = (Label)this.FindByName("playername02");

            if (this.FindByName("playername03") != null)
            PlayerName[2] = (Label)this.FindByName("playername03");

            if (this.FindByName("playername04") != null)
            PlayerName[3] = (Label)this.FindByName("playername04");

            if (this.FindByName("playername05") != null)
            PlayerName[4] = (Label)this.FindByName("playername05");

            if (this.FindByName("playername06") != null)
            PlayerName[5] = (Label)this.FindByName("playername06");

            if (this.FindByName("playername07") != null)
            PlayerName[6] = (Label)this.FindByName("playername07");

            if (this.FindByName("playername08") != null)
            PlayerName[7] = (Label)this.FindByName("playername08");

            if (this.FindByName("playername09") != null)
            PlayerName[8] = (Label)this.FindByName("playername09");

            if (this.FindByName("playername10") != null)
            PlayerName[9] = (Label)this.FindByName("playername10");

            //PLAYER BALANCE

            if (this.FindByName("playerbalance01") != null)
            Playerbalance[0] = (Label)this.FindByName("playerbalance01");

            // Balance labels for each seat. For example, "playerbalance05" is stored in
            // Playerbalance[4].
            if (this.FindByName("playerbalance02") != null)
            Playerbalance[1] = (Label)this.FindByName("playerbalance02");

            if (this.FindByName("playerbalance03") != null)
            Playerbalance[2] = (Label)this.FindByName("playerbalance03");

            if (this.FindByName("playerbalance04") != null)
            Playerbalance[3] = (Label)this.FindByName("playerbalance04");

            if (this.FindByName("playerbalance05") != null)
            Playerbalance[4] = (Label)this.FindByName("playerbalance05");

            if (this.FindByName("playerbalance06") != null)
            Playerbalance[5] = (Label)this.FindByName("playerbalance06");

            if (this.FindByName("playerbalance07") != null)
            Playerbalance[6] = (Label)this.FindByName("playerbalance07");

            if (this.FindByName("playerbalance08") != null)
            Playerbalance[7] = (Label)this.FindByName("playerbalance08");

            if (this.FindByName("playerbalance09") != null)
            Playerbalance[8] = (Label)this.FindByName("playerbalance09");

            if (this.FindByName("playerbalance10") != null)
            Playerbalance[9] = (Label)this.FindByName("playerbalance10");

            //PLAYER BET ICON

            if (this.FindByName("BetIcon01") != null)
            BetIcon[0] = (Image)this.FindByName("BetIcon01");

            // The per-seat bet icons are Image elements, while the bet amounts sit in separate
            // Label elements bound just below. The two arrays share the same seat index.
            if (this.FindByName("BetIcon02") != null)
            BetIcon[1] = (Image)this.FindByName("BetIcon02");

            if (this.FindByName("BetIcon03") != null)
            BetIcon[2] = (Image)this.FindByName("BetIcon03");

            if (this.FindByName("BetIcon04") != null)
            BetIcon[3] = (Image)this.FindByName("BetIcon04");

            if (this.FindByName("BetIcon05") != null)
            BetIcon[4] = (Image)this.FindByName("BetIcon05");

            if (this.FindByName("BetIcon06") != null)
            BetIcon[5] = (Image)this.FindByName("BetIcon06");

            if (this.FindByName("BetIcon07") != null)
            BetIcon[6] = (Image)this.FindByName("BetIcon07");

            if (this.FindByName("BetIcon08") != null)
            BetIcon[7] = (Image)this.FindByName("BetIcon08");

            if (this.FindByName("BetIcon09") != null)
            BetIcon[8] = (Image)this.FindByName("BetIcon09");

            if (this.FindByName("BetIcon10") != null)
            BetIcon[9] = (Image)this.FindByName("BetIcon10");

            //PLAYER BET LABEL

            if (this.FindByName("BetLbl01") != null)
            BetLbl[0] = (Label)this.FindByName("BetLbl01");

            // The per-seat bet labels use the same index as BetIcon, so BetIcon[k] and BetLbl[k]
            // always describe the same seat.
            if (this.FindByName("BetLbl02") != null)
            BetLbl[1] = (Label)this.FindByName("BetLbl02");

            if (this.FindByName("BetLbl03") != null)
            BetLbl[2] = (Label)this.FindByName("BetLbl03");

            if (this.FindByName("BetLbl04") != null)
            BetLbl[3] = (Label)this.FindByName("BetLbl04");

            if (this.FindByName("BetLbl05") != null)
            BetLbl[4] = (Label)this.FindByName("BetLbl05");

            if (this.FindByName("BetLbl06") != null)
            BetLbl[5] = (Label)this.FindByName("BetLbl06");

            if (this.FindByName("BetLbl07") != null)
            BetLbl[6] = (Label)this.FindByName("BetLbl07");

            if (this.FindByName("BetLbl08") != null)
            BetLbl[7] = (Label)this.FindByName("BetLbl08");

            if (this.FindByName("BetLbl09") != null)
            BetLbl[8] = (Label)this.FindByName("BetLbl09");

            if (this.FindByName("BetLbl10") != null)
            BetLbl[9] = (Label)this.FindByName("BetLbl10");

            //BUTTON ICON

            if (this.FindByName("ButtonIcon01") != null)
            Boton[0] = (Image)this.FindByName("ButtonIcon01");

            // Button icons are looked up under "ButtonIconNN" and stored in the Boton array. As
            // with the other blocks, a missing name leaves its slot unchanged.
            if (this.FindByName("ButtonIcon02") != null)
            Boton[1] = (Image)this.FindByName("ButtonIcon02");

            if (this.FindByName("ButtonIcon03") != null)
            Boton[2] = (Image)this.FindByName("ButtonIcon03");

            if (this.FindByName("ButtonIcon04") != null)
            Boton[3] = (Image)this.FindByName("ButtonIcon04");

            if (this.FindByName("ButtonIcon05") != null)
            Boton[4] = (Image)this.FindByName("ButtonIcon05");

            if (this.FindByName("ButtonIcon06") != null)
            Boton[5] = (Image)this.FindByName("ButtonIcon06");

            if (this.FindByName("ButtonIcon07") != null)
            Boton[6] = (Image)this.FindByName("ButtonIcon07");

            if (this.FindByName("ButtonIcon08") != null)
            Boton[7] = (Image)this.FindByName("ButtonIcon08");

            if (this.FindByName("ButtonIcon09") != null)
            Boton[8] = (Image)this.FindByName("ButtonIcon09");

            if (this.FindByName("ButtonIcon10") != null)
            Boton[9] = (Image)this.FindByName("ButtonIcon10");

            //PLAYER PROGRESS BAR

            if (this.FindByName("PlayerProgress01") != null)
            ProgressPlayer[0] = (SfLinearProgressBar)this.FindByName("PlayerProgress01");

            // The per-seat progress bars are Syncfusion SfLinearProgressBar controls, so the named
            // element must be of that type or the cast throws.
            if (this.FindByName("PlayerProgress02") != null)
            ProgressPlayer[1] = (SfLinearProgressBar)this.FindByName("PlayerProgress02");

            if (this.FindByName("PlayerProgress03") != null)
            ProgressPlayer[2] = (SfLinearProgressBar)this.FindByName("PlayerProgress03");

            if (this.FindByName("PlayerProgress04") != null)
            ProgressPlayer[3] = (SfLinearProgressBar)this.FindByName("PlayerProgress04");

            if (this.FindByName("PlayerProgress05") != null)
            ProgressPlayer[4] = (SfLinearProgressBar)this.FindByName("PlayerProgress05");

            if (this.FindByName("PlayerProgress06") != null)
            ProgressPlayer[5] = (SfLinearProgressBar)this.FindByName("PlayerProgress06");

            if (this.FindByName("PlayerProgress07") != null)
            ProgressPlayer[6] = (SfLinearProgressBar)this.FindByName("PlayerProgress07");

            if (this.FindByName("PlayerProgress08") != null)
            ProgressPlayer[7] = (SfLinearProgressBar)this.FindByName("PlayerProgress08");

            if (this.FindByName("PlayerProgress09") != null)
            ProgressPlayer[8] = (SfLinearProgressBar)this.FindByName("PlayerProgress09");

            if (this.FindByName("PlayerProgress10") != null)
            ProgressPlayer[9] = (SfLinearProgressBar)this.FindByName("PlayerProgress10");

            //PLAYER ACTIVE CARD ON TABLE
            if (this.FindByName("PlyActiveCard01") != null)
            PlyActiveCard[0] = (Image)this.FindByName("PlyActiveCard01");

            // The per-seat active-card images are bound separately from the five card images held
            // in each Playercard holder.
            if (this.FindByName("PlyActiveCard02") != null)
            PlyActiveCard[1] = (Image)this.FindByName("PlyActiveCard02");

            if (this.FindByName("PlyActiveCard03") != null)
            PlyActiveCard[2] = (Image)this.FindByName("PlyActiveCard03");

            if (this.FindByName("PlyActiveCard04") != null)
            PlyActiveCard[3] = (Image)this.FindByName("PlyActiveCard04");

            if (this.FindByName("PlyActiveCard05") != null)
            PlyActiveCard[4] = (Image)this.FindByName("PlyActiveCard05");

            if (this.FindByName("PlyActiveCard06") != null)
            PlyActiveCard[5] = (Image)this.FindByName("PlyActiveCard06");

            if (this.FindByName("PlyActiveCard07") != null)
            PlyActiveCard[6] = (Image)this.FindByName("PlyActiveCard07");

            if (this.FindByName("PlyActiveCard08") != null)
            PlyActiveCard[7] = (Image)this.FindByName("PlyActiveCard08");

            if (this.FindByName("PlyActiveCard09") != null)
            PlyActiveCard[8] = (Image)this.FindByName("PlyActiveCard09");

            if (this.FindByName("PlyActiveCard10") != null)
            PlyActiveCard[9] = (Image)this.FindByName("PlyActiveCard10");

            //CENTER BOARD CARDS
            Boardcard[0] = Boardcard01;
            // Unlike the seat blocks, the board card, pot icon and pot label entries are assigned
            // directly from page members with no lookup or null check, so each slot receives
            // whatever those members hold when this runs. The five board cards occupy indices 0 to
            // 4 in order.
            Boardcard[1] = Boardcard02;
            Boardcard[2] = Boardcard03;
            Boardcard[3] = Boardcard04;
            Boardcard[4] = Boardcard05;

            //CENTER POT ICONS
            SidePoticon[0] = Poticon0;
            // Pot icons keep their zero-based member suffix, so Poticon0 goes to SidePoticon[0]
            // and Poticon4 to SidePoticon[4], with no offset by one.
            SidePoticon[1] = Poticon1;
            SidePoticon[2] = Poticon2;
            SidePoticon[3] = Poticon3;
            SidePoticon[4] = Poticon4;

            //POT LABELS
            SidePotTxt[0] = SidePot0Txt;
            // Pot labels follow the same zero-based mapping, SidePot0Txt to SidePotTxt[0], so
            // SidePoticon[k] and SidePotTxt[k] refer to the same pot.
            SidePotTxt[1] = SidePot1Txt;
            SidePotTxt[2] = SidePot2Txt;
            SidePotTxt[3] = SidePot3Txt;
            SidePotTxt[4] = SidePot4Txt;

            //PlAYER AVATARS
            if (this.FindByName("Avatar01") != null)
            PlayerAvatar[0] = (Syncfusion.XForms.AvatarView.SfAvatarView)this.FindByName("Avatar01");

            // Avatars are cast to the fully qualified Syncfusion SfAvatarView type. "Avatar07",
            // for example, is stored in PlayerAvatar[6].
            if (this.FindByName("Avatar02") != null)
            PlayerAvatar[1] = (Syncfusion.XForms.AvatarView.SfAvatarView)this.FindByName("Avatar02");

            if (this.FindByName("Avatar03") != null)
            PlayerAvatar[2] = (Syncfusion.XForms.AvatarView.SfAvatarView)this.FindByName("Avatar03");

            if (this.FindByName("Avatar04") != null)
            PlayerAvatar[3] = (Syncfusion.XForms.AvatarView.SfAvatarView)this.FindByName("Avatar04");

            if (this.FindByName("Avatar05") != null)
            PlayerAvatar[4] = (Syncfusion.XForms.AvatarView.SfAvatarView)this.FindByName("Avatar05");

            if (this.FindByName("Avatar06") != null)
            PlayerAvatar[5] = (Syncfusion.XForms.AvatarView.SfAvatarView)this.FindByName("Avatar06");

            if (this.FindByName("Avatar07") != null)
            PlayerAvatar[6] = (Syncfusion.XForms.AvatarView.SfAvatarView)this.FindByName("Avatar07");

            if (this.FindByName("Avatar08") != null)
            PlayerAvatar[7] = (Syncfusion.XForms.AvatarView.SfAvatarView)this.FindByName("Avatar08");

            if (this.FindByName("Avatar09") != null)
            PlayerAvatar[8] = (Syncfusion.XForms.AvatarView.SfAvatarView)this.FindByName("Avatar09");

            if (this.FindByName("Avatar10") != null)
            PlayerAvatar[9] = (Syncfusion.XForms.AvatarView.SfAvatarView)this.FindByName("Avatar10");

            //PlAYER ACTION LABLES
            if (this.FindByName("ActionTxt01") != null)
            Player_Action_Lbl[0] = (Label)this.FindByName("ActionTxt01");

            // The per-seat action text labels go into Player_Action_Lbl, indexed like the other
            // seat arrays.
            if (this.FindByName("ActionTxt02") != null)
            Player_Action_Lbl[1] = (Label)this.FindByName("ActionTxt02");

            if (this.FindByName("ActionTxt03") != null)
            Player_Action_Lbl[2] = (Label)this.FindByName("ActionTxt03");

            if (this.FindByName("ActionTxt04") != null)
            Player_Action_Lbl[3] = (Label)this.FindByName("ActionTxt04");

            if (this.FindByName("ActionTxt05") != null)
            Player_Action_Lbl[4] = (Label)this.FindByName("ActionTxt05");

            if (this.FindByName("ActionTxt06") != null)
            Player_Action_Lbl[5] = (Label)this.FindByName("ActionTxt06");

            if (this.FindByName("ActionTxt07") != null)
            Player_Action_Lbl[6] = (Label)this.FindByName("ActionTxt07");

            if (this.FindByName("ActionTxt08") != null)
            Player_Action_Lbl[7] = (Label)this.FindByName("ActionTxt08");

            if (this.FindByName("ActionTxt09") != null)
            Player_Action_Lbl[8] = (Label)this.FindByName("ActionTxt09");

            if (this.FindByName("ActionTxt10") != null)
            Player_Action_Lbl[9] = (Label)this.FindByName("ActionTxt10");

            //AVAILABLE SEATS
            if(this.FindByName("EntrarBtn01") != null)
                EntrarObj[0] = (Syncfusion.XForms.Buttons.SfButton)this.FindByName("EntrarBtn01");

            // The seat entry buttons are Syncfusion SfButton controls. A seat whose "EntrarBtnNN"
            // is absent from the layout leaves EntrarObj at that index unchanged.
            if (this.FindByName("EntrarBtn02") != null)
                EntrarObj[1] = (Syncfusion.XForms.Buttons.SfButton)this.FindByName("EntrarBtn02");

            if (this.FindByName("EntrarBtn03") != null)
                EntrarObj[2] = (Syncfusion.XForms.Buttons.SfButton)this.FindByName("EntrarBtn03");

            if (this.FindByName("EntrarBtn04") != null)
                EntrarObj[3] = (Syncfusion.XForms.Buttons.SfButton)this.FindByName("EntrarBtn04");

            if (this.FindByName("EntrarBtn05") != null)
                EntrarObj[4] = (Syncfusion.XForms.Buttons.SfButton)this.FindByName("EntrarBtn05");

            if (this.FindByName("EntrarBtn06") != null)
                EntrarObj[5] = (Syncfusion.XForms.Buttons.SfButton)this.FindByName("EntrarBtn06");

            if (this.FindByName("EntrarBtn07") != null)
                EntrarObj[6] = (Syncfusion.XForms.Buttons.SfButton)this.FindByName("EntrarBtn07");

            if (this.FindByName("EntrarBtn08") != null)
                EntrarObj[7] = (Syncfusion.XForms.Buttons.SfButton)this.FindByName("EntrarBtn08");

            if (this.FindByName("EntrarBtn09") != null)
                EntrarObj[8] = (Syncfusion.XForms.Buttons.SfButton)this.FindByName("EntrarBtn09");

            if (this.FindByName("EntrarBtn10") != null)
                EntrarObj[9] = (Syncfusion.XForms.Buttons.SfButton)this.FindByName("EntrarBtn10");

        }
        //**********END OF CREATE CONTROL ARRAYS****************************


        //**********GENERAL PURPOSE OPERATION METHODS *************
        private void DisableOptions()

        {

            // Control properties must be changed on the UI thread, so the changes are queued
            // there. That lets this method be called from background work, but it returns before
            // the buttons are actually disabled. Code that runs right after the call cannot assume
            // the new state is already applied.
            Device.BeginInvokeOnMainThread(() =>
            {
                // Only these five option buttons are switched off. HomeBtn is not touched here, so
                // it keeps its current enabled state.
                FondosBtn.IsEnabled = false;

                CashBtn.IsEnabled = false;

                AvatarBtn.IsEnabled = false;

                LastHandBtn.IsEnabled = false;

                ChatBtn.IsEnabled = false;

            });
        }

        /// <summary>
        /// Turns the option buttons back on, covering the five that DisableOptions switches off
        /// plus HomeBtn.
        /// </summary>
        private void EnableOptions()
        {

            // The change is queued on the UI thread just as in DisableOptions. Queued actions run
            // in the order they were posted, so a disable followed by an enable ends with the
            // buttons enabled.
            Device.BeginInvokeOnMainThread(() =>
            {
                FondosBtn.IsEnabled = true;

                CashBtn.IsEnabled = true;

                // HomeBtn is set to enabled here even though DisableOptions never disables it.
                // Calling this method therefore also forces HomeBtn on if other code turned it
                // off.
                HomeBtn.IsEnabled = true;

                AvatarBtn.IsEnabled = true;

                LastHandBtn.IsEnabled = true;

                ChatBtn.IsEnabled = true;

            });
        }

        //**********END OF GENERAL PURPOSE OPERATION METHODS *************

    }
    //**********END OF FUNCTIONS THAT CREATE CONTROL ARRAYS ON LAYOUT FIRST LOAD *************

}
