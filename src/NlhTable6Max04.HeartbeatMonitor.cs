/*
 * Checks the connection to the game server in a loop. Every five seconds it sends an HRTBT command
 * through the page's communication layer, then polls the page's command pull for up to three
 * seconds for an HRTBT reply. It sets the page's IsDisconnectedVar to true when no reply arrives
 * or an exception is thrown, and to false when a reply is found. The loop keeps running while the
 * page's Command_Stop_Flag is 0.
 */
using Newtonsoft.Json;
using Plugin.SimpleAudioPlayer;
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Xamarin.Forms;
using Timer = System.Timers.Timer;
using Syncfusion.ListView.XForms;
using Xamarin.Forms.Xaml;

namespace DaldeLia
{
    public partial class NlhTable6Max04 : ContentPage
    {
        private sealed partial class HeartbeatMonitor
        {
            /// <summary>
            /// Owning page, whose Cmm_Pull, Comm_Layer, Command_Stop_Flag and IsDisconnectedVar
            /// this monitor reads and writes.
            /// </summary>
            readonly NlhTable6Max04 Table_Page;
            PanPokerDbStructure T;
            DateTime starttime, actualtime;
            bool No_Answer_Flag;
            TimeSpan Elapsed;

            internal HeartbeatMonitor(NlhTable6Max04 page)
            {
                Table_Page = page;
            }

            /// <summary>
            /// Command_Stop_Flag is checked only at the top of each cycle, after the previous poll
            /// has ended, so a stop can take up to about eight seconds to end the loop.
            /// </summary>
            internal async Task Start_Heartbeat_Async()
            {
                while (Table_Page.Command_Stop_Flag == 0)
                {
                    await Task.Delay(5000);
                    try
                    {
                        T = Table_Page.Cmm_Pull.SetCommandValues("HRTBT", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", new byte[1024]);
                        Table_Page.Comm_Layer.SendNoConfirmation(T, Table_Page.Cmm_Pull);

                        starttime = DateTime.Now;
                        actualtime = DateTime.Now;
                        // Assume no answer until a matching reply is found and removed below.
                        No_Answer_Flag = true;

                        Elapsed = actualtime - starttime;

                        // Polls with no pause between tries; the loop ends on a matching reply
                        // through the break, or once 3000 ms have passed.
                        while (Elapsed.TotalMilliseconds < 3000)
                        {
                            // Because of the null-conditional operator, a null Cmm_Pull gives a
                            // null T, so the poll runs until the 3000 ms timeout instead of
                            // throwing.
                            T = Table_Page.Cmm_Pull?.Get_First_Command_By_Descr("HRTBT");
                            if (T != null)
                            {
                                // Command is a char array, so it is turned into a string and
                                // trimmed before it is compared.
                                if (new string(T.Command).Trim() == "HRTBT")
                                {
                                    // Removing the reply keeps the next cycle from matching this
                                    // stale answer.
                                    Table_Page.Cmm_Pull.Remove_Command(T);
                                    No_Answer_Flag = false;
                                    break;
                                }
                            }
                            actualtime = DateTime.Now;
                            Elapsed = actualtime - starttime;
                        }

                        // For example, a reply found after 800 ms gives false, and no reply within
                        // 3000 ms gives true.
                        Table_Page.IsDisconnectedVar = No_Answer_Flag;
                    }
                    catch (Exception error)
                    {
                        string errorMsg = error.Message;
                        // Any failure while sending or polling counts as disconnected, and the
                        // loop goes on to its next cycle.
                        Table_Page.IsDisconnectedVar = true;
                    }
                }
            }
        }
    }
}
