/*
 * Drives the app's login, version check, registration, withdrawal, bank-account and table-layout
 * screens through the program's own command runner and checks both what each screen shows and what
 * lands in the test database. Every test first calls Servers.Start_App, which starts the servers
 * once and builds a fresh App on the UI thread. Screen work runs through Servers.On_Main, and
 * Servers.Wait_Until polls for asynchronous results. Alerts are read back from the shared
 * Servers.Alerts list. Each test that changes the database or static state puts it back in a
 * finally block, so later tests see the seeded rows again.
 */
using System;
using System.IO;
using System.Linq;
using DaldeLia.Example;
using Microsoft.Data.Sqlite;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.ComboBox;
using Syncfusion.XForms.PopupLayout;
using Xamarin.Forms;
using Xunit;
using Program = DaldeLia.Example.Program;

namespace DaldeLia.Tests
{
    public class ScreensTests
    {
        // Runs one statement on the test database and answers the first value.
        private static string Sql(string Statement)
        {
            using SqliteConnection Cn = new SqliteConnection("Data Source=" + Servers.Db_Path + ";Pooling=False");
            Cn.Open();
            SqliteCommand Cmd = Cn.CreateCommand();
            Cmd.CommandText = Statement;
            // ExecuteScalar returns null when the statement yields no row, and the
            // null-conditional then gives null instead of throwing; a count(*) comes back as a
            // number, so it is compared as "0".
            return Cmd.ExecuteScalar()?.ToString();
        }

        // Opens WithDraw as the program would: pushed after login.
        private static WithDraw Open_WithDraw()
        {
            // Skips the login screen: the user code is set directly and the page is pushed on the
            // UI thread.
            Servers.Start_App();
            Global_Variables.Global_user_cd = "UserTest01";
            return Servers.On_Main(() =>
            {
                WithDraw Page01 = new WithDraw();
                ((NavigationPage)Application.Current.MainPage).PushAsync(Page01);
                return Page01;
            });
        }

        [Fact]
        public void Start_Shows_Login_And_Another_Version_Asks_To_Update()
        {
            // With the seeded version row, start shows the login page and raises no update alert.
            Assert.Equal("OBNOREX Ver. 4.76", Servers.Start_App().Title);
            Assert.False(Servers.Alerted("Existe una actualización"));

            // Console output is captured because the app's request to open the browser shows up
            // only as printed text.
            TextWriter Out = Console.Out;
            StringWriter Printed = new StringWriter();
            // Changing the version row makes the next start see a different version and ask to
            // update.
            Sql("update ActualVersion set versionno = '4.77'");
            try
            {
                Console.SetOut(Printed);
                // The alert handler pops one queued answer only when the alert has an accept
                // button, so this true accepts the update prompt once.
                Servers.Answers.Enqueue(true);
                Servers.Start_App();
                Assert.True(Servers.Alerted("Existe una actualización del APP"));
                Assert.Contains("(abre el navegador) http://www.club-downloads.example/descargas/InstaladorDeObnorex.apk", Printed.ToString());
                // Accepting the prompt opens the download and does not close the app.
                Assert.False(Phone.Closed);

                // The queue is now empty, so the handler answers false; declining the update is
                // expected to close the app.
                Servers.Start_App();
                Assert.True(Phone.Closed);
            }
            finally
            {
                Console.SetOut(Out);
                // Phone.Closed is static and would stay set for later tests unless it is reset
                // here.
                Phone.Closed = false;
                Sql("update ActualVersion set versionno = '4.76'");
            }
        }

        [Fact]
        public void Wrong_Pair_Or_Empty_Field_Opens_The_Popup_And_The_Right_Pair_Logs_In()
        {
            Login Page01 = (Login)Servers.Start_App();
            SfPopupLayout Popup = Page01.FindByName<SfPopupLayout>("popup");
            // Clearing the user code first means the Null assertion below proves that neither
            // failed attempt logged anyone in.
            Global_Variables.Global_user_cd = null;

            Servers.On_Main(() => { Program.Do("type pwdtxt mala"); Program.Do("tap Entrar"); });
            Servers.Wait_Until(() => Popup.IsOpen);
            // Typing "usertxt" with no text empties the user field, so this attempt has a password
            // but no user and must open the popup again.
            Servers.On_Main(() => { Program.Do("tap popup"); Program.Do("type usertxt"); Program.Do("type pwdtxt PASSWORD_PLACEHOLDER"); Program.Do("tap Entrar"); });
            Servers.Wait_Until(() => Popup.IsOpen);
            Assert.Null(Global_Variables.Global_user_cd);

            // The password typed in the previous step is still in its field, so only the user has
            // to be set for the correct pair.
            Servers.On_Main(() => { Program.Do("tap popup"); Program.Do("type usertxt UserTest01"); Program.Do("tap Entrar"); });
            Servers.Wait_Until(() => Program.Shown_Page() is Obnorex);
            Assert.Equal("UserTest01", Global_Variables.Global_user_cd);
        }

