/*
 * Builds two item templates for data-bound lists. One shows a single centered image, and the other
 * shows a player's hand as a row with a code label, two card images and a money amount on a black
 * background. Each template's factory builds a new visual tree for every item it is applied to.
 * Its bindings name properties that are read from that item's BindingContext.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;

using Syncfusion.SfBusyIndicator.XForms;

using Syncfusion.XForms.PopupLayout;
using Syncfusion.XForms.ProgressBar;

using Xamarin.Forms.Internals;

namespace DaldeLia
{
    public partial class Nlh10PlayersTable : ContentPage
    {
        /// <summary>
        /// Makes a one-cell grid whose image takes its source from the item's Source property.
        /// </summary>
        private static DataTemplate CreateImageItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var grid = new Grid();
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

                var image = new Image { HorizontalOptions = LayoutOptions.Center };
                image.SetBinding(Image.SourceProperty, "Source");
                Grid.SetRow(image, 0);
                grid.Children.Add(image);

                return grid;
            });
        }

        /// <summary>
        /// Makes one row per player hand. The black BoxView and the padded inner grid share the
        /// outer grid's only cell.
        /// </summary>
        private static DataTemplate CreatePlayerHandItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var outerGrid = new Grid
                {
                    Padding = new Thickness(0),
                    ColumnSpacing = 0
                };

                // This is added before innerGrid, so it is drawn underneath it. It fills the cell
                // and serves as the row's background.
                outerGrid.Children.Add(new BoxView { BackgroundColor = Color.Black });

                var innerGrid = new Grid
                {
                    Padding = new Thickness(5),
                    ColumnSpacing = 0
                };
                // The fixed widths add up to 200 units: 120 for the label and 40 for each card.
                // The star column takes whatever width is left, and the amount sits at its right
                // end.
                innerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(120) });
                innerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40) });
                innerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40) });
                innerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                innerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

                var userLabel = new Label
                {
                    TextColor = Color.White,
                    FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
                    VerticalOptions = LayoutOptions.Center
                };
                userLabel.SetBinding(Label.TextProperty, "User_cd");
                Grid.SetColumn(userLabel, 0);
                innerGrid.Children.Add(userLabel);

                var firstCard = new Image();
                firstCard.SetBinding(Image.SourceProperty, "Source_card_01");
                Grid.SetColumn(firstCard, 1);
                innerGrid.Children.Add(firstCard);

                var secondCard = new Image();
                secondCard.SetBinding(Image.SourceProperty, "Source_card_02");
                Grid.SetColumn(secondCard, 2);
                innerGrid.Children.Add(secondCard);

                var amountLabel = new Label
                {
                    TextColor = Color.White,
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
                    VerticalOptions = LayoutOptions.Center
                };
                // "${0:F2}" always shows two decimals, so an Amt of 12.5 is displayed as "$12.50".
                amountLabel.SetBinding(Label.TextProperty, new Binding("Amt", stringFormat: "${0:F2}"));
                Grid.SetColumn(amountLabel, 3);
                innerGrid.Children.Add(amountLabel);

                // Adding innerGrid last puts it on top of the black BoxView.
                outerGrid.Children.Add(innerGrid);

                return outerGrid;
            });
        }
    }
}
