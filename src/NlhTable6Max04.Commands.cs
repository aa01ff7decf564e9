/*
 * Turns server messages into updates on the poker table page. A background loop takes command
 * structures from the shared Cmm_Pull queue and passes each one to Process_Commands. That method
 * reads the trimmed command code and calls a handler that updates seat, bet, pot and board
 * controls, posting those changes to the UI thread through Device.BeginInvokeOnMainThread. A
 * second background loop watches Comm_Layer, and when the client drops it rebuilds the queue and
 * the communication layer, then registers again and asks to re-enter the table. Both loops run
 * until Command_Stop_Flag becomes nonzero. Handlers read char-array fields, trim and parse them,
 * and map server seat numbers to on-screen seats with Get_Table_Relative_Pos.
 */
using Plugin.SimpleAudioPlayer;
using Syncfusion.XForms.Buttons;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GlobalModels;

namespace DaldeLia
{
    public partial class NlhTable6Max04 : ContentPage
    {
        /// <summary>
        /// Procesamiento de los comandos entrantes en la cola
        /// </summary>
        private void Start_Process_Command()
        {
            PanPokerDbStructure T;
            // One data layer instance per call, used only to log exceptions from the loop under
            // the tag Start_Process_Command.
            DatalayerCls DataLayer = new DatalayerCls();
            int count = 0;
            // The loop runs on a thread-pool task and its task is discarded, so this method
            // returns at once; exceptions inside are handled by the loop's own catch.
            _ = Task.Run(async () =>
            {
                Command_Stopped = 1;
                DateTime actualtime = DateTime.Now;
                DateTime starttime = DateTime.Now;
                DateTime starttime01 = DateTime.Now;
                DateTime actualtime01 = DateTime.Now;
                // Clears the disconnect state so the first passes take commands instead of leaving
                // the table.
                IsDisconnectedVar = false;
                // There is no delay between passes, so the queue is polled continuously until
                // Command_Stop_Flag turns nonzero.
                while (Command_Stop_Flag == 0)
                {
                    try
                    {

                        // Si estoy conectado, procesa los comandos con normalidad
                        if (IsDisconnectedVar == false)
                        {
                            // A null result means nothing is queued yet; the check below skips it
                            // and the loop polls again.
                            T = Cmm_Pull.Get_First_Command_Struct();
                            if (T != null)
                            {
                                // Codes are trimmed before comparing, so trailing spaces in the
                                // char array don't affect the match; SNDSTA and HRTBT are never
                                // dispatched from here.
                                if (new string(T.Command).Trim() != "SNDSTA" && new string(T.Command).Trim() != "HRTBT")
                                {
                                    // Process_Commands runs synchronously and logs its own
                                    // failures, so its bool result is ignored and the command is
                                    // removed whether or not its handler succeeded.
                                    _ = Process_Commands(T);
                                    _ = Cmm_Pull.Remove_Command(T);
                                    count = 1;
                                }
                            }
                        }
                        else
                        {
                            // While IsDisconnectedVar is true no command is taken; the page
                            // instead leaves the table with a connection message.
                            Leave_From_table_BY_Error_Msg("Conección", "Se ha desconectado del servidor");
                        }

                    }
                    catch (Exception e)
                    {
                        // The exception message is logged and the loop keeps running, so one bad
                        // pass does not stop command processing.
                        DataLayer.Insert_Error(e.Message, "Start_Process_Command");
                    }
                }
            });
        }

        // Mensajes de Alerta
        private async Task AlertSub(string title, string msg)
        {
            // DisplayAlert must run on the UI thread; the alert is only posted there, so AlertSub
            // returns without waiting for the user to dismiss it.
            Device.BeginInvokeOnMainThread(async () =>
            {
                await DisplayAlert(title, msg, "OK");
            });
        }



        /// <summary>
        /// Reingreso de la comunicación en el caso de pérdida de conexión
        /// </summary>
        /// <returns></returns>
        private async Task Re_Enter_To_Table()
        {
            // Acts only when the client reports it is not connected and the page has not been told
            // to stop.
            if (!Comm_Layer.Client_Is_Connected() && Command_Stop_Flag == 0)
            {
                // Pending commands from the dropped connection are discarded before the queue
                // object is replaced.
                Cmm_Pull.ClearCommandPull();

                Comm_Layer = null;
                Cmm_Pull = null;

                // The new queue is keyed by the game, table and user codes. It has to exist before
                // the communication layer below, which is built around it.
                Cmm_Pull = new Command_Pull(Public_Game_cd, Public_Tables_cd, Global_Variables.Global_user_cd);
                // Incoming messages on the new connection are tied to the new queue, which
                // Start_Process_Command reads through the Cmm_Pull field.
                Comm_Layer = new ComunicationLayer(Cmm_Pull);
                // Connects to the host and port held in Global_Variables.
                Comm_Layer.Start_Conexion(Global_Variables.Host, Global_Variables.Port);

                // Si la conexión con el Servidor fue satisfactoria
                if (Comm_Layer.Client_Is_Connected())
                {
                    // The freshly built pair is passed in explicitly, so REGPL goes out over the
                    // new connection. The seat status is then cleared so that only a later STASIT
                    // sets it again.
                    Register(Cmm_Pull, Comm_Layer);
                    Status_Sit_Value = "";
                    Status_Sit_Flag = false;

                    // Asks the server to seat this client again at Global_Myposition.
                    await Send_Enter_Table(Global_Myposition);
                }
            }
        }



