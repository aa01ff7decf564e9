#pragma warning disable 1591

#pragma warning disable 1591

namespace DaldeLia {


	/// <summary>
	///  Clase parcial de NlhTable6Max04
	/// </summary>
	[global::Xamarin.Forms.Xaml.XamlCompilation(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
	[global::Xamarin.Forms.Xaml.XamlFilePath("NlhTable6Max04.xaml")]
    public partial class NlhTable6Max04 : global::Xamarin.Forms.ContentPage {
        
        
        /// <summary>
        /// Takes no arguments and returns nothing; its whole effect falls on this instance, which
        /// gets its content from the XAML and then has the fields below filled from that content.
        /// The order of the two phases is the only ordering this method needs.
        /// </summary>
        private void __InitComponentRuntime() {
            // Must run before any lookup: FindByName searches the name scope that loading the XAML
            // sets up, so none of the names below exist until this call has built the tree. The
            // typeof argument, not the runtime type of this, chooses which XAML resource is
            // loaded.
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(NlhTable6Max04));
            // Each lookup is by string at runtime and casts the result to the stated type. The
            // string must match an x:Name in NlhTable6Max04.xaml, and the element there must be of
            // that type or derive from it, and the compiler checks neither. MainScreen is bound as
            // a Grid.
            this.MainScreen = this.FindByName<global::Xamarin.Forms.Grid>("MainScreen");
            this.Img01 = this.FindByName<global::Xamarin.Forms.Image>("Img01");
            // Seat 04's controls come first. Every seat binds the same pattern: an EntrarBtn
            // SfButton, a PlayerBlock Grid, an SfAvatarView, an ActionTxt label, a PlyActiveCard
            // image, a Frame, a PlaNamStackLay StackLayout, lowercase playername and playerbalance
            // labels, an SfLinearProgressBar, ButtonIcon and BetIcon images, a BetLbl label and
            // five card images. The two-digit suffix on each name is the only thing that ties a
            // control to its seat.
            this.EntrarBtn04 = this.FindByName<global::Syncfusion.XForms.Buttons.SfButton>("EntrarBtn04");
            this.PlayerBlock04 = this.FindByName<global::Xamarin.Forms.Grid>("PlayerBlock04");
            this.Avatar04 = this.FindByName<global::Syncfusion.XForms.AvatarView.SfAvatarView>("Avatar04");
            this.ActionTxt04 = this.FindByName<global::Xamarin.Forms.Label>("ActionTxt04");
            this.PlyActiveCard04 = this.FindByName<global::Xamarin.Forms.Image>("PlyActiveCard04");
            this.Player04Frm = this.FindByName<global::Xamarin.Forms.Frame>("Player04Frm");
            this.PlaNamStackLay04 = this.FindByName<global::Xamarin.Forms.StackLayout>("PlaNamStackLay04");
            this.playername04 = this.FindByName<global::Xamarin.Forms.Label>("playername04");
            this.playerbalance04 = this.FindByName<global::Xamarin.Forms.Label>("playerbalance04");
            this.PlayerProgress04 = this.FindByName<global::Syncfusion.XForms.ProgressBar.SfLinearProgressBar>("PlayerProgress04");
            this.ButtonIcon04 = this.FindByName<global::Xamarin.Forms.Image>("ButtonIcon04");
            this.BetIcon04 = this.FindByName<global::Xamarin.Forms.Image>("BetIcon04");
            this.BetLbl04 = this.FindByName<global::Xamarin.Forms.Label>("BetLbl04");
            // Each seat has five card image slots, Card01 to Card05, so the six seats bind thirty
            // of these Image fields in all. For seat 04 these are Player04Card01 to
            // Player04Card05.
            this.Player04Card01 = this.FindByName<global::Xamarin.Forms.Image>("Player04Card01");
            this.Player04Card02 = this.FindByName<global::Xamarin.Forms.Image>("Player04Card02");
            this.Player04Card03 = this.FindByName<global::Xamarin.Forms.Image>("Player04Card03");
            this.Player04Card04 = this.FindByName<global::Xamarin.Forms.Image>("Player04Card04");
            this.Player04Card05 = this.FindByName<global::Xamarin.Forms.Image>("Player04Card05");
            // The EntrarBtn buttons for seats 03 and 05 are looked up here, before either seat's
            // block. Each lookup only reads the tree that is already loaded, so moving these lines
            // changes nothing in the result.
            this.EntrarBtn03 = this.FindByName<global::Syncfusion.XForms.Buttons.SfButton>("EntrarBtn03");
            this.EntrarBtn05 = this.FindByName<global::Syncfusion.XForms.Buttons.SfButton>("EntrarBtn05");
            // Seat 03 binds the same set of names as seat 04, with every suffix changed to 03, in
            // the same order.
            this.PlayerBlock03 = this.FindByName<global::Xamarin.Forms.Grid>("PlayerBlock03");
            this.Avatar03 = this.FindByName<global::Syncfusion.XForms.AvatarView.SfAvatarView>("Avatar03");
            this.ActionTxt03 = this.FindByName<global::Xamarin.Forms.Label>("ActionTxt03");
            this.PlyActiveCard03 = this.FindByName<global::Xamarin.Forms.Image>("PlyActiveCard03");
            this.Player03Frm = this.FindByName<global::Xamarin.Forms.Frame>("Player03Frm");
            this.PlaNamStackLay03 = this.FindByName<global::Xamarin.Forms.StackLayout>("PlaNamStackLay03");
            this.playername03 = this.FindByName<global::Xamarin.Forms.Label>("playername03");
            this.playerbalance03 = this.FindByName<global::Xamarin.Forms.Label>("playerbalance03");
            this.PlayerProgress03 = this.FindByName<global::Syncfusion.XForms.ProgressBar.SfLinearProgressBar>("PlayerProgress03");
            this.ButtonIcon03 = this.FindByName<global::Xamarin.Forms.Image>("ButtonIcon03");
            this.BetIcon03 = this.FindByName<global::Xamarin.Forms.Image>("BetIcon03");
            this.BetLbl03 = this.FindByName<global::Xamarin.Forms.Label>("BetLbl03");
            this.Player03Card01 = this.FindByName<global::Xamarin.Forms.Image>("Player03Card01");
            this.Player03Card02 = this.FindByName<global::Xamarin.Forms.Image>("Player03Card02");
            this.Player03Card03 = this.FindByName<global::Xamarin.Forms.Image>("Player03Card03");
            this.Player03Card04 = this.FindByName<global::Xamarin.Forms.Image>("Player03Card04");
            this.Player03Card05 = this.FindByName<global::Xamarin.Forms.Image>("Player03Card05");
            // Seat 05 follows the same pattern, with each suffix changed to 05; its EntrarBtn05
            // was bound earlier, above seat 03.
            this.PlayerBlock05 = this.FindByName<global::Xamarin.Forms.Grid>("PlayerBlock05");
            this.Avatar05 = this.FindByName<global::Syncfusion.XForms.AvatarView.SfAvatarView>("Avatar05");
            this.ActionTxt05 = this.FindByName<global::Xamarin.Forms.Label>("ActionTxt05");
            this.PlyActiveCard05 = this.FindByName<global::Xamarin.Forms.Image>("PlyActiveCard05");
            this.Player05Frm = this.FindByName<global::Xamarin.Forms.Frame>("Player05Frm");
            this.PlaNamStackLay05 = this.FindByName<global::Xamarin.Forms.StackLayout>("PlaNamStackLay05");
            this.playername05 = this.FindByName<global::Xamarin.Forms.Label>("playername05");
            this.playerbalance05 = this.FindByName<global::Xamarin.Forms.Label>("playerbalance05");
            this.PlayerProgress05 = this.FindByName<global::Syncfusion.XForms.ProgressBar.SfLinearProgressBar>("PlayerProgress05");
            this.ButtonIcon05 = this.FindByName<global::Xamarin.Forms.Image>("ButtonIcon05");
            this.BetIcon05 = this.FindByName<global::Xamarin.Forms.Image>("BetIcon05");
            this.BetLbl05 = this.FindByName<global::Xamarin.Forms.Label>("BetLbl05");
            this.Player05Card01 = this.FindByName<global::Xamarin.Forms.Image>("Player05Card01");
            this.Player05Card02 = this.FindByName<global::Xamarin.Forms.Image>("Player05Card02");
            this.Player05Card03 = this.FindByName<global::Xamarin.Forms.Image>("Player05Card03");
            this.Player05Card04 = this.FindByName<global::Xamarin.Forms.Image>("Player05Card04");
            this.Player05Card05 = this.FindByName<global::Xamarin.Forms.Image>("Player05Card05");
            // The EntrarBtn buttons for seats 02 and 06 are bound together, ahead of both seat
            // blocks, in the same way as the 03 and 05 pair above.
            this.EntrarBtn02 = this.FindByName<global::Syncfusion.XForms.Buttons.SfButton>("EntrarBtn02");
            this.EntrarBtn06 = this.FindByName<global::Syncfusion.XForms.Buttons.SfButton>("EntrarBtn06");
            // Seat 02 binds the same set of names as the other seats, with every suffix changed to
            // 02.
            this.PlayerBlock02 = this.FindByName<global::Xamarin.Forms.Grid>("PlayerBlock02");
            this.Avatar02 = this.FindByName<global::Syncfusion.XForms.AvatarView.SfAvatarView>("Avatar02");
            this.ActionTxt02 = this.FindByName<global::Xamarin.Forms.Label>("ActionTxt02");
            this.PlyActiveCard02 = this.FindByName<global::Xamarin.Forms.Image>("PlyActiveCard02");
            this.Player02Frm = this.FindByName<global::Xamarin.Forms.Frame>("Player02Frm");
            this.PlaNamStackLay02 = this.FindByName<global::Xamarin.Forms.StackLayout>("PlaNamStackLay02");
            this.playername02 = this.FindByName<global::Xamarin.Forms.Label>("playername02");
            this.playerbalance02 = this.FindByName<global::Xamarin.Forms.Label>("playerbalance02");
            this.PlayerProgress02 = this.FindByName<global::Syncfusion.XForms.ProgressBar.SfLinearProgressBar>("PlayerProgress02");
            this.ButtonIcon02 = this.FindByName<global::Xamarin.Forms.Image>("ButtonIcon02");
            this.BetIcon02 = this.FindByName<global::Xamarin.Forms.Image>("BetIcon02");
            this.BetLbl02 = this.FindByName<global::Xamarin.Forms.Label>("BetLbl02");
            this.Player02Card01 = this.FindByName<global::Xamarin.Forms.Image>("Player02Card01");
            this.Player02Card02 = this.FindByName<global::Xamarin.Forms.Image>("Player02Card02");
            this.Player02Card03 = this.FindByName<global::Xamarin.Forms.Image>("Player02Card03");
            this.Player02Card04 = this.FindByName<global::Xamarin.Forms.Image>("Player02Card04");
            this.Player02Card05 = this.FindByName<global::Xamarin.Forms.Image>("Player02Card05");
            // Seat 06, the last of the six numbered seats, binds its controls in the same order as
            // seats 02 to 05.
            this.PlayerBlock06 = this.FindByName<global::Xamarin.Forms.Grid>("PlayerBlock06");
            this.Avatar06 = this.FindByName<global::Syncfusion.XForms.AvatarView.SfAvatarView>("Avatar06");
            this.ActionTxt06 = this.FindByName<global::Xamarin.Forms.Label>("ActionTxt06");
            this.PlyActiveCard06 = this.FindByName<global::Xamarin.Forms.Image>("PlyActiveCard06");
            this.Player06Frm = this.FindByName<global::Xamarin.Forms.Frame>("Player06Frm");
            this.PlaNamStackLay06 = this.FindByName<global::Xamarin.Forms.StackLayout>("PlaNamStackLay06");
            this.playername06 = this.FindByName<global::Xamarin.Forms.Label>("playername06");
            this.playerbalance06 = this.FindByName<global::Xamarin.Forms.Label>("playerbalance06");
            this.PlayerProgress06 = this.FindByName<global::Syncfusion.XForms.ProgressBar.SfLinearProgressBar>("PlayerProgress06");
            this.ButtonIcon06 = this.FindByName<global::Xamarin.Forms.Image>("ButtonIcon06");
            this.BetIcon06 = this.FindByName<global::Xamarin.Forms.Image>("BetIcon06");
            this.BetLbl06 = this.FindByName<global::Xamarin.Forms.Label>("BetLbl06");
            this.Player06Card01 = this.FindByName<global::Xamarin.Forms.Image>("Player06Card01");
            this.Player06Card02 = this.FindByName<global::Xamarin.Forms.Image>("Player06Card02");
            this.Player06Card03 = this.FindByName<global::Xamarin.Forms.Image>("Player06Card03");
            this.Player06Card04 = this.FindByName<global::Xamarin.Forms.Image>("Player06Card04");
            this.Player06Card05 = this.FindByName<global::Xamarin.Forms.Image>("Player06Card05");
            // Seat 01 binds the same names as the other seats, but in a different order:
            // ButtonIcon01 comes before Avatar01, and the five card images come before
            // Player01Frm. Because every call here only reads, that order has no effect.
            this.EntrarBtn01 = this.FindByName<global::Syncfusion.XForms.Buttons.SfButton>("EntrarBtn01");
            this.PlayerBlock01 = this.FindByName<global::Xamarin.Forms.Grid>("PlayerBlock01");
            this.ButtonIcon01 = this.FindByName<global::Xamarin.Forms.Image>("ButtonIcon01");
            this.Avatar01 = this.FindByName<global::Syncfusion.XForms.AvatarView.SfAvatarView>("Avatar01");
            this.ActionTxt01 = this.FindByName<global::Xamarin.Forms.Label>("ActionTxt01");
            this.PlyActiveCard01 = this.FindByName<global::Xamarin.Forms.Image>("PlyActiveCard01");
            this.Player01Card01 = this.FindByName<global::Xamarin.Forms.Image>("Player01Card01");
            this.Player01Card02 = this.FindByName<global::Xamarin.Forms.Image>("Player01Card02");
            this.Player01Card03 = this.FindByName<global::Xamarin.Forms.Image>("Player01Card03");
            this.Player01Card04 = this.FindByName<global::Xamarin.Forms.Image>("Player01Card04");
            this.Player01Card05 = this.FindByName<global::Xamarin.Forms.Image>("Player01Card05");
            this.Player01Frm = this.FindByName<global::Xamarin.Forms.Frame>("Player01Frm");
            this.PlaNamStackLay01 = this.FindByName<global::Xamarin.Forms.StackLayout>("PlaNamStackLay01");
            this.playername01 = this.FindByName<global::Xamarin.Forms.Label>("playername01");
            this.playerbalance01 = this.FindByName<global::Xamarin.Forms.Label>("playerbalance01");
            this.PlayerProgress01 = this.FindByName<global::Syncfusion.XForms.ProgressBar.SfLinearProgressBar>("PlayerProgress01");
            this.BetIcon01 = this.FindByName<global::Xamarin.Forms.Image>("BetIcon01");
            this.BetLbl01 = this.FindByName<global::Xamarin.Forms.Label>("BetLbl01");
            // BoardCardBlock is a Grid, and Boardcard01 to Boardcard05 are five Image controls.
            // Their names are not tied to any seat suffix, so they are separate from every seat's
            // card images.
            this.BoardCardBlock = this.FindByName<global::Xamarin.Forms.Grid>("BoardCardBlock");
            this.Boardcard01 = this.FindByName<global::Xamarin.Forms.Image>("Boardcard01");
            this.Boardcard02 = this.FindByName<global::Xamarin.Forms.Image>("Boardcard02");
            this.Boardcard03 = this.FindByName<global::Xamarin.Forms.Image>("Boardcard03");
            this.Boardcard04 = this.FindByName<global::Xamarin.Forms.Image>("Boardcard04");
            this.Boardcard05 = this.FindByName<global::Xamarin.Forms.Image>("Boardcard05");
            // TotalPotLbl and TotalPotTxt are two separate labels. The pot area then has PotLbl
            // and five pairs of a Poticon image with a SidePotTxt label, indexed 0 to 4 with no
            // zero padding, unlike the 01 to 06 suffixes on the seat controls.
            this.TotalPotLbl = this.FindByName<global::Xamarin.Forms.Label>("TotalPotLbl");
            this.TotalPotTxt = this.FindByName<global::Xamarin.Forms.Label>("TotalPotTxt");
            this.PotLbl = this.FindByName<global::Xamarin.Forms.Label>("PotLbl");
            this.Poticon0 = this.FindByName<global::Xamarin.Forms.Image>("Poticon0");
            this.SidePot0Txt = this.FindByName<global::Xamarin.Forms.Label>("SidePot0Txt");
            this.Poticon1 = this.FindByName<global::Xamarin.Forms.Image>("Poticon1");
            this.SidePot1Txt = this.FindByName<global::Xamarin.Forms.Label>("SidePot1Txt");
            this.Poticon2 = this.FindByName<global::Xamarin.Forms.Image>("Poticon2");
            this.SidePot2Txt = this.FindByName<global::Xamarin.Forms.Label>("SidePot2Txt");
            this.Poticon3 = this.FindByName<global::Xamarin.Forms.Image>("Poticon3");
            this.SidePot3Txt = this.FindByName<global::Xamarin.Forms.Label>("SidePot3Txt");
            this.Poticon4 = this.FindByName<global::Xamarin.Forms.Image>("Poticon4");
            this.SidePot4Txt = this.FindByName<global::Xamarin.Forms.Label>("SidePot4Txt");
            // ActionPanel is a Grid. ActionAmountTxt is an Entry, so an amount typed there reaches
            // code as its Text string, not as a number. The five SfButtons that follow are
            // CheckBtn, CallBtn, FoldBtn, BetBtn and RaiseBtn.
            this.ActionPanel = this.FindByName<global::Xamarin.Forms.Grid>("ActionPanel");
            this.ActionAmountTxt = this.FindByName<global::Xamarin.Forms.Entry>("ActionAmountTxt");
            this.CheckBtn = this.FindByName<global::Syncfusion.XForms.Buttons.SfButton>("CheckBtn");
            this.CallBtn = this.FindByName<global::Syncfusion.XForms.Buttons.SfButton>("CallBtn");
            this.FoldBtn = this.FindByName<global::Syncfusion.XForms.Buttons.SfButton>("FoldBtn");
            this.BetBtn = this.FindByName<global::Syncfusion.XForms.Buttons.SfButton>("BetBtn");
            this.RaiseBtn = this.FindByName<global::Syncfusion.XForms.Buttons.SfButton>("RaiseBtn");
            // The name busyindicator is lowercase, and its type comes from the
            // Syncfusion.SfBusyIndicator.XForms namespace, not the Syncfusion.XForms one that the
            // other Syncfusion controls here use. ImBackBtn is an SfButton, and WaitForBigChk is
            // an SfCheckBox.
            this.busyindicator = this.FindByName<global::Syncfusion.SfBusyIndicator.XForms.SfBusyIndicator>("busyindicator");
            this.ImBackBtn = this.FindByName<global::Syncfusion.XForms.Buttons.SfButton>("ImBackBtn");
            this.WaitForBigChk = this.FindByName<global::Syncfusion.XForms.Buttons.SfCheckBox>("WaitForBigChk");
            // TableDescr and StartMessageStack are followed by five labels: StartMessage01,
            // StartMessage02, TableStartNameLbl, TableStartLbl and TableBlindsLbl.
            this.TableDescr = this.FindByName<global::Xamarin.Forms.Label>("TableDescr");
            this.StartMessageStack = this.FindByName<global::Xamarin.Forms.StackLayout>("StartMessageStack");
            this.StartMessage01 = this.FindByName<global::Xamarin.Forms.Label>("StartMessage01");
            this.StartMessage02 = this.FindByName<global::Xamarin.Forms.Label>("StartMessage02");
            this.TableStartNameLbl = this.FindByName<global::Xamarin.Forms.Label>("TableStartNameLbl");
            this.TableStartLbl = this.FindByName<global::Xamarin.Forms.Label>("TableStartLbl");
            this.TableBlindsLbl = this.FindByName<global::Xamarin.Forms.Label>("TableBlindsLbl");
            // AddFoundsFrm is a Frame that comes with the ActualAccountFoundsLbl label.
            // FoundsAmountEntry is an Entry, so as with ActionAmountTxt its value reaches code as
            // text.
            this.AddFoundsFrm = this.FindByName<global::Xamarin.Forms.Frame>("AddFoundsFrm");
            this.ActualAccountFoundsLbl = this.FindByName<global::Xamarin.Forms.Label>("ActualAccountFoundsLbl");
            this.FoundsAmountEntry = this.FindByName<global::Xamarin.Forms.Entry>("FoundsAmountEntry");
            // MenuExp is a Frame, followed by seven SfButtons (FondosBtn, HomeBtn, LastHandBtn,
            // CashBtn, AvatarBtn, ChatBtn, SalirBtn). MsgQty is an SfBadgeView and is looked up
            // between AvatarBtn and ChatBtn.
            this.MenuExp = this.FindByName<global::Xamarin.Forms.Frame>("MenuExp");
            this.FondosBtn = this.FindByName<global::Syncfusion.XForms.Buttons.SfButton>("FondosBtn");
            this.HomeBtn = this.FindByName<global::Syncfusion.XForms.Buttons.SfButton>("HomeBtn");
            this.LastHandBtn = this.FindByName<global::Syncfusion.XForms.Buttons.SfButton>("LastHandBtn");
            this.CashBtn = this.FindByName<global::Syncfusion.XForms.Buttons.SfButton>("CashBtn");
            this.AvatarBtn = this.FindByName<global::Syncfusion.XForms.Buttons.SfButton>("AvatarBtn");
            this.MsgQty = this.FindByName<global::Syncfusion.XForms.BadgeView.SfBadgeView>("MsgQty");
            this.ChatBtn = this.FindByName<global::Syncfusion.XForms.Buttons.SfButton>("ChatBtn");
            this.SalirBtn = this.FindByName<global::Syncfusion.XForms.Buttons.SfButton>("SalirBtn");
            // AvatarFrm is a Frame, and AvatarListview is a Syncfusion SfListView.
            this.AvatarFrm = this.FindByName<global::Xamarin.Forms.Frame>("AvatarFrm");
            this.AvatarListview = this.FindByName<global::Syncfusion.ListView.XForms.SfListView>("AvatarListview");
            // LastHandfrm and lastHandLst are a Frame and an SfListView. The card1Img to card5Img
            // images that follow use their own lowercase names, so they are separate fields from
            // both the Boardcard images and every seat's card images.
            this.LastHandfrm = this.FindByName<global::Xamarin.Forms.Frame>("LastHandfrm");
            this.lastHandLst = this.FindByName<global::Syncfusion.ListView.XForms.SfListView>("lastHandLst");
            this.card1Img = this.FindByName<global::Xamarin.Forms.Image>("card1Img");
            this.card2Img = this.FindByName<global::Xamarin.Forms.Image>("card2Img");
            this.card3Img = this.FindByName<global::Xamarin.Forms.Image>("card3Img");
            this.card4Img = this.FindByName<global::Xamarin.Forms.Image>("card4Img");
            this.card5Img = this.FindByName<global::Xamarin.Forms.Image>("card5Img");
            // ChattFrm is a Frame and sfChat is a Syncfusion SfChat. MessageSent is an Editor, a
            // multi-line text input, unlike the single-line Entry controls bound above.
            this.ChattFrm = this.FindByName<global::Xamarin.Forms.Frame>("ChattFrm");
            this.sfChat = this.FindByName<global::Syncfusion.XForms.Chat.SfChat>("sfChat");
            // This is the last lookup; once it returns, every field this method handles has been
            // assigned from the loaded tree.
            this.MessageSent = this.FindByName<global::Xamarin.Forms.Editor>("MessageSent");
        }
    }
}

#pragma warning restore 1591