        [Fact]
        public void A_Password_With_Form_Characters_Logs_In()
        {
            // '+', '&', '=' and '%' have special meaning in URL-encoded form data, so this row
            // checks that the password reaches the service unchanged.
            Sql("insert into UserInApp (user_cd, password, email) values ('Nuevo03', 'a+b&c=d%', 'nuevo03@example.com')");
            try
            {
                Servers.Start_App();
                Servers.On_Main(() => { Program.Do("type usertxt Nuevo03"); Program.Do("type pwdtxt a+b&c=d%"); Program.Do("tap Entrar"); });
                Servers.Wait_Until(() => Program.Shown_Page() is Obnorex);
                Assert.Equal("Nuevo03", Global_Variables.Global_user_cd);
            }
            finally
            {
                Sql("delete from UserInApp where user_cd = 'Nuevo03'");
            }
        }

        [Fact]
        public void Register_Refuses_Differing_Passwords_And_An_Existing_User_And_Creates_A_New_One()
        {
            Servers.Start_App();
            // REGISTRATE is expected to push the Register page on top of Login.
            Servers.On_Main(() => Program.Do("tap REGISTRATE"));
            Assert.IsType<Register>(Servers.On_Main(Program.Shown_Page));
            try
            {
                Servers.On_Main(() =>
                {
                    Program.Do("type emailtxt nuevo02@example.com");
                    Program.Do("type usertxt UserTest01");
                    Program.Do("type password01 clave02");
                    Program.Do("type password02 clave03");
                    Program.Do("tap RegisterAcept");
                });
                // Alerts are recorded as "title|message", so the search string includes the title.
                Servers.Wait_Until(() => Servers.Alerted("Registro|Las contraseñas no son iguales"));

                Servers.On_Main(() => { Program.Do("type password02 clave02"); Program.Do("tap RegisterAcept"); });
                // UserTest01 already exists, so registration fails and the Register page stays
                // shown.
                Servers.Wait_Until(() => Servers.Alerted("Registro|Ha ocurrido un error"));
                Assert.IsType<Register>(Servers.On_Main(Program.Shown_Page));

                Servers.On_Main(() => { Program.Do("type usertxt Nuevo02"); Program.Do("tap RegisterAcept"); });
                // A successful registration pops back to Login and only then raises the success
                // alert, so the test waits for the page before it checks the alert.
                Servers.Wait_Until(() => Program.Shown_Page() is Login);
                Assert.True(Servers.Alerted("Registro|El usuario se ha creado con éxito !"));

                // The new account logs in
                Servers.On_Main(() => { Program.Do("type usertxt Nuevo02"); Program.Do("type pwdtxt clave02"); Program.Do("tap Entrar"); });
                Servers.Wait_Until(() => Program.Shown_Page() is Obnorex);
                Assert.Equal("Nuevo02", Global_Variables.Global_user_cd);
            }
            finally
            {
                Sql("delete from UserInApp where user_cd = 'Nuevo02'");
            }
        }

        [Fact]
        public void WithDraw_Checks_The_Account_And_The_Amount_Then_Inserts()
        {
            WithDraw Page01 = Open_WithDraw();
            // Only the seeded account is listed for UserTest01, in the form "code | bank |
            // Cta:number".
            Assert.Equal(new[] { "1 | Banco General | Cta:0401001234567" }, Page01.FindByName<SfComboBox>("AccountCmb").DataSource.Cast<string>());
            try
            {
                Servers.On_Main(() => { Program.Do("type MontoTxt 25"); Program.Do("tap Aceptar"); });
                Assert.True(Servers.Alerted("Error|Se debe seleccionar una cuenta de banco"));

                // Picks the first combo entry, then tries a non-numeric amount.
                Servers.On_Main(() => { Program.Do("pick AccountCmb 0"); Program.Do("type MontoTxt veinte"); Program.Do("tap Aceptar"); });
                Assert.True(Servers.Alerted("Error|Coloque un monto valido"));

                // A negative amount and a zero amount open no popup and insert no row.
                Servers.On_Main(() => { Program.Do("type MontoTxt -5"); Program.Do("tap Aceptar"); Program.Do("type MontoTxt 0"); Program.Do("tap Aceptar"); });
                Assert.False(Page01.FindByName<SfPopupLayout>("popup").IsOpen);
                Assert.Equal("0", Sql("select count(*) from WithDraw"));

                Servers.On_Main(() => { Program.Do("type MontoTxt 25"); Program.Do("tap Aceptar"); });
                // The accepted amount is rewritten with two decimals, so 25 becomes "25.00".
                Assert.Equal("25.00", Page01.FindByName<Entry>("MontoTxt").Text);
                Assert.True(Page01.FindByName<SfPopupLayout>("popup").IsOpen);
                // The inserted row joins account 1, status 1000 and the amount 25.0 (stored as a
                // real number) into one string; any second row would add a comma-separated entry.
                Assert.Equal("1|1000|25.0", Sql("select group_concat(bankaccount_cd || '|' || withdrawstatus_cd || '|' || amt) from WithDraw"));
            }
            finally
            {
                // Deletes every withdrawal row, so the next run's zero count holds.
                Sql("delete from WithDraw");
            }
        }