        /// <summary>
        /// Procesamiento en segundo plano del monitor de la conexión
        /// </summary>
        private async void IsConnected()
        {
            // IsConnected is async void, so callers cannot await it; this data layer is only used
            // to log errors from the monitor loop.
            DatalayerCls DataLayer = new DatalayerCls();
            IsDisconnectedVar = false;
            // The monitor runs on the thread pool and polls without delay until Command_Stop_Flag
            // becomes nonzero.
            await Task.Run(async () =>
            {
                // Remembers across passes that a drop was seen, so the recovery steps below run
                // once after the connection comes back.
                bool desconectado = false;

                while (Command_Stop_Flag == 0)
                {
                    if (IsDisconnectedVar == false)
                    {
                        try
                        {
                            // A drop forces a full garbage collection and then a rebuild attempt
                            // through Re_Enter_To_Table.
                            if (!Comm_Layer.Client_Is_Connected())
                            {
                                desconectado = true;
                                GC.Collect();
                                await Re_Enter_To_Table();
                            }

                            // Checked again after the rebuild attempt, so a successful reconnect
                            // is handled in the same pass. Example: a drop sets desconectado,
                            // Re_Enter_To_Table reconnects, and this branch then sends REGPL and
                            // OBSIN.
                            if (Comm_Layer.Client_Is_Connected())
                            {
                                // Si estoy desconectado pero mi conexión se reestablece envía el comando REGPL para que el servidor me envíe el estado de la mesa
                                if (desconectado)
                                {
                                    desconectado = false;

                                    Register(Cmm_Pull, Comm_Layer);
                                    // OBSIN is both handed to Cmm_Pull through Enqueue_Command and
                                    // sent to the server with the game, table, user and seat codes
                                    // as strings.
                                    Cmm_Pull.Enqueue_Command("OBSIN");
                                    // The task returned by Send is discarded, so the loop
                                    // continues without waiting for the send to finish.
                                    _ = Comm_Layer.Send(new PanPokerDbStructure()
                                    {
                                        Command = "OBSIN".ToCharArray(),
                                        Game_cd = Public_Game_cd.ToString().ToCharArray(),
                                        Table_cd = Public_Tables_cd.ToString().ToCharArray(),
                                        User_cd = Global_Variables.Global_user_cd.ToCharArray(),
                                        Player_Pos = Global_Myposition.ToString().ToCharArray()
                                    }, Cmm_Pull);

                                    // Clears the seat status so that only a fresh STASIT after
                                    // reconnecting sets it.
                                    Status_Sit_Value = "";
                                    Status_Sit_Flag = false;


                                    //Si la posición del jugador es superior a 10 realiza la solicitud de ingreso a la mesa
                                    if (Global_Myposition > 10)
                                    {
                                        // Example: with Global_Myposition 11 a second entry
                                        // request is sent for seat 11; with 3 nothing more is sent
                                        // here.
                                        await Send_Enter_Table(Global_Myposition);
                                    }
                                }
                            }

                        }
                        catch (Exception e)
                        {
                            // Logged under IsConnected; the loop keeps monitoring.
                            DataLayer.Insert_Error(e.Message, "IsConnected");
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Comando de incicio. Se utiliza una marca de tiempo para que sea enviado solo una vez en cada ocación
        /// </summary>
        private void Register(Command_Pull Cmm_Pull, ComunicationLayer Comm_Layer)
        {
            // The parameters shadow the page's Cmm_Pull and Comm_Layer fields, so the caller
            // chooses which queue and connection carry REGPL. This empty structure is replaced by
            // the result of SetCommandValues.
            PanPokerDbStructure Sender_Structure = new PanPokerDbStructure();
            // A zeroed 1024-byte buffer passed as the last argument of SetCommandValues.
            byte[] msg = new byte[1024];
            // REGPL is built with every other text field set to an empty string.
            Sender_Structure = Cmm_Pull.SetCommandValues(
            "REGPL",
            "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", msg);
            // The send is not awaited; Register returns as soon as it has been started.
            Comm_Layer.Send(Sender_Structure, Cmm_Pull);
        }

        /// <summary>
        /// Procesamiento de comandos recibidos desde el Servidor
        /// </summary>
        private bool Process_Commands(PanPokerDbStructure T)
        {
            // Used only to log exceptions thrown by a handler.
            DatalayerCls DataLayer = new DatalayerCls();

            try
            {
                // Dispatch is on the trimmed code. A code with no case does nothing and still
                // returns true; STPTUR is handled inline by setting Global_Turn_Flag.
                switch (new string(T.Command).Trim())
                {
                    case "SHWNE":
                        SHWNE(T);
                        break;

                    case "USRST":
                        USRST(T);
                        break;

                    case "MOBT":
                        MOBT(T);
                        break;

                    case "PUTSM":
                        PUTSM(T);
                        break;

                    case "PUTBI":
                        PUTBI(T);
                        break;

                    case "POTBL":
                        POTBL(T);
                        break;

                    case "DEALP":
                        DEALP(T);
                        break;

                    case "WPACT":
                        WPACT(T);
                        break;

                    case "SONGO":
                        SONGO(T);
                        break;

                    case "PLACT":
                        PLACT(T);
                        break;

                    case "UPDPB":
                        UPDPB(T);
                        break;

                    case "CLBET":
                        CLBET();
                        break;

                    case "FLOP":
                        FLOP(T);
                        break;

                    case "WINAM":
                        WINAM(T);
                        break;

                    case "CLRTB":
                        CLRTB();
                        break;

                    case "ADDSP":
                        ADDSP(T);
                        break;

                    case "TURN":
                        TURN(T);
                        break;

                    case "RIVER":
                        RIVER(T);
                        break;

                    case "SHWAV":
                        SHWAV(T);
                        break;

                    case "GUSRBL":
                        GUSRBL(T);
                        break;

                    case "IMBCK":
                        IMBCK(T);
                        break;

                    case "CLSIT":
                        CLSIT(T);
                        break;

                    case "CLRPLY":
                        CLRPLY(T);
                        break;

                    case "SHCRD":
                        SHCRD(T);
                        break;

                    case "STPTUR":
                        Global_Turn_Flag = true;
                        break;

                    case "BIGWAI":
                        BIGWAI();
                        break;

                    case "OFFWAI":
                        OFFWAI(T);
                        break;


                    case "CLRPO":
                        CLRPO();
                        break;

                    case "PUTBIG":
                        PUTBIG(T);
                        break;

                    case "STASIT":
                        STASIT(T);
                        break;

                    case "CHATT":
                        CHATT(T);
                        break;

                    case "TPOTBL":
                        TPOTBL(T);
                        break;

                    case "ADDFO":
                        ADDFO(T);
                        break;

                    case "SHWBB":
                        SHWBB(T);
                        break;

                    case "CLRACA":
                        CLRACA(T);
                        break;

                    case "CLRSMG":
                        CLRSMG();
                        break;

                    case "SBOARD":
                        SBOARD(T);
                        break;

                    case "SHWSMG":
                        SHWSMG(T);
                        break;

                    case "CLSTBL":
                        CLSTBL();
                        break;
                }
                // True means the matched handler, if any, returned without throwing.
                return true;
            }
            catch (Exception e)
            {
                // Handler exceptions, such as a FormatException from parsing an empty numeric
                // field, are logged under the tag Listen_Connection_Status and reported as false.
                DataLayer.Insert_Error(e.Message, "Listen_Connection_Status");
                return false;
            }
        }



        /// <summary>
        /// Cierre de mesa por parte del Dealer
        /// </summary>
        private void CLSTBL()
        {
            // Closing the table by the dealer uses the same exit path as a lost connection, with
            // its own message.
            Leave_From_table_BY_Error_Msg("Información", "La mesa se ha cerrado");
        }


        /// <summary>
        /// Oculta el mensaje de salida visualmente
        /// </summary>
        private void CLRSMG()
        {
            // EnableOptions is called on the calling thread, before the hide is posted to the UI
            // thread.
            EnableOptions();
            Device.BeginInvokeOnMainThread(() =>
            {

                StartMessageStack.IsVisible = false;
            });
        }

        /// <summary>
        /// Muestra el mensaje de salida visualmente
        /// </summary>
        /// <param name="T"></param>
        private void SHWSMG(PanPokerDbStructure T)
        {
            // The command's contents are not read; it only shows the message stack.
            Device.BeginInvokeOnMainThread(() =>
            {

                StartMessageStack.IsVisible = true;

            });
        }


        /// <summary>
        /// Comando para esconder la hilera de letras que indican cuál es el jugador activo en ese momento de la apuesta
        /// </summary>
        /// <param name="T"></param>
        private void CLRACA(PanPokerDbStructure T)
        {
            int Player_rel_pos = 0;

            // int.Parse throws on an empty or non-numeric field, and Process_Commands catches it
            // and logs it.
            int Player_pos = int.Parse(new string(T.Player_Pos).Trim());
            int Table_Max_Players = int.Parse(new string(T.MaxTablePlayers).Trim());

            // Relative seats are 1-based and the control arrays are 0-based, so relative seat 1
            // uses index 0.
            Player_rel_pos = Get_Table_Relative_Pos(Player_pos, Table_Max_Players);

            Device.BeginInvokeOnMainThread(() =>
            {
                PlyActiveCard[Player_rel_pos - 1].IsVisible = false;
            });
        }


        /// <summary>
        /// Comando para mostrar las luces que indican hacia dónde se mueve el botón del Dealer.
        /// </summary>
        /// <param name="T"></param>
        private void SHWBB(PanPokerDbStructure T)
        {
            // Every field is parsed even though only Button_Pos decides which lights are shown, so
            // a malformed blind field makes the whole command fail.
            int Table_Max_Players = int.Parse(new string(T.MaxTablePlayers).Trim());

            int Small_Blind_Pos = int.Parse(new string(T.Small_Blind_Pos).Trim());
            int Big_Blind_Pos = int.Parse(new string(T.Big_Blind_Pos).Trim());
            int Button_Pos = int.Parse(new string(T.Button_Pos).Trim());

            decimal Big_Blind = decimal.Parse(new string(T.Big_Blind).Trim());
            decimal Small_Blind = decimal.Parse(new string(T.Small_Blind).Trim());

            int Player_rel_pos = 0;

            // The button's server seat is mapped to the on-screen seat before Lit_DealButtons
            // lights it.
            Player_rel_pos = Get_Table_Relative_Pos(Button_Pos, Table_Max_Players);
            Lit_DealButtons(Player_rel_pos);
        }


        /// <summary>
        /// Habilita el botón de fondos
        /// </summary>
        /// <param name="T"></param>
        private void ADDFO(PanPokerDbStructure T)
        {
            // Enables the funds button; the command's fields are not read.
            Device.BeginInvokeOnMainThread(() =>
            {
                FondosBtn.IsEnabled = true;
            });
        }

        /// <summary>
        /// Guarda el estado de la silla indicado en la variable SubCommand
        /// </summary>
        /// <param name="T"></param>
        private void STASIT(PanPokerDbStructure T)
        {
            // Stores the trimmed SubCommand; Status_Sit_Flag marks that a value has arrived, and
            // both are cleared again after a reconnect.
            Status_Sit_Value = new string(T.SubCommand).Trim();
            Status_Sit_Flag = true;
            return;
        }

        /// <summary>
        /// Pone el valor de la apuesta dependiendo del SubCommand (Si tiene valor Lobby, se muestra en el lobby)
        /// </summary>
        /// <param name="T"></param>
        private void PUTBIG(PanPokerDbStructure T)
        {
            // The comparison is case-sensitive: only exactly LOBBY keeps the server seat number
            // instead of mapping it to a relative seat.
            string subcmdl = new string(T.SubCommand).Trim();
            int Player_pos = int.Parse(new string(T.Player_Pos).Trim());
            // PosAlt keeps the server seat number before any mapping, and that number is recorded
            // in Big_No_Wait_List.
            int PosAlt = Player_pos;

            int Table_Max_Players = int.Parse(new string(T.MaxTablePlayers).Trim());

            decimal Big_Blind_Amt = decimal.Parse(new string(T.Big_Blind).Trim());

            if (subcmdl != "LOBBY")
            {
                Player_pos = Get_Table_Relative_Pos(Player_pos, Table_Max_Players);
            }

            // One entry is added for each PUTBIG received; entries already in the list for the
            // same seat are not checked.
            Big_No_Wait_List.Add(new Big_No_Wait { Big_No_Wait_Ind = true, Big_No_Wait_Pos = PosAlt });

            Device.BeginInvokeOnMainThread(() =>
            {
                // The big blind is shown with two decimals, for example 2 becomes 2.00, and the
                // chip icon and label are made visible.
                BetLbl[Player_pos - 1].Text = Big_Blind_Amt.ToString("0.00");
                BetIcon[Player_pos - 1].IsVisible = true;
                BetLbl[Player_pos - 1].IsVisible = true;
            });
        }


        /// <summary>
        /// Comando para limpiar la lista de Pots
        /// </summary>
        private void CLRPO()
        {
            // Resets slot 0 of the pot labels to 0.00 and keeps it visible.
            Device.BeginInvokeOnMainThread(() =>
                         {
                             SidePotTxt[0].Text = "0.00";
                             SidePotTxt[0].IsVisible = true;
                             SidePoticon[0].IsVisible = true;
                         });
        }

        /// <summary>
        /// Definición de las acciones que se ejecutan cuando el jugador oprime el botón de cambio de Espera al siguiente ciclo
        /// </summary>
        private void BigWaitChng(object sender, EventArgs e)
        {

            // Handler for the wait-for-big checkbox: unchecked sends OFFWAI, checked sends ONWAI,
            // each with empty fields and a zeroed buffer.
            byte[] msg = new byte[1024];
            // Nothing is sent if the command queue has not been created.
            if (Cmm_Pull != null)
            {
                PanPokerDbStructure Sender_Structure;
                if (WaitForBigChk.IsChecked == false)
                {
                    Sender_Structure = Cmm_Pull.SetCommandValues(
                "OFFWAI", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", msg);
                    SendSerialized(Sender_Structure);
                    // Returns early so that the ONWAI path below is not also sent.
                    return;

                }
                Sender_Structure = Cmm_Pull.SetCommandValues(
                    "ONWAI", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", msg);
                SendSerialized(Sender_Structure);

            }
        }


        /// <summary>
        /// Muestra botón wait for big
        /// </summary>
        private void BIGWAI()
        {
            // Shows the wait-for-big checkbox already checked.
            Device.BeginInvokeOnMainThread(() =>
            {
                WaitForBigChk.IsChecked = true;
                WaitForBigChk.IsVisible = true;
            });
        }


        /// <summary>
        /// Comando que esconde el botón wait for big
        /// </summary>
        /// <param name="T"></param>
        private void OFFWAI(PanPokerDbStructure T)
        {
            int Player_pos = int.Parse(new string(T.Player_Pos).Trim());
            int Table_Max_Players = int.Parse(new string(T.MaxTablePlayers).Trim());

            Player_pos = Get_Table_Relative_Pos(Player_pos, Table_Max_Players);

            Device.BeginInvokeOnMainThread(() =>
            {
                // The hide applies only when the command's server seat equals this client's
                // Global_Myposition. Example: Global_Myposition 4 and Player_Pos 4 hide it, while
                // Player_Pos 2 leaves it shown.
                if (int.Parse(new string(T.Player_Pos).Trim()) == Global_Myposition)
                {
                    WaitForBigChk.IsChecked = false;
                    WaitForBigChk.IsVisible = false;
                }
            });
        }


        /// <summary>
        /// Comando para mostrar las cartas de los adjacentes: Jugadores de al lado que tengan cartas boca abajo.
        /// </summary>
        /// <param name="T"></param>
        private void SHCRD(PanPokerDbStructure T)
        {
            // Parsing happens before the try, so a malformed seat or table-size field is caught by
            // Process_Commands rather than here.
            int Table_Max_Players = Convert.ToInt32(new string(T.MaxTablePlayers).Trim());
            int Player_pos = Convert.ToInt32(new string(T.Player_Pos).Trim());
            Player_pos = Get_Table_Relative_Pos(Player_pos, Table_Max_Players);
            DatalayerCls DataLayer = new DatalayerCls();
            try
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    PlyActiveCard[Player_pos - 1].IsVisible = false;

                    // Relative seat 1 only loses its active marker; seats 2 and above have their
                    // two face-down cards redrawn.
                    if (Player_pos > 1)
                    {
                        // Index 5, which is relative seat 6, hides Card02 first instead of Card01;
                        // both images are set again below.
                        if (Player_pos - 1 != 5)
                        {
                            Playercard[Player_pos - 1].Card01.IsVisible = false;
                        }
                        else
                        {
                            Playercard[Player_pos - 1].Card02.IsVisible = false;
                        }

                        // Stored cards are matched on Player_Pos equal to the array index.
                        // Example: relative seat 3 looks up entries with Player_Pos 2, Card_Ind 1
                        // supplies Card1 and Card_Ind 2 supplies Card2.
                        List<Adjacent_Players_Card_Cls> cards = Adjacent_Players_Card.FindAll(p => p.Player_Pos == Player_pos - 1);

                        // If no entry with that Card_Ind exists, Find returns null and reading its
                        // card property throws.
                        Adjacent_Players_Card_Cls Adjacent_Players_Card_Tmp = cards.Find(p => p.Card_Ind == 1);
                        Playercard[Player_pos - 1].Card01.Source = Adjacent_Players_Card_Tmp.Card1;
                        Playercard[Player_pos - 1].Card01.IsVisible = true;

                        Adjacent_Players_Card_Tmp = cards.Find(p => p.Card_Ind == 2);
                        Playercard[Player_pos - 1].Card02.Source = Adjacent_Players_Card_Tmp.Card2;
                        Playercard[Player_pos - 1].Card02.IsVisible = true;
                    }
                });
            }
            catch (Exception err)
            {
                DataLayer.Insert_Error(err.Message, "SHCRD");
            }
        }


        /// <summary>
        /// Comando para limpiar visualmente visualmente las cartas, la imagen y las notificaciones de cartas boca abajo de un jugador
        /// </summary>
        /// <param name="T"></param>
        private void CLSIT(PanPokerDbStructure T)
        {
            string subcmdl = new string(T.SubCommand).Trim();

            int Table_Max_Players = Convert.ToInt32(new string(T.MaxTablePlayers).Trim());
            int Player_pos = Convert.ToInt32(new string(T.Player_Pos).Trim());


            // Case-sensitive: only exactly Lobby keeps the server seat number.
            if (subcmdl != "Lobby")
            {
                Player_pos = Get_Table_Relative_Pos(Player_pos, Table_Max_Players);
            }
            Device.BeginInvokeOnMainThread(() =>
            {
                PlayerBloc[Player_pos - 1].IsVisible = false;
                PlyActiveCard[Player_pos - 1].IsVisible = false;
            });
            // Clear_Single_Player_Cards posts its own UI action, which is queued after the hide
            // above.
            Clear_Single_Player_Cards(Player_pos);
        }


        /// <summary>
        /// Comando para visualmente seleccionar y mostrar la silla en la que el jugador está ubicado.
        /// </summary>
        /// <param name="T"></param>
        private void IMBCK(PanPokerDbStructure T)
        {
            int Table_Max_Players = Convert.ToInt32(new string(T.MaxTablePlayers).Trim());
            int Player_pos = Convert.ToInt32(new string(T.Player_Pos).Trim());
            Player_pos = Get_Table_Relative_Pos(Player_pos, Table_Max_Players);
            if (Player_pos == 1)
            {
                Clear_Single_Player_Cards(Player_pos);
                Device.BeginInvokeOnMainThread(() =>
                {
                    ImBackBtn.IsVisible = true;
                    ImBackBtn.IsEnabled = true;
                    PlyActiveCard[Player_pos - 1].IsVisible = false;
                    PlayerBloc[Player_pos - 1].IsEnabled = false;
                });
            }
            else
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    PlyActiveCard[Player_pos - 1].IsVisible = false;
                    PlayerBloc[Player_pos - 1].IsEnabled = false;
                });
            }
        }

        /// <summary>
        /// Método para limpiar las cartas de un jugador cuando el cliente todavía no está seguro de que las cartas de ese jugador se hayan limpiado
        /// </summary>
        /// <param name="pos">La posición del jugador</param>
        private void Clear_Single_Player_Cards(int pos)
        {
            // pos is a 1-based relative seat. All five card slots and the active-card marker of
            // that seat are hidden.
            Device.BeginInvokeOnMainThread(() =>
            {
                Playercard[pos - 1].Card01.IsVisible = false;
                Playercard[pos - 1].Card02.IsVisible = false;
                Playercard[pos - 1].Card03.IsVisible = false;
                Playercard[pos - 1].Card04.IsVisible = false;
                Playercard[pos - 1].Card05.IsVisible = false;
                PlyActiveCard[pos - 1].IsVisible = false;
            });
        }


        /// <summary>
        /// Comando para mostrar la billetera
        /// </summary>
        /// <param name="T"></param>
        private void GUSRBL(PanPokerDbStructure T)
        {
            // Se actualiza la variable global de balance del usuario, que es mostrada en la billetera y es etilizada para hacer los balances de la aplicación.
            Global_Userbalance = Convert.ToDecimal(new string(T.PlayerBalance).Trim());
            // Flag_Userbalance signals that a new balance has been stored; no control is updated
            // here.
            Flag_Userbalance = true;
        }


        /// <summary>
        /// Comando para mostrar la imagen que representa al jugador remoto en el cliente.
        /// </summary>
        /// <param name="T"></param>
        private void SHWAV(PanPokerDbStructure T)
        {
            // The trimmed avatar code is assigned directly as the image source of the seat's
            // avatar.
            string Avatar_cd = new string(T.Avatar).Trim();

            int Table_Max_Players = Convert.ToInt32(new string(T.MaxTablePlayers).Trim());
            int Player_pos = Convert.ToInt32(new string(T.Player_Pos).Trim());
            Player_pos = Get_Table_Relative_Pos(Player_pos, Table_Max_Players);

            Device.BeginInvokeOnMainThread(() =>
            {
                PlayerAvatar[Player_pos - 1].ImageSource = Avatar_cd;
            });
        }


        /// <summary>
        /// Comando para mostrar visualmente las cartas al jugador
        /// </summary>
        /// <param name="T"></param>
        private void RIVER(PanPokerDbStructure T)
        {
            string RiverCard = new string(T.River).Trim();
            string card = "";

            // Server and mobile card lists are parallel. The first server name that contains
            // RiverCard gives an index, and the image at that index in App.Mobile_card is shown.
            // Example: a match at index 12 shows Mobile_card[12]. If nothing matches,
            // IndexOf(null) gives -1 and the lookup throws.
            card = App.Server_Original_card.Find(x => x.Contains(RiverCard));
            card = App.Mobile_card[App.Server_Original_card.IndexOf(card)];

            Device.BeginInvokeOnMainThread(() =>
            {
                // Sound playback runs inside the UI action, right before the fifth board card is
                // shown.
                var player = CrossSimpleAudioPlayer.Current;
                player.Load("cardSlide5.wav"); //Sólo formato WAV
                player.Play();
                // Slot 0 of the pot labels is reset to 0.00 whenever the turn or river card
                // arrives.
                SidePotTxt[0].Text = "0.00";
                Boardcard[4].Source = card;
                // TranslationX is set to 25 and back to 0 within the same action, so the card ends
                // up with no offset.
                Boardcard[4].TranslationX = 25;
                Boardcard[4].IsVisible = true;
                Boardcard[4].TranslationX = 0;
            });
        }


        /// <summary>
        /// Carga las cartas del TURN
        /// </summary>
        /// <param name="T"></param>
        private void TURN(PanPokerDbStructure T)
        {
            string TurnCard = new string(T.Turn).Trim();
            string card = "";

            // The card lookup runs on the command thread before posting, using the same
            // parallel-list rule as RIVER, and the result goes into slot 3.
            card = App.Server_Original_card.Find(x => x.Contains(TurnCard));
            card = App.Mobile_card[App.Server_Original_card.IndexOf(card)];
            Device.BeginInvokeOnMainThread(() =>
            {
                var player = CrossSimpleAudioPlayer.Current;
                player.Load("cardSlide5.wav"); //Sólo formato WAV
                player.Play();
                SidePotTxt[0].Text = "0.00";
                Boardcard[3].Source = card;
                Boardcard[3].IsVisible = true;
            });
        }


        /// <summary>
        /// Agregar cantidad de un sidepot
        /// </summary>
        /// <param name="T"></param>
        private void ADDSP(PanPokerDbStructure T)
        {
            decimal SidePotamt = Convert.ToDecimal(new string(T.PotAmount).Trim());

            // The counter is raised before the bounds check, so slot 0 is never written here and
            // the first side pot goes to slot 1. Commands past the last slot are ignored, but the
            // counter still grows.
            SidePotIndex = SidePotIndex + 1;
            // Copied to a local so that the posted action uses this command's slot rather than
            // whatever value the field has when the action runs.
            int Index = SidePotIndex;
            if (SidePotIndex < SidePotTxt.Length)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    SidePotTxt[Index].Text = SidePotamt.ToString("0.00");
                    SidePotTxt[Index].IsVisible = true;
                    SidePoticon[Index].IsVisible = true;
                });
            }
        }


