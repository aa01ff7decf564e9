/*
 * Page that sizes its input layouts to the screen and saves a bank account row through a web
 * service. The accept handler starts an async routine that, on a worker thread, asks the service
 * for a connection string, reads the user's BankAccount rows, then inserts a new one from the
 * three entry fields plus the global user code. Back on the UI thread a success or error popup
 * opens, and closing either message pops the page.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DaldeLia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewBankAccount : ContentPage
    {
        public NewBankAccount()
        {
            InitializeComponent();
            // Converts pixels to device-independent units and takes 75 percent; for example width
            // 1080 at density 3 gives 1080 / 3 * 75 / 100 = 270.
            beneflayout.WidthRequest = Global_Variables.ScreenWidth / Global_Variables.density * 75 / 100;
            bankacclayout.WidthRequest = Global_Variables.ScreenWidth / Global_Variables.density * 75 / 100;
            amountlayout.WidthRequest = Global_Variables.ScreenWidth / Global_Variables.density * 75 / 100;
            WithDrawAccept.WidthRequest = Global_Variables.ScreenWidth / Global_Variables.density * 75 / 100;
            BankNameLayout.WidthRequest = Global_Variables.ScreenWidth / Global_Variables.density * 75 / 100;
        }

        private void WithDrawAccept_Btn(object sender, EventArgs e)
        {
            WithDrawAccept_BtnAsync();
        }

        private async void WithDrawAccept_BtnAsync()
        {
            string ParamList, Query, JsonStr;
            string CnnStr = "";
            bool ExecGlg = false;

            // Runs the blocking service calls off the UI thread; the code after the await resumes
            // on the UI context, where the popups can be opened.
            await Task.Run(() =>
            {
                WebMethods mws = new WebMethods("http://" + Global_Variables.Global_Services_Host + "/" + "JDSSservices.asmx/");

                ParamList = "sever=" + Global_Variables.Global_Db_Host + "&" + "DataBaseName= app_db" + "&" + "User= app_user" + "&" + "Password=" + "YOUR_DB_PASSWORD";
                CnnStr = mws.CallWebService("Create_Conexion_String", ParamList);

                // An empty reply skips both later calls and leaves ExecGlg false, so the error
                // popup shows.
                if (CnnStr != "")
                {
                    Query = "select bankaccount_cd,user_cd,bankname,bankusername,bankaccountnumber from BankAccount";
                    ParamList = "ConexionStr=" + Uri.EscapeDataString(CnnStr) + "&" + "Select_var=" + Query + "&" + "WhereFields=user_cd" + "&" + "Wherevalues=" + Uri.EscapeDataString(Global_Variables.Global_user_cd);
                    JsonStr = mws.CallWebService("DisconnectedSelect", ParamList);

                    // Names and values are both pipe-separated and paired by position, so the four
                    // of each must stay in the same order.
                    ParamList = "ConexionStr=" + Uri.EscapeDataString(CnnStr) + "&" + "table_Var=BankAccount" + "&" + "FieldsToBeInserted=user_cd" + "|" + "bankname" + "|" + "bankusername" + "|" + "bankaccountnumber" + "&" + "ValiuesToBeInserted=" + Uri.EscapeDataString(Global_Variables.Global_user_cd + "|" + BankNameCmb.Text + "|" + benefusertxt.Text + "|" + bankaccountnumber.Text);
                    CnnStr = mws.CallWebService("DisconnectedInsert", ParamList);
                    // Only a numeric reply above zero counts as success; text, 0 or an empty reply
                    // leaves the flag false.
                    if (int.TryParse(CnnStr, out int inserted) && inserted > 0)
                    {
                        ExecGlg = true;
                    }

                }
            });

            if (ExecGlg)
            {

                popup.IsOpen = true;
            }
            else
            {
                popuperr.IsOpen = true;

            }
        }
        /// <summary>
        /// Closes both popups, since either may be the one showing.
        /// </summary>
        private void CloseWithDrawMessage(object sender, EventArgs e)
        {
            Navigation.PopAsync();
            popup.IsOpen = false;
            popuperr.IsOpen = false;
        }
    }
}
