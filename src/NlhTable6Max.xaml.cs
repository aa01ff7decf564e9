/*
 * Sizes and places the parts of a six-seat poker table page. The constructor builds the XAML
 * controls, then lays out the table grid, six player blocks and the action panel inside an
 * AbsoluteLayout. It works from the screen size in Global_Variables, converted to
 * device-independent units and capped. Positions are proportional fractions, while widths and
 * heights are absolute units derived from the capped screen size.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.ComponentModel.DataAnnotations;
using Syncfusion.SfBusyIndicator.XForms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Essentials;
using Syncfusion.XForms.PopupLayout;
using Syncfusion.XForms.ComboBox;
using Syncfusion.XForms.BadgeView;

namespace DaldeLia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NlhTable6Max : ContentPage
    {

        public NlhTable6Max()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because it reads named controls such as
            // PlayerBlock01 that only exist once the XAML is loaded.
            Format_And_Location_Controls();
        }

        void Format_And_Location_Controls()
        {
            // The null-conditional call does nothing when no platform implementation of
            // IHideButtomBar is registered.
            DependencyService.Get<IHideButtomBar>()?.hideButtombar();

            // With PositionProportional, the X and Y of each layout bound are fractions of the
            // free space, while width and height stay in absolute units.
            AbsoluteLayout.SetLayoutFlags(PlayerBlock05, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutFlags(PlayerBlock06, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutFlags(PlayerBlock03, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutFlags(PlayerBlock01, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutFlags(PlayerBlock02, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutFlags(BoardCardBlock, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutFlags(ActionPanel, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutFlags(PlayerBlock04, AbsoluteLayoutFlags.PositionProportional);
            AbsoluteLayout.SetLayoutFlags(TableGrid01, AbsoluteLayoutFlags.PositionProportional);

            double ChipSizeHeight = 0;
            double TableBlockWidth = 0;
            double TableBlockHeight = 0;
            double PlayerBlockWidth = 0;
            double PlayerBlockHeight = 0;
            double ActionPanelWidth = 0;
            double ActionPanelHeight = 0;

            // Dividing pixel counts by density gives device-independent units.
            double ScreenWidth = Global_Variables.ScreenWidth / Global_Variables.density;
            double ScreenHeight = Global_Variables.ScreenHeight / Global_Variables.density;


            // Caps height at 1480/1.75, about 845.7 units, so taller screens get the same layout
            // as that size.
            if (ScreenHeight >= (1480d / 1.75))
            {
                ScreenHeight = 1480d / 1.75;
            }

            // Caps width at 720/1.75, about 411.4 units.
            if (ScreenWidth >= (720d / 1.75))
            {
                ScreenWidth = 720d / 1.75;
            }


            // Example at the caps: table height is about 761.1, player blocks are about 117.3 wide
            // by 47.6 high.
            TableBlockHeight = (ScreenHeight) * 90d / 100d;
            TableBlockWidth = ScreenWidth;
            TableGrid01.RowDefinitions[0].Height = TableBlockHeight;
            AbsoluteLayout.SetLayoutBounds(TableGrid01, new Rectangle(0, 0, TableBlockWidth, TableBlockHeight));
            PlayerBlockWidth = (ScreenWidth) * (28.5) / 100;
            PlayerBlockHeight = (TableBlockHeight) * (6.25) / 100;
            // For a 761.1 table this is about 0.83. It is used as PlayerBlock01's proportional Y,
            // so it places that seat low on the layout and moves it higher on shorter screens.
            ChipSizeHeight = TableBlockHeight * (0.109) / 100;
            AbsoluteLayout.SetLayoutBounds(PlayerBlock01, new Rectangle((1d / 2), ChipSizeHeight, PlayerBlockWidth, PlayerBlockHeight));
            // X of 0 or 1 pins a seat to the left or right edge, and 0.5 centres it. Y values 0.29
            // and 0.57 line up matching seats on both sides.
            AbsoluteLayout.SetLayoutBounds(PlayerBlock02, new Rectangle(0, 0.57, PlayerBlockWidth, PlayerBlockHeight));
            AbsoluteLayout.SetLayoutBounds(PlayerBlock03, new Rectangle(0, 0.29, PlayerBlockWidth, PlayerBlockHeight));
            AbsoluteLayout.SetLayoutBounds(PlayerBlock05, new Rectangle(1, 0.29, PlayerBlockWidth, PlayerBlockHeight));
            AbsoluteLayout.SetLayoutBounds(PlayerBlock06, new Rectangle(1, 0.57, PlayerBlockWidth, PlayerBlockHeight));
            AbsoluteLayout.SetLayoutBounds(PlayerBlock04, new Rectangle((1d / 2), 0.07, PlayerBlockWidth, PlayerBlockHeight));

            ActionPanelWidth = (ScreenWidth) * (100) / 100;
            // About 89.2 units for a 761.1 table. A Y of 0.955 below keeps the panel near the
            // bottom.
            ActionPanelHeight = TableBlockHeight * (11.71875) / 100;
            ActionPanel.WidthRequest = ActionPanelWidth;
            ActionPanel.HeightRequest = ActionPanelHeight;
            AbsoluteLayout.SetLayoutBounds(ActionPanel, new Rectangle(0, 0.955, ActionPanelWidth, ActionPanelHeight));


        }


        private void CheckBtn_Chg(object sender, PropertyChangingEventArgs e)
        {


        }


        private void CheckBtn_Click(object sender, EventArgs e)
        {




        }
        private void CallBtn_Click(object sender, System.EventArgs e)
        {

        }

        private void FoldBtn_Click(object sender, System.EventArgs e)
        {

        }
        private void RaiseBtn_Click(object sender, System.EventArgs e)
        {

        }

        private void BetBtn_Click(object sender, System.EventArgs e)
        {

        }



        private void RaisTxtUnfocused(object sender, FocusEventArgs e)
        {
            // Both focus and unfocus of the raise entry repeat the same null-tolerant hide call
            // used during layout.
            DependencyService.Get<IHideButtomBar>()?.hideButtombar();
        }

        private void RaisTxtFocused(object sender, FocusEventArgs e)
        {
            DependencyService.Get<IHideButtomBar>()?.hideButtombar();
        }


        void ActionAmountChanged(System.Object sender, System.EventArgs e)
        {



        }



        void Enter01(System.Object sender, System.EventArgs e)
        {


        }




    }
}