        [Fact]
        public void NewBankAccount_Inserts_The_Account_That_WithDraw_Then_Lists()
        {
            WithDraw Page01 = Open_WithDraw();
            try
            {
                Servers.On_Main(() => Program.Do("tap NewBankAccBtn"));
                NewBankAccount Page02 = (NewBankAccount)Servers.On_Main(Program.Shown_Page);
                Servers.On_Main(() =>
                {
                    Program.Do("pick BankNameCmb 1");
                    // The beneficiary name mixes '&', '+' and '%' to check that it is stored
                    // exactly as typed.
                    Program.Do("type benefusertxt Usuario & Hijos+Cia 100%");
                    Program.Do("type bankaccountnumber 0402009876543");
                    Program.Do("tap WithDrawAccept");
                });
                Servers.Wait_Until(() => Page02.FindByName<SfPopupLayout>("popup").IsOpen);

                // The new account is the second row, with code 2.
                Assert.Equal("Usuario & Hijos+Cia 100%", Sql("select bankusername from BankAccount where bankaccount_cd = 2"));

                Servers.On_Main(() => Program.Do("tap popup"));
                // Closing the popup returns to the same WithDraw instance, which reloads its
                // account list.
                Assert.Same(Page01, Servers.On_Main(Program.Shown_Page));
                Assert.Equal(new[] { "1 | Banco General | Cta:0401001234567", "2 | Banesco | Cta:0402009876543" }, Page01.FindByName<SfComboBox>("AccountCmb").DataSource.Cast<string>());
            }
            finally
            {
                // Leaves only the seeded account 1, so the list check in the withdrawal test still
                // holds.
                Sql("delete from BankAccount where bankaccount_cd > 1");
            }
        }

        [Fact]
        public void Table_Screens_Of_Other_Versions_Lay_Out_To_The_Screen()
        {
            Servers.Start_App();
            NlhTable6Max Table = Servers.On_Main(() => new NlhTable6Max());
            // Expected width and height: 720 / 1.75 ≈ 411.43 and 1480 / 1.75 × 0.9 ≈ 761.14.
            double Width = 720d / 1.75, Height = 1480d / 1.75 * 0.9;
            Grid Panel = Table.FindByName<Grid>("ActionPanel");
            Rectangle Bounds = (Rectangle)Table.FindByName<Grid>("PlayerBlock05").GetValue(AbsoluteLayout.LayoutBoundsProperty);

            // The last argument compares to 6 decimal places, which absorbs floating-point
            // rounding in the page's own arithmetic.
            Assert.Equal(Height, Table.FindByName<Grid>("TableGrid01").RowDefinitions[0].Height.Value, 6);
            Assert.Equal(Width, Panel.WidthRequest, 6);
            // The action panel's height is 11.71875 % of the layout height, about 89.20.
            Assert.Equal(Height * 11.71875 / 100, Panel.HeightRequest, 6);
            // X and Y are fractions of the layout because the flags are PositionProportional; the
            // width is absolute (28.5 % of 411.43 ≈ 117.26).
            Assert.Equal((1d, 0.29), (Bounds.X, Bounds.Y));
            Assert.Equal(Width * 28.5 / 100, Bounds.Width, 6);
            Assert.Equal(AbsoluteLayoutFlags.PositionProportional, Table.FindByName<Grid>("PlayerBlock05").GetValue(AbsoluteLayout.LayoutFlagsProperty));

            // The Tabletest page opens with Fold hidden, Raise shown and the amount preset to
            // "99999.00".
            Tabletest Test = Servers.On_Main(() => new Tabletest());
            Assert.False(Test.FindByName<SfButton>("FoldBtn").IsVisible);
            Assert.True(Test.FindByName<SfButton>("RaiseBtn").IsVisible);
            Assert.Equal("99999.00", Test.FindByName<Entry>("ActionAmountTxt").Text);
        }
    }
}
