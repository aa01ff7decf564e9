// Stands in for Syncfusion.XForms.Buttons (SfButton, SfCheckBox).
using System;

namespace Syncfusion.XForms.Buttons
{
    public class SfButton : Xamarin.Forms.Button
    {
    }

    public class SfCheckBox : SfButton
    {
        bool isChecked;

        public event EventHandler StateChanged;

        public bool IsChecked
        {
            get => isChecked;
            set
            {
                if (isChecked != value)
                {
                    isChecked = value;
                    // Raises StateChanged with empty EventArgs, where Syncfusion passes
                    // StateChangedEventArgs.
                    StateChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }
    }
}
