/*
 * Opens a payment page in the web view, passing the global user code as an escaped query
 * parameter.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DaldeLia
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class WebViewpage : ContentPage
	{
		public WebViewpage()
		{
            InitializeComponent();

			var Url = "http://payments.example/Cajero.aspx?Payer_User=" + System.Uri.EscapeDataString(Global_Variables.Global_user_cd);
            WebViewvar.Source = Url;

        }
	}
}