        /// <summary>
        /// Comando para mostrar visualmente el estado del jugador ganador y asignar el dinero resultante al panel de balance del mismo
        /// </summary>
        /// <param name="T"></param>
        private void WINAM(PanPokerDbStructure T)
        {
            string subcmdl = new string(T.SubCommand).Trim();
            decimal PlayerBalancevar = Convert.ToDecimal(new string(T.PlayerBalance).Trim());
            int Player_pos = Convert.ToInt32(new string(T.Player_Pos).Trim());
            int Table_Max_Players = Convert.ToInt32(new string(T.MaxTablePlayers).Trim());

            if (subcmdl != "Lobby")
            {
                Player_pos = Get_Table_Relative_Pos(Player_pos, Table_Max_Players);
            }

            // The seat's current balance is read from its label text on the command thread; empty
            // text makes Convert.ToDecimal throw. Example: 100.00 plus a win of 25.50 gives
            // 125.50.
            decimal Before_Balance = Convert.ToDecimal(Playerbalance[Player_pos - 1].Text);
            decimal Total_Balance = Before_Balance + PlayerBalancevar;

            // Se recibe el comando y se actualiza el status del modelo del diseño para que se muestre visualmente al cliente
            Device.BeginInvokeOnMainThread(() =>
            {
                // The won amount is also added to the seat's bet label. Example: 2.00 plus 25.50
                // shows 27.50.
                BetLbl[Player_pos - 1].Text = (decimal.Parse(BetLbl[Player_pos - 1].Text) + PlayerBalancevar).ToString("0.00");
                BetLbl[Player_pos - 1].IsVisible = true;
                BetIcon[Player_pos - 1].IsVisible = true;
                Playerbalance[Player_pos - 1].Text = Total_Balance.ToString("0.00");
                Player_Action_Lbl[Player_pos - 1].IsVisible = true;
                Player_Action_Lbl[Player_pos - 1].Text = " Gana ";
            });
        }

