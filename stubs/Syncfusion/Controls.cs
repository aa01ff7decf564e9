// Stands in for the smaller Syncfusion controls (busy indicator, avatar, badge, progress bar, expander, text input layout).
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Syncfusion.SfBusyIndicator.XForms
{
    public class SfBusyIndicator : View
    {
        public bool IsBusy { get; set; }
        public string Title { get; set; }
    }
}

namespace Syncfusion.XForms.AvatarView
{
    public class SfAvatarView : View
    {
        public ImageSource ImageSource { get; set; }
    }
}

namespace Syncfusion.XForms.BadgeView
{
    public class SfBadgeView : ContentView
    {
        public string BadgeText { get; set; }
    }
}

namespace Syncfusion.XForms.ProgressBar
{
    public class SfLinearProgressBar : View
    {
        public double Progress { get; set; }
    }
}

namespace Syncfusion.XForms.TextInputLayout
{
    public class SfTextInputLayout : ContentView
    {
    }
}

namespace Syncfusion.XForms.Expander
{
    // Changing IsExpanded raises Expanding or Collapsed.
    public class SfExpander : ContentView
    {
        bool isExpanded;

        public event EventHandler Expanding;
        public event EventHandler Collapsed;

        public View Header { get; set; }

        public bool IsExpanded
        {
            get => isExpanded;
            set
            {
                if (isExpanded != value)
                {
                    // Unlike Syncfusion's SfExpander, no Expanded or Collapsing event is ever
                    // raised here.
                    isExpanded = value;
                    (value ? Expanding : Collapsed)?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public override IEnumerable<Element> LogicalChildren => Present(Header, Content);
    }
}

// The files name these namespaces; nothing is used from them.
namespace Syncfusion.Licensing
{
    internal static class NamespaceAnchor
    {
    }
}

namespace Syncfusion.XForms.Graphics
{
    internal static class NamespaceAnchor
    {
    }
}

