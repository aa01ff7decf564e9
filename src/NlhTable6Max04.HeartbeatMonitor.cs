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
            readonly NlhTable6Max04 iz;
            PanPokerDbStructure T;
            DateTime starttime, actualtime;
            bool flg;
            TimeSpan difference02;

            internal HeartbeatMonitor(NlhTable6Max04 page)
            {
                iz = page;
            }

            internal async Task mStartTaskAsync1()
            {
                while (iz.Command_Stop_Flag == 0)
                {
                    await Task.Delay(5000);
                    try
                    {
                        T = iz.Cmm_Pull.SetCommandValues("HRTBT", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", new byte[1024]);
                        iz.Comm_Layer.SendNoConfirmation(T, iz.Cmm_Pull);

                        starttime = DateTime.Now;
                        actualtime = DateTime.Now;
                        flg = true;

                        difference02 = actualtime - starttime;

                        while (difference02.TotalMilliseconds < 3000)
                        {
                            T = iz.Cmm_Pull?.Get_First_Command_By_Descr("HRTBT");
                            if (T != null)
                            {
                                if (new string(T.Command).Trim() == "HRTBT")
                                {
                                    iz.Cmm_Pull.Remove_Command(T);
                                    flg = false;
                                    break;
                                }
                            }
                            actualtime = DateTime.Now;
                            difference02 = actualtime - starttime;
                        }

                        iz.IsDisconnectedVar = flg;
                    }
                    catch (Exception error)
                    {
                        string errorMsg = error.Message;
                        iz.IsDisconnectedVar = true;
                    }
                }
            }
        }
    }
}