        /// <summary>
        /// Comando para mostrar la cartas del Flop
        /// </summary>
        /// <param name="T"></param>
        private void FLOP(PanPokerDbStructure T)
        {
            string card1 = new string(T.Flop_Card_1).Trim();
            string card2 = new string(T.Flop_Card_2).Trim();
            string card3 = new string(T.Flop_Card_3).Trim();

            string result, card;

            // The whole flop runs in one async UI action. Each card's rotation is awaited before
            // the next card appears, and the sound plays only once, with the first card.
            Device.BeginInvokeOnMainThread(async () =>
            {
                SidePotTxt[0].Text = "0.00";


                result = App.Server_Original_card.Find(x => x.Contains(card1));
                card = App.Mobile_card[App.Server_Original_card.IndexOf(result)];
                Boardcard[0].Source = card;
                Boardcard[0].IsVisible = true;
                var player = CrossSimpleAudioPlayer.Current;
                player.Load("cardSlide5.wav"); //Sólo formato WAV
                player.Play();
                await RoatetImageAsync(Boardcard[0]);
                // The rotation is reset to 0 after the animation so the card rests upright.
                Boardcard[0].Rotation = 0;

                result = App.Server_Original_card.Find(x => x.Contains(card2));
                card = App.Mobile_card[App.Server_Original_card.IndexOf(result)];
                Boardcard[1].Source = card;
                Boardcard[1].IsVisible = true;
                await RoatetImageAsync(Boardcard[1]);
                Boardcard[1].Rotation = 0;

                result = App.Server_Original_card.Find(x => x.Contains(card3));
                card = App.Mobile_card[App.Server_Original_card.IndexOf(result)];
                Boardcard[2].Source = card;
                Boardcard[2].IsVisible = true;
                await RoatetImageAsync(Boardcard[2]);
                Boardcard[2].Rotation = 0;
            });
        }


