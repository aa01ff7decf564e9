/*
 * Checks at construction whether the app version matches the one stored on the server, then either
 * offers an update or asks the user to allow ignoring battery optimization. Login goes through two
 * web service calls: the first builds a connection string, the second runs a select filtered by
 * user and password and returns JSON. That JSON becomes a DataTable. A matching row stores the
 * user code in Global_Variables and swaps the main page; otherwise a popup is shown.
 * Global_Version must be set before Manage_Version runs, because the comparison reads it.
 */
using Newtonsoft.Json;
using System;
using System.Data;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DaldeLia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Login : ContentPage
    {
        public Login()
        {
            ScreenSize_Cls ScreenSize_Cls_01 = new ScreenSize_Cls();
            InitializeComponent();
            // Must come before Manage_Version below, which compares this value with the server's.
            Global_Variables.Global_Version = "4.76";
            Title = "OBNOREX Ver. " + Global_Variables.Global_Version;
            DependencyService.Get<ISet_Locks>()?.CSet_Locks_New();
            ScreenSize_Cls_01.Get_Screen_Size();
            // Runs synchronously in the constructor, so the page waits for both web calls before
            // it is built.
            if (Manage_Version())
            {
                Get_New_Version();
            }
            else
            {
                Set_Ingnore_battery_opt();
            }
        }

        private void Set_Ingnore_battery_opt()
        {
            // Asks the platform only when the app is not already exempt, so the system prompt is
            // not repeated.
            if (!DependencyService.Get<ISet_Locks>().IsIgnoringBatteryOpt())
            {
                DependencyService.Get<ISet_Locks>()?.Set_Ignore_Battery_Opt();
            }
        }

        async Task OpenBrowser(Uri uri)
        {
            try
            {
                await Browser.OpenAsync(uri, BrowserLaunchMode.SystemPreferred);
            }
            catch (Exception)
            {
            }
        }

        private void register(object sender, System.EventArgs e)
        {
            Navigation.PushAsync(new Register());
        }

        private void UserLogin(object sender, System.EventArgs e)
        {
            // The busy indicator is cleared on each exit path inside UserLoginAsync.
            busyindicator.IsBusy = true;
            UserLoginAsync();
        }

        private async Task UserLoginAsync()
        {
            string JsonStr, CnnStr = "";
            // Users who have not granted background execution get an alert and the app is closed
            // before any login attempt.
            if (!DependencyService.Get<ISet_Locks>().IsIgnoringBatteryOpt())
            {
                busyindicator.IsBusy = false;
                await DisplayAlert("", "Se debe aceptar el modo de ejecución en segundio plano para ejecutar esta aplicación.", "OK");
                DependencyService.Get<ICloseApplication>()?.closexamarinformsapplication();
            }
            DependencyService.Get<ISet_Locks>()?.CSet_Locks_New();

            string ParamList = string.Empty;

            WebMethods wm01 = new WebMethods("http://" + Global_Variables.Global_Services_Host + "/JDSSservices.asmx/"); ;
            if (usertxt.Text != "" && pwdtxt.Text != "")
            {
                ParamList = "sever=" + Global_Variables.Global_Db_Host + "&DataBaseName= dbowner_Obnorex&User= dbowner_sa&Password=DB_PASSWORD_PLACEHOLDER";
                // Task.Run moves the blocking web call off the UI thread so the busy indicator
                // keeps animating.
                await Task.Run(() =>
                {
                    CnnStr = wm01.CallWebService("Create_Conexion_String", ParamList);
                });

                string selVar = "select user_cd from UserInApp";
                // WhereFields and Wherevalues are parallel pipe-separated lists, so user_cd pairs
                // with the first value and password with the second. For example, user ana with
                // password 1234 becomes ana|1234, sent escaped as ana%7C1234.
                ParamList = "ConexionStr=" + Uri.EscapeDataString(CnnStr) + "&Select_var=" + selVar + "&WhereFields=user_cd|password" + "&Wherevalues=" + Uri.EscapeDataString(usertxt.Text + "|" + pwdtxt.Text);
                JsonStr = "";
                await Task.Run(() =>
                {
                    JsonStr = wm01.CallWebService("DisconnectedSelect", ParamList);
                });

                // An empty reply skips both branches, so only the busy indicator is cleared and no
                // popup appears.
                if (JsonStr != "")
                {
                    var response = JsonConvert.DeserializeObject(JsonStr, typeof(DataTable));
                    DataTable users = (DataTable)response;
                    if (users.Rows.Count > 0)
                    {
                        Global_Variables.Global_user_cd = users.Rows[0]["user_cd"].ToString();
                        // Replacing MainPage instead of pushing removes the login page from the
                        // back stack.
                        Application.Current.MainPage = new NavigationPage(new Obnorex());
                    }
                    else
                    {
                        busyindicator.IsBusy = false;
                        popup.IsOpen = true;
                    }
                }
                busyindicator.IsBusy = false;
            }
            else
            {
                busyindicator.IsBusy = false;
                popup.IsOpen = true;
            }

        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        private bool Manage_Version()
        {
            string CnnStr = "";
            string ParamList;
            string tmpResult;
            string selVar = string.Empty;

            WebMethods wm01 = new WebMethods("http://" + Global_Variables.Global_Services_Host + "/JDSSservices.asmx/"); ;

            ParamList = "sever=" + Global_Variables.Global_Db_Host + "&DataBaseName= dbowner_Obnorex&User= dbowner_sa&Password=DB_PASSWORD_PLACEHOLDER";

            CnnStr = wm01.CallWebService("Create_Conexion_String", ParamList);

            // An empty connection string or an empty select reply falls through to false, so the
            // app carries on as if it were current.
            if (CnnStr != "")
            {
                selVar = "select versionno from ActualVersion";

                ParamList = "ConexionStr=" + Uri.EscapeDataString(CnnStr) + "&Select_var=" + selVar + "&WhereFields=&Wherevalues=";
                tmpResult = wm01.CallWebService("DisconnectedSelect", ParamList);
                if (tmpResult != "")
                {
                    var response = JsonConvert.DeserializeObject(tmpResult, typeof(DataTable));
                    DataTable vapp = (DataTable)response;
                    if (vapp.Rows.Count > 0)
                    {
                        // Plain string inequality, not a numeric comparison: 4.76 against 4.77
                        // returns true, and so would 4.76 against 4.760 or an older server value.
                        if (Global_Variables.Global_Version != vapp.Rows[0][0].ToString())
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Called from the constructor without awaiting, so the page finishes building while the
        /// alert is pending.
        /// </summary>
        private async void Get_New_Version()
        {
            var resultado = await DisplayAlert("Actualizavción", "Existe una actualización del APP, desea actualizar la versión?", "Si", "no");
            // Yes opens the installer download; No closes the app, so an outdated version cannot
            // continue.
            if (resultado)
            {
                DependencyService.Get<ILaunchChrome>()?.LaunchChromeFunct("http://www.club-downloads.example/descargas/InstaladorDeObnorex.apk");
            }
            else
            {
                DependencyService.Get<ICloseApplication>()?.closexamarinformsapplication();
            }

        }
    }
}
