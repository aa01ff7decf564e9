/*
 * Builds a Xamarin.Forms page from compiled XAML and sets its starting betting controls: fold
 * hidden, while raise, call and check show and bet and check are enabled.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using System.Timers;
using Xamarin.Essentials;
using Syncfusion.XForms.PopupLayout;
using Syncfusion.XForms.ComboBox;
using Syncfusion.XForms.ProgressBar;
using Plugin.SimpleAudioPlayer;

namespace DaldeLia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Tabletest : ContentPage
    {
        public Tabletest()
        {
            InitializeComponent();
            // These button fields are only set once InitializeComponent loads the XAML, so this
            // setup must come after it.
            this.FoldBtn.IsVisible = false;
            this.RaiseBtn.IsVisible = true;
            this.BetBtn.IsEnabled = true;
            this.CallBtn.IsVisible = true;
            this.CheckBtn.IsEnabled = true;
            this.CheckBtn.IsVisible = true;
        }
    }
}
