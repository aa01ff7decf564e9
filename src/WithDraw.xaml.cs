/*
 * A withdrawal-request page where the user picks one of their bank accounts and enters an amount.
 * Each time the page appears, it asks the web service for a connection string, selects the user's
 * BankAccount rows and fills the combo with "code | bank | Cta:number" entries. On accept, it
 * validates the choice and amount, gets a connection string again and inserts a WithDraw row with
 * status 1000 and the current date and time. It then opens a success or error popup, and closing
 * either popup leaves the page.
 */
using Newtonsoft.Json;
using System;
using System.Data;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.SfBusyIndicator.XForms;
using Syncfusion.XForms.PopupLayout;
using Syncfusion.XForms.Buttons;

namespace DaldeLia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WithDraw : ContentPage
    {
        public WithDraw() 
        {
            InitializeComponent();
            // Sizes are percentages of the screen in density-independent units; for example, width
            // 1080 at density 3 gives 360, so the amount frame requests 216.
            MontoFrm.WidthRequest = Global_Variables.ScreenWidth / Global_Variables.density * 60 / 100;
            NewBankAccBtn.WidthRequest = Global_Variables.ScreenWidth / Global_Variables.density * 30 / 100;
            NewBankAccBtn.HeightRequest = Global_Variables.ScreenHeight / Global_Variables.density * 7 / 100;

        }

        private void AceptarBtn_Clicked(object sender, EventArgs e)
        {
            String Query = "",Params="";

            if (AccountCmb.SelectedItem==null)
            {
                DisplayAlert("Error", "Se debe seleccionar una cuenta de banco", "OK");
                return;
            }

            // Rejects text that does not parse, as well as zero and negative amounts.
            if (Decimal.TryParse(MontoTxt.Text, out decimal Monto) == false || Monto <= 0)
            {
                DisplayAlert("Error", "Coloque un monto valido", "OK");
                return;
            }

            WebMethods _webmethods = new WebMethods("http://" + Global_Variables.Global_Services_Host + "/JDSSservices.asmx/");

            Query = "sever=" + Global_Variables.Global_Db_Host + "&DataBaseName= example_db&User= example_user&Password=<password>";
            Query = _webmethods.CallWebService("Create_Conexion_String", Query);
            // An empty reply means no connection string was returned, and the method ends without
            // showing either popup.
            if (Query != "")
            {
                // Options are built as "code | bank | Cta:number" in FillActualBankAccount, so the
                // first segment is the bankaccount_cd.
                string[] Selements = AccountCmb.Text.Split('|');
                // Values are '|'-separated in the same order as the field list. The amount is the
                // raw text, which MontoTextChnd has usually reformatted to two decimals.
                Params = "ConexionStr=" + Uri.EscapeDataString(Query) +
                    "&table_Var=WithDraw&FieldsToBeInserted=bankaccount_cd|withdrawstatus_cd|amt|date_of_withdraw|Time_of_withdraw&ValiuesToBeInserted=" +
                    Selements[0].Trim() + "|1000|" + MontoTxt.Text + "|" + DateTime.Now.ToShortDateString() + "|"+ DateTime.Now.ToShortTimeString();

                Query = _webmethods.CallWebService("DisconnectedInsert", Params);

                // Any non-empty reply counts as success.
                if (Query!="")
                {
                    popup.IsOpen = true;
                } else
                {
                    popuperr.IsOpen = true;
                }
            }
        }

        private void FillActualBankAccount()
        {
            string Params;
            WebMethods _webmethods = new WebMethods("http://" + Global_Variables.Global_Services_Host + "/JDSSservices.asmx/");

            Params = "sever=" + Global_Variables.Global_Db_Host + "&DataBaseName= example_db&User= example_user&Password=<password>";
           var Query = _webmethods.CallWebService("Create_Conexion_String", Params);

            if (Query!="")
            {
                string Select = "select bankaccount_cd,user_cd,bankname,bankusername,bankaccountnumber from BankAccount";
                Params = "ConexionStr=" + Uri.EscapeDataString(Query) + "&Select_var=" + Select + "&WhereFields=user_cd&Wherevalues=" + Uri.EscapeDataString(Global_Variables.Global_user_cd);
                var Result = _webmethods.CallWebService("DisconnectedSelect", Params);

                if (Result != "")
                {
                    // The JSON reply becomes a DataTable, and its columns are then read by name.
                    var Tb_Ba_Accounts = (DataTable)JsonConvert.DeserializeObject(Result, (typeof(DataTable)));
                    string[] Cmboptions = new string[Tb_Ba_Accounts.Rows.Count];

                    int i = 0;
                    foreach (DataRow row in Tb_Ba_Accounts.Rows)
                    {
                        Cmboptions[i] = row["bankaccount_cd"].ToString() + " | " + row["bankname"] + " | Cta:" + row["bankaccountnumber"];
                        i++;
                    }

                    // If either call returns empty, the combo keeps whatever items it already had.
                    AccountCmb.DataSource = Cmboptions;
                }
            }
        }

        private void CloseWithDrawMessage(Object sender, EventArgs e)
        {
            popup.IsOpen = false;
            popuperr.IsOpen = false;
            // Both popups share this handler, so both are closed before the page is popped.
            Navigation.PopAsync();
        }

        private void MontoTextChnd(object sender, EventArgs e)

        {
            if(decimal.TryParse(MontoTxt.Text, out _ ))
            {
                // Reformats a parsed value, for example "5" becomes "5.00".
                MontoTxt.Text = decimal.Parse(MontoTxt.Text).ToString("0.00");
            }
        }

        private void NewBankAccBtn_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new NewBankAccount());
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Reloading on every appearance means an account added on the NewBankAccount page
            // shows up after navigating back.
            FillActualBankAccount();

        }
    }
}
