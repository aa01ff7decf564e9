// Stands in for Xamarin.Forms' layouts: children, content, grid rows and columns, absolute bounds and flags.
using System.Collections.Generic;

namespace Xamarin.Forms
{
    public class RowDefinition
    {
        public GridLength Height { get; set; }
    }

    public class ColumnDefinition
    {
        public GridLength Width { get; set; }
    }

    public class Layout : View
    {
        public Thickness Padding { get; set; }
    }

    [ContentProperty("Children")]
    public class Layout<T> : Layout where T : View
    {
        /// <summary>
        /// A plain list: adding a child here sets no Parent, where Xamarin.Forms' Children does.
        /// </summary>
        public IList<T> Children { get; } = new List<T>();

        public override IEnumerable<Element> LogicalChildren => Children;
    }

    public class StackLayout : Layout<View>
    {
    }

    public class FlexLayout : Layout<View>
    {
    }

    public class Grid : Layout<View>
    {
        public IList<RowDefinition> RowDefinitions { get; } = new List<RowDefinition>();
        public IList<ColumnDefinition> ColumnDefinitions { get; } = new List<ColumnDefinition>();
        public double ColumnSpacing { get; set; }

        // Nothing reads a child's row or column.
        public static void SetRow(BindableObject bindable, int value)
        {
        }

        /// <summary>
        /// Like SetRow, the column is dropped, where Xamarin.Forms stores it in
        /// Grid.ColumnProperty.
        /// </summary>
        public static void SetColumn(BindableObject bindable, int value)
        {
        }
    }

    public class AbsoluteLayout : Layout<View>
    {
        public static readonly BindableProperty LayoutBoundsProperty = new BindableProperty();
        public static readonly BindableProperty LayoutFlagsProperty = new BindableProperty();

        public static void SetLayoutBounds(BindableObject bindable, Rectangle bounds)
        {
            bindable.SetValue(LayoutBoundsProperty, bounds);
        }

        public static void SetLayoutFlags(BindableObject bindable, AbsoluteLayoutFlags flags)
        {
            bindable.SetValue(LayoutFlagsProperty, flags);
        }
    }

    [ContentProperty("Content")]
    public class ContentView : Layout
    {
        public View Content { get; set; }

        public override IEnumerable<Element> LogicalChildren => Present(Content);
    }

    public class Frame : ContentView
    {
        public Color BorderColor { get; set; }
    }

    public class ScrollView : ContentView
    {
    }
}
