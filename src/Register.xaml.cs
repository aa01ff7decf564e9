/*
 * Registration page. The constructor sizes the input fields and grid rows as fractions of the
 * screen. The register handler first checks that both password entries match. It then makes two
 * web service calls on a background thread: the first returns a connection string, which is
 * escaped and sent with the email, user and password to the second. A non-empty reply closes the
 * page after a success alert; an empty reply shows an error.
 */
using Syncfusion.SfBusyIndicator.XForms;
using Syncfusion.XForms.PopupLayout;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static Syncfusion.SfBusyIndicator.XForms.SfBusyIndicator;

namespace DaldeLia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Register : ContentPage
    {
        public Register()
        {
            InitializeComponent();

            // Screen pixels divided by density give device-independent units, then 75 percent is
            // taken; e.g. 1080 px at density 3 gives 360, so 270.
            EmailInputLayout.WidthRequest = Global_Variables.ScreenWidth / Global_Variables.density * 75 / 100;
            UserInputLayout.WidthRequest = Global_Variables.ScreenWidth / Global_Variables.density * 75 / 100;
            Pwd01InputLayout.WidthRequest = Global_Variables.ScreenWidth / Global_Variables.density * 75 / 100;
            Pwd02InputLayout.WidthRequest = Global_Variables.ScreenWidth / Global_Variables.density * 75 / 100;
            RegisterAcept.WidthRequest = Global_Variables.ScreenWidth / Global_Variables.density * 75 / 100;

            // The header row gets 20 percent of the usable height and the form row 70 percent.
            RegisterGrid.RowDefinitions[0].Height = Global_Variables.ScreenHeight / Global_Variables.density * 20 / 100;
            RegisterGrid.RowDefinitions[1].Height = Global_Variables.ScreenHeight / Global_Variables.density * 70 / 100;
            popup.IsOpen = false;
        }

        private void CloseRegister(Object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        private async void UserRegister(Object sender, EventArgs e)
        {
            string ParamList;
            string CnnStr = "";

            // Each branch clears the indicator before awaiting its alert, so the spinner does not
            // stay over the dialog.
            busyindicator.IsBusy = true;

            if (password01.Text == password02.Text)
            {
                ParamList = string.Empty;

                // Both calls run off the UI thread. CnnStr is read after the await, so it then
                // holds the Create_Account reply.
                await Task.Run(() => {

                    WebMethods CallWebServices = new WebMethods("http://" + Global_Variables.Global_Services_Host + "/JDSSservices.asmx/");

                    ParamList = "sever=" + Global_Variables.Global_Db_Host + "&DataBaseName= YOUR_DATABASE&User= YOUR_DB_USER&Password=YOUR_DB_PASSWORD";
                    CnnStr = CallWebServices.CallWebService("Create_Conexion_String", ParamList);

                    // Null entries become empty strings, and every value is URL-escaped so the
                    // form-encoded parameter string stays well formed.
                    ParamList = "ConexionStr=" + Uri.EscapeDataString(CnnStr) + "&email=" + Uri.EscapeDataString(emailtxt.Text ?? string.Empty) + "&user_cd=" + Uri.EscapeDataString(usertxt.Text ?? string.Empty) + "&password=" + Uri.EscapeDataString(password01.Text ?? string.Empty);
                    CnnStr = CallWebServices.CallWebService("Create_Account", ParamList);

                });

                if(CnnStr != "")
                {
                    busyindicator.IsBusy = false;

                    await DisplayAlert("Registro", "El usuario se ha creado con éxito !", "OK");

                    await Navigation.PopAsync();
                }
                else
                {
                    busyindicator.IsBusy = false;
                    await DisplayAlert("Registro", "Ha ocurrido un error", "OK");
                }
            }
            else
            {
                busyindicator.IsBusy = false;
                await DisplayAlert("Registro", "Las contraseñas no son iguales", "OK");
            }

            busyindicator.IsBusy = false;
        }
    }
}
