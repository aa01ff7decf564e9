/*
 * Lists the open game tables and, when one is picked, connects the player to it. Each time the
 * page appears, Get_Active_Tables asks a web service for a connection string and reads the table
 * server address into Global_Variables.Host. It then loads the active sessions, with a
 * seated-player count for each table, into the list. Selecting a row runs EnterToLobby02, which
 * either shows a table page already held in Global_Variables.GametableList or connects to
 * Global_Variables.Host and Port, sends REGPL and polls the Command_Pull queue for a STASIT reply.
 * An OK subcommand adds a new table page to that shared list; other replies close the connection
 * and show an alert.
 */
using System;
using System.Net;
using System.Data;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using GlobalModels;
using System.Runtime.Serialization.Json;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace DaldeLia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NlhGames : ContentPage
    {
        public NlhGames()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs as async void from OnAppearing, so nothing waits on it and every failure has to be
        /// handled here. Each catch hides the busy indicator before alerting. The list's
        /// ItemsSource is replaced with Gameslst, which stays empty when no connection string comes
        /// back.
        /// </summary>
        private async void Get_Active_Tables()
        {
            DataSet resultado;
            DataTable dt01;
            string query;
            // Shared across loop iterations, so each row sets it explicitly, either from the count
            // reply or back to "0".
            string PlayerCount_var = "0";
            resultado = new DataSet();
            string conexionstring;
            string result = string.Empty;
            string result01;
            conexionstring = "";
            result01 = "";
            DatalayerCls DataLayer = new DatalayerCls();
            
            var Gameslst = new List<GameInfo>();

            try
            {
                 busyindicator.IsBusy = true;
                 nlhgameslst.IsEnabled = true;

                // Each call below names a method on this base address and passes its arguments as
                // one string of &-joined name=value pairs.
                WebMethods Svc = new WebMethods("http://" + Global_Variables.Global_Services_Host + "/JDSSservices.asmx/");
                result = "sever=" + Global_Variables.Global_Db_Host + "&DataBaseName= pokerdb_Obnorex&" +
                         "User= pokerdb_sa&Password=YOUR_DB_PASSWORD";

                // Task.Run keeps the blocking web call off the UI thread; the lambda writes the
                // captured conexionstring, which is read only after the await completes.
                await Task.Run(() => { conexionstring = Svc.CallWebService("Create_Conexion_String", result); });

                if (conexionstring != "")
                {
                    query = "select Ipaddress from Servers";
                    // The connection string is escaped so that any & or = inside it cannot split
                    // the argument string; the query text is appended unescaped.
                    result = "ConexionStr=" + Uri.EscapeDataString(conexionstring) + "&Select_var=" + query + "&WhereFields=&Wherevalues=";
                    await Task.Run(() => { result01 = Svc.CallWebService("DisconnectedSelect", result); });
                    if (result01 != "")
                    {
                        // The JSON reply is turned back into a DataTable by Json.NET. When Servers
                        // has rows, the first Ipaddress becomes the table host used later by
                        // EnterToLobby02; with no rows, Host keeps its earlier value.
                        dt01 = (DataTable) JsonConvert.DeserializeObject(result01, (typeof(DataTable)));
                        if (dt01.Rows.Count > 0)
                        {
                            Global_Variables.Host = dt01.Rows[0]["Ipaddress"].ToString();
                        }
                    }

                    // Each row pairs a session with a table of its game. Min_Entry is big_blind
                    // times x_amount, e.g. a big blind of 2 with x_amount 50 gives 100.
                    // ongoingTable_id becomes 1 when the left join finds an OngoingTable row for
                    // that session and table, else 0.
                    query = "select E.sesion_cd,A.Game_cd,A.descr,B.Descr BlindDescription,A.max_numberofplayer MaxPlayers,C.Tables_cd\r\n" +
                                ",Z.descr TableName,A.game_status_cd,D.big_blind, D.big_blind*x_amount Min_Entry\r\n" +
                                ", A.numb_of_player_to_start,A.numb_of_player_to_start\r\n" +
                                ", case when F.[ongoingTable_id] is not null then 1\r\n" +
                                "else\r\n" +
                                "0\r\n" +
                                "end ongoingTable_id\r\n" +
                                "from game A \r\n" +
                                "inner join BlindStructure B on A.blind_structure_cd = B.blind_structure_cd \r\n" +
                                "inner join TableXgame C on C.Game_cd = A.Game_cd \r\n" +
                                "inner join Tables Z on Z.Tables_cd = C.Tables_cd inner join BlindStructureDetail D \r\n" +
                                "on B.blind_structure_cd = D.blind_structure_cd inner join [dbo].[Sesion] E\r\n" +
                                "on E.game_cd = A.game_cd\r\n" +
                                "and E.Tables_cd = Z.Tables_cd\r\n" +
                                "left join\r\n" +
                                "[dbo].[OngoingTable] F\r\n" +
                                "on\r\n" +
                                "F.sesion_cd=E.sesion_cd\r\n" +
                                "and\r\n" +
                                "F.Tables_cd=E.Tables_cd";

                    // The filter travels separately from the SELECT: only rows whose
                    // E.sesion_status_cd equals 1001 are requested.
                    result = "ConexionStr=" + Uri.EscapeDataString(conexionstring) + "&Select_var=" + query + "&WhereFields=E.sesion_status_cd&Wherevalues=1001";

                    await Task.Run(() => { result01 = Svc.CallWebService("DisconnectedSelect", result); });

                    dt01 = (DataTable) JsonConvert.DeserializeObject(result01, (typeof(DataTable)));

                    // The per-table loop makes one web call per row, so it runs on a worker
                    // thread; Gameslst is only handed to the list after this await finishes.
                    await Task.Run(() =>
                    {
                        foreach (DataRow row in dt01.Rows)
                        {
                            // Tables_cd is parsed to int and back, so a non-numeric value throws
                            // FormatException and falls to the general catch. Only seats with
                            // playerind above zero are counted.
                            query = "select count([tablesits_id]) PlayerCount from [dbo].[TableSit] where tables_cd=" + int.Parse(row["Tables_cd"].ToString()).ToString() + " and playerind>0";

                            result = "ConexionStr=" + Uri.EscapeDataString(conexionstring) + "&Select_var=" + query + "&WhereFields=&Wherevalues=";

                            result01 = Svc.CallWebService("DisconnectedSelect", result);
                            if (result01 != "")
                            {
                                DataTable dttable01;

                                dttable01 = (DataTable) JsonConvert.DeserializeObject(result01, (typeof(DataTable)));
                                // A count query yields a single row, so Rows[0] is read directly.
                                PlayerCount_var = dttable01.Rows[0]["PlayerCount"].ToString();
                            }
                            if (result01 == "")
                                PlayerCount_var = "0";

                            // Min_Entry feeds both the decimal Min_Entry_amt and the text BuyIn,
                            // formatted with two decimals, e.g. 100 becomes "100.00".
                            // Table_Started carries the 0 or 1 from ongoingTable_id.
                            Gameslst.Add(new GameInfo()
                            {
                                Sesion_cd = int.Parse(row["sesion_cd"].ToString()),
                                Game_cd = int.Parse(row["Game_cd"].ToString()),
                                Table_cd = int.Parse(row["Tables_cd"].ToString()),
                                Tablename = row["TableName"].ToString(),
                                Blinddescr = row["BlindDescription"].ToString(),
                                BigBlind = decimal.Parse(row["big_blind"].ToString()),
                                Min_Entry_amt = decimal.Parse(row["Min_Entry"].ToString()),
                                BuyIn = decimal.Parse(row["Min_Entry"].ToString()).ToString("0.00"),
                                Playerscount = PlayerCount_var,
                                Max_Table_Players_To_Start = int.Parse(row["numb_of_player_to_start"].ToString()),
                                Table_Started = int.Parse(row["ongoingTable_id"].ToString()),
                                MaxPlayers = int.Parse(row["MaxPlayers"].ToString())
                            });
                        }
                    });
                }
                else
                {
                    await DisplayAlert("Alerta", "No se pudo obtener la lista de mesas, por favor vuelve a intentarlo.", "OK");
                }

                nlhgameslst.ItemsSource = Gameslst;
                busyindicator.IsBusy = false;
            }
            catch (WebException ex)
            {
                // Network failures only raise the alert; the general catch below also records the
                // message through DataLayer.Insert_Error under the label Start_Process_Command.
                var msg = ex.Message;
                busyindicator.IsBusy = false;
                await DisplayAlert("Alerta", "No se pudo obtener la lista de mesas, por favor vuelve a intentarlo.", "OK");
            }
            catch (Exception e)
            {
                DataLayer.Insert_Error(e.Message, "Start_Process_Command");
                busyindicator.IsBusy = false;
                await DisplayAlert("Alerta", "No se pudo obtener la lista de mesas, por favor vuelve a intentarlo.", "OK");
            }
        }

        /// <summary>
        /// Selection-changed handler; because it is async void, it only forwards to EnterToLobby02
        /// and awaits its Task.
        /// </summary>
        private async void EnterToLobby(object sender, Syncfusion.ListView.XForms.ItemSelectionChangedEventArgs e)
        {
            await EnterToLobby02(sender, e);
        }

        private async Task EnterToLobby02(object sender, Syncfusion.ListView.XForms.ItemSelectionChangedEventArgs e)
        {
            string statsitflag = "";
            int i = 0;
            string TableInfo = "";
            ComunicationLayer Comm_Layer;
            Command_Pull Cmm_Pull;
            PanPokerDbStructure T = new PanPokerDbStructure();
            ContentPage OpenTable = null;
            bool findflag = false;

            // The list is disabled while joining so that a second selection cannot start another
            // join; it is re-enabled at the end of the method.
            busyindicator.Title = "Entrando en la mesa, por favor espere...";
            busyindicator.IsBusy = true;
            nlhgameslst.IsEnabled = false;

            GameInfo selecteditem = (GameInfo)nlhgameslst.SelectedItem;

            // The queue is keyed by game, table and user, and is passed into the communication
            // layer; the server's replies are read from Cmm_Pull below.
            Cmm_Pull = new Command_Pull(selecteditem.Game_cd, selecteditem.Table_cd, Global_Variables.Global_user_cd);

            Comm_Layer = new ComunicationLayer(Cmm_Pull);

            // Field order is session, game, table, the literal NLH, name, blind text, big blind,
            // minimum entry, players to start, started flag and max players. For example, session
            // 5, game 2 and table 7 start as "5|2|7|NLH|".
            TableInfo = selecteditem.Sesion_cd.ToString() + "|" + selecteditem.Game_cd.ToString() + "|" + selecteditem.Table_cd.ToString() + "|NLH|" + selecteditem.Tablename + "|" + selecteditem.Blinddescr + "|" + selecteditem.BigBlind.ToString() + "|" + selecteditem.Min_Entry_amt.ToString() + "|" + selecteditem.Max_Table_Players_To_Start.ToString() + "|" + selecteditem.Table_Started.ToString()+"|"+selecteditem.MaxPlayers;

            // Open table pages are matched by Title against the table name, so the first page with
            // that name wins.
            foreach (ContentPage item in Global_Variables.GametableList.Children)
            {
                if (item.Title == selecteditem.Tablename)
                {
                    findflag = true;
                    OpenTable = item;
                    break;
                }
            }
            if (findflag)
            {
                // An already-open table is shown by making the shared table list the main page and
                // selecting its page; no connection is made, and the method returns before the
                // list is re-enabled.
                App.Current.MainPage = new NavigationPage(Global_Variables.GametableList);
                Global_Variables.GametableList.SelectedItem = OpenTable;
                return;
            }
            else
            {

                // Connecting blocks, so it runs off the UI thread; Client_Is_Connected then
                // decides between joining and the "not available" alert.
                await Task.Run(() => { Comm_Layer.Start_Conexion(Global_Variables.Host, Global_Variables.Port); });

                if (Comm_Layer.Client_Is_Connected())
                {
                    await Task.Run(() =>
                    {
                        // Registration is sent first. The queue is then read about every 10 ms
                        // until i reaches 3000, so there are at most 3000 reads and roughly 30
                        // seconds of sleeps. Only a STASIT command stops the loop and is removed
                        // here.
                        Register(Cmm_Pull, Comm_Layer);

                        T = Cmm_Pull.Get_First_Command_Struct();
                        i = i + 1;

                        while ((i < 3000))
                        {
                            if (T != null)
                            {
                                statsitflag = new string(T.Command).Trim();
                                if ((statsitflag == "STASIT"))
                                {
                                    Cmm_Pull.Remove_Command(T);
                                    break;
                                }
                            }
                            T = Cmm_Pull.Get_First_Command_Struct();
                            i = i + 1;
                            System.Threading.Thread.Sleep(10);
                        }

                        // On timeout i is 3000. The connection is closed and the alert is raised
                        // on the main thread, and the final else-if checks i so that the alert is
                        // not shown twice.
                        if ((statsitflag != "STASIT"))
                        {
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                busyindicator.IsBusy = false;
                                Comm_Layer.Close_Conexion();
                                DisplayAlert("Alerta", "la mesa no se encuentra disponible", "OK");
                            });
                            return;
                        }
                        // From here the flag holds the STASIT reply's SubCommand. OK opens the
                        // table; SI, LB and ER close the connection with an alert.
                        statsitflag = new string(T.SubCommand).Trim();
                    });

                    if (statsitflag == "OK")
                    {
                        await Device.InvokeOnMainThreadAsync(() =>
                        {
                            Cmm_Pull.Remove_Command(T);
                            // Adding to the UI tree happens on the main thread. The new page
                            // receives the open connection, the queue and TableInfo, and joining
                            // the shared list lets a later pick of the same name find it instead
                            // of reconnecting.
                            Global_Variables.GametableList.Children.Add(new NlhTable6Max01(Comm_Layer, Cmm_Pull, TableInfo));
                    });

                    busyindicator.IsBusy = false;
                        await Navigation.PushAsync(new CarouselViePg(selecteditem.Tablename));
                    }
                    else if (statsitflag == "SI")
                    {
                        busyindicator.IsBusy = false;
                        Comm_Layer.Close_Conexion();
                        await DisplayAlert("Alerta", "Puede que hallas estado en esta mesa recientemente, por favor vuelve a intentarlo en unos segundos.", "OK");
                    }
                    else if (statsitflag == "LB")
                    {
                        busyindicator.IsBusy = false;
                        Comm_Layer.Close_Conexion();
                        await DisplayAlert("Alerta", "Puede que hallas estado en esta mesa recientemente, por favor vuelve a intentarlo en unos segundos.", "OK");
                    }
                    else if (statsitflag == "ER")
                    {
                        busyindicator.IsBusy = false;
                        Comm_Layer.Close_Conexion();
                        await DisplayAlert("Alerta", "la mesa no se encuentra disponible", "OK");
                    }
                    else if (i < 3000) // i at 3000: no start reply, already closed and told above
                    {
                        // Reached when a STASIT reply carried a subcommand other than OK, SI, LB
                        // or ER.
                        busyindicator.IsBusy = false;
                        Comm_Layer.Close_Conexion();
                        await DisplayAlert("Alerta", "la mesa no se encuentra disponible", "OK");
                    }
                }
                else
                {
                    busyindicator.IsBusy = false;
                    await DisplayAlert("Alerta", "la mesa no se encuentra disponible", "OK");
                }
            }

            // Clearing the selection lets the same row be picked again later.
            nlhgameslst.SelectedItem = null;
            nlhgameslst.IsEnabled = true;
            busyindicator.IsBusy = false;
        }

        /// <summary>
        /// Builds a REGPL command with blank text fields and a new 1024-byte buffer and sends it.
        /// The reply is not read here but by the polling loop in EnterToLobby02.
        /// </summary>
        private void Register(Command_Pull Cmm_Pull, ComunicationLayer Comm_Layer)
        {
            PanPokerDbStructure R = new PanPokerDbStructure();
            byte[] arr1 = new byte[1024];
            R = Cmm_Pull.SetCommandValues("REGPL", "", "", "", "", "", "", "",
                                                "", "", "", "", "", "", "", "",
                                                "", "", "", "", "", "", "", "",
                                                "", "", "", "", arr1);


            Comm_Layer.Send(R, Cmm_Pull);
        }


        private void PopupClosed(object sender, EventArgs e)
        {
            Navigation.PopAsync();
        }

        /// <summary>
        /// Reloads the table list every time the page appears, including on return from another
        /// page. The call is not awaited because Get_Active_Tables is async void, and the ?. skips
        /// the bar call when no IHideButtomBar is registered.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            DependencyService.Get<IHideButtomBar>()?.ReturnFromImmersiveMode();            
            Get_Active_Tables();

        }

        private void Update_Players_Count()
        {
            Task.Run(() => {

            });
        }

        /// <summary>
        /// Returning true consumes the back press; instead of popping this page, the main page is
        /// replaced with a fresh navigation stack rooted at Obnorex.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            App.Current.MainPage = new NavigationPage(new Obnorex());
            return true;
        }
    }
}