        /// <summary>
        /// Comando para mostar visualmente las cartas que corresponden al Board en la vista del jugador
        /// </summary>
        /// <param name="T"></param>
        private void SBOARD(PanPokerDbStructure T)
        {
            // Redraws the board without sound or animation. FLOP fills slots 0 to 2, TURN fills
            // slot 3, RIVER fills slot 4, and any other subcommand changes nothing.
            string subcmdl = "";
            string result, card;
            string card1 = "";
            string card2 = new string(T.Flop_Card_2).Trim();
            string card3 = new string(T.Flop_Card_3).Trim();
            string card4 = new string(T.Flop_Card_1).Trim();
            string card5 = new string(T.Flop_Card_2).Trim();
            subcmdl = new string(T.SubCommand).Trim();

            if (subcmdl == "FLOP")
            {
                card1 = new string(T.Flop_Card_1).Trim();
                card2 = new string(T.Flop_Card_2).Trim();
                card3 = new string(T.Flop_Card_3).Trim();
                // For the flop the card lookups run inside the UI action; for the turn and river
                // they run before posting.
                Device.BeginInvokeOnMainThread(async () =>
                {

                    result = App.Server_Original_card.Find(x => x.Contains(card1));
                    card = App.Mobile_card[App.Server_Original_card.IndexOf(result)];
                    Boardcard[0].Source = card;
                    Boardcard[0].IsVisible = true;


                    result = App.Server_Original_card.Find(x => x.Contains(card2));
                    card = App.Mobile_card[App.Server_Original_card.IndexOf(result)];
                    Boardcard[1].Source = card;
                    Boardcard[1].IsVisible = true;


                    result = App.Server_Original_card.Find(x => x.Contains(card3));
                    card = App.Mobile_card[App.Server_Original_card.IndexOf(result)];
                    Boardcard[2].Source = card;
                    Boardcard[2].IsVisible = true;
                });
            }

            else if (subcmdl == "TURN")
            {
                card4 = new string(T.Turn).Trim();

                card = App.Server_Original_card.Find(x => x.Contains(card4));
                card = App.Mobile_card[App.Server_Original_card.IndexOf(card)];
                Device.BeginInvokeOnMainThread(() =>
                {
                    Boardcard[3].Source = card;
                    Boardcard[3].IsVisible = true;
                });
            }

            else if (subcmdl == "RIVER")
            {
                card5 = new string(T.River).Trim();

                card = App.Server_Original_card.Find(x => x.Contains(card5));
                card = App.Mobile_card[App.Server_Original_card.IndexOf(card)];
                Device.BeginInvokeOnMainThread(() =>
                {
                    Boardcard[4].Source = card;
                    Boardcard[4].IsVisible = true;
                });
            }
        }


