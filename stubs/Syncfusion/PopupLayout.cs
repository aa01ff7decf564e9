// Stands in for Syncfusion.XForms.PopupLayout (SfPopupLayout, PopupView); closing an open popup raises Closed.
using System;
using Xamarin.Forms;

namespace Syncfusion.XForms.PopupLayout
{
    public class PopupView : View
    {
        public string HeaderTitle { get; set; }
        public DataTemplate ContentTemplate { get; set; }
    }

    public class SfPopupLayout : View
    {
        bool isOpen;

        public event EventHandler Closed;

        public PopupView PopupView { get; set; } = new PopupView();

        public bool IsOpen
        {
            get => isOpen;
            set
            {
                bool Closing = isOpen && !value;
                isOpen = value;
                if (Closing)
                {
                    // Only Closed is raised, where Syncfusion also raises Opening, Opened and
                    // Closing.
                    Closed?.Invoke(this, EventArgs.Empty);
                }
            }
        }
    }
}