        /// <summary>
        /// Sirve para actualiza el balance del usuario
        /// </summary>
        /// <param name="T"></param>
        private void UPDPB(PanPokerDbStructure T)
        {
            string subcmdl = new string(T.SubCommand).Trim();
            int Table_Max_Players = Convert.ToInt32(new string(T.MaxTablePlayers).Trim());
            int Player_pos = Convert.ToInt32(new string(T.Player_Pos).Trim());

            // Case-sensitive: only exactly Lobby keeps the server seat number before
            // Set_User_Balance is called.
            if (subcmdl != "Lobby")
            {
                Player_pos = Get_Table_Relative_Pos(Player_pos, Table_Max_Players);
            }

            decimal Player_Balance = Convert.ToDecimal(new string(T.PlayerBalance).Trim());
            Set_User_Balance(Player_pos, Player_Balance);
        }

        /// <summary>
        /// Revisa la acción del jugador
        /// </summary>
        /// <param name="T"></param>
        private void PLACT(PanPokerDbStructure T)
        {
            int CalculedPos;
            string subcmdl = new string(T.SubCommand).Trim();
            string Player_Action_Cd = new string(T.PlayerAction).Trim();
            // All numeric fields are parsed before anything is shown, so one malformed field drops
            // the whole action.
            decimal PlayerActionAmount = Convert.ToDecimal(new string(T.PlayerActionAmount).Trim());
            int Player_pos = Convert.ToInt32(new string(T.Player_Pos).Trim());
            int Table_Max_Players = Convert.ToInt32(new string(T.MaxTablePlayers).Trim());
            int Player_rel_pos = Get_Table_Relative_Pos(Player_pos, Table_Max_Players);
            decimal Player_Bet_Total_Amt = Convert.ToDecimal(new string(T.Player_Bet_Total_Amt).Trim());
            decimal Player_Balance = Convert.ToDecimal(new string(T.PlayerBalance).Trim());
            // The latest total bet is kept in Public_Player_Bet_Total_Amt for use elsewhere on the
            // page.
            Public_Player_Bet_Total_Amt = Player_Bet_Total_Amt;

            // Lobby keeps the server seat number; any other subcommand uses the relative seat
            // computed above.
            if (subcmdl == "Lobby")
            {
                CalculedPos = Player_pos;
            }
            else
            {
                CalculedPos = Player_rel_pos;
            }
            Device.BeginInvokeOnMainThread(() =>
            {
                // Chips are shown only for a non-FOLD action with a positive amount, and the label
                // shows the seat's total bet, not this action's amount. Example: a 5 raise with a
                // total of 15 shows 15.00.
                if (Player_Action_Cd != "FOLD" && PlayerActionAmount > 0)
                {
                    BetLbl[CalculedPos - 1].IsVisible = true;
                    BetLbl[CalculedPos - 1].Text = Player_Bet_Total_Amt.ToString("0.00");
                    BetIcon[CalculedPos - 1].IsVisible = true;
                    var player = CrossSimpleAudioPlayer.Current;
                    player.Load("chipsHandle1.wav"); //Sólo formato WAV
                    player.Play();
                }

                // The action label always shows the raw action code, and the seat's progress
                // indicator is hidden.
                Player_Action_Lbl[CalculedPos - 1].IsVisible = true;
                Player_Action_Lbl[CalculedPos - 1].Text = Player_Action_Cd;
                ProgressPlayer[CalculedPos - 1].IsVisible = false;

                // A CHECK plays the dice sound; a CHECK with amount 0 plays only that sound, since
                // the chip branch above is skipped.
                if (Player_Action_Cd == "CHECK")
                {
                    var player = CrossSimpleAudioPlayer.Current;
                    player.Load("diceThrow1.wav"); //Sólo formato WAV
                    player.Play();
                }
            });
        }

        /// <summary>
        /// SONGO is accepted by the dispatcher but has no effect.
        /// </summary>
        private void SONGO(PanPokerDbStructure T)
        {
        }

        /// <summary>
        /// Consulta el balance del usuario o devuelve cero
        /// </summary>
        /// <param name="Player_pos"></param>
        /// <returns></returns>
        private decimal Get_User_Balance(int Player_pos)
        {
            // A seat whose name label is empty counts as 0 without reading its balance. Otherwise
            // the balance label text is parsed, so 45.50 returns 45.50 and non-numeric text
            // throws.
            if (PlayerName[Player_pos - 1].Text != "")
            {
                return Convert.ToDecimal(Playerbalance[Player_pos - 1].Text);
            }
            return 0;
        }
    }
}
