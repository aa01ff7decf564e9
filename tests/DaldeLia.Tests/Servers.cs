using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using DaldeLia.Example;
using JdssService;
using Program = DaldeLia.Example.Program;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DaldeLia.Tests
{
    // Starts the stand-in servers once for the whole test assembly (fresh temp database), registers the phone's
    // device services and answers the alerts; helpers to drive the app as the phone's part does.
    public static class Servers
    {
        /// <summary>
        /// Start is guarded so that any number of callers start the servers exactly once.
        /// </summary>
        private static readonly object Gate = new object();
        private static bool Started;
        public static string Db_Path;
        public static GameServer.Server Game;
        /// <summary>
        /// Alerts is written by the alert handler on the main thread and read from test threads, so
        /// every access takes its lock.
        /// </summary>
        public static readonly List<string> Alerts = new List<string>();
        /// <summary>
        /// Queued answers are used in order by alerts that have an accept button; with the queue
        /// empty, those alerts are declined.
        /// </summary>
        public static readonly Queue<bool> Answers = new Queue<bool>();

        public static void Start()
        {
            lock (Gate)
            {
                if (Started)
                    return;
                // A random folder gives each run a new database file.
                string Dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                Directory.CreateDirectory(Dir);
                Db_Path = Path.Combine(Dir, "jdss.db");
                JdssHost.Start("http://" + Global_Variables.Global_Services_Host, Db_Path);
                Game = new GameServer.Server();
                Game.Start(Global_Variables.Port);
                // Device services are registered before the first App is built.
                Phone.Register_Device_Services();
                Page.AlertHandler = (page, title, message, accept, cancel) =>
                {
                    lock (Alerts)
                    {
                        Alerts.Add(title + "|" + message);
                        // Alerts without an accept button answer false and use no queued answer,
                        // because the && stops before Dequeue.
                        return Task.FromResult(accept != null && Answers.Count > 0 && Answers.Dequeue());
                    }
                };
                // Set only after every step succeeds, so a start that threw is tried again on the
                // next call.
                Started = true;
            }
        }

        /// <summary>
        /// The condition reads UI state, so it runs on the main thread; it is polled every 50 ms,
        /// and the test fails after `seconds`.
        /// </summary>
        public static void Wait_Until(Func<bool> condition, int seconds = 15)
        {
            Stopwatch Clock = Stopwatch.StartNew();
            while (!On_Main(condition))
            {
                Assert.True(Clock.Elapsed.TotalSeconds < seconds, "la condición no se cumplió a tiempo");
                Thread.Sleep(50);
            }
        }

        public static T On_Main<T>(Func<T> action)
        {
            // Blocks until the action has run; an exception comes back wrapped in an
            // AggregateException.
            return Device.InvokeOnMainThreadAsync(action).Result;
        }

        public static void On_Main(Action action)
        {
            Device.InvokeOnMainThreadAsync(action).Wait();
        }

        public static bool Alerted(string text)
        {
            lock (Alerts)
            {
                // A substring match, so "title|start of message" or just part of the message is
                // enough.
                return Alerts.Any(a => a.Contains(text));
            }
        }

        // Starts the program as the phone does and returns the page shown.
        public static Page Start_App()
        {
            Start();
            lock (Alerts)
            {
                // Cleared so that Alerted only sees alerts raised from this start on.
                Alerts.Clear();
            }
            On_Main(() => new App());
            return On_Main(Program.Shown_Page);
        }

        // Logs in with Login's own fields, opens the lobby and waits for its tables.
        public static NlhGames Open_Lobby()
        {
            Login Page01 = (Login)Start_App();
            On_Main(() => Program.Do("tap Entrar"));
            Wait_Until(() => Program.Shown_Page() is Obnorex);
            On_Main(() => Program.Do("tap MesasBtn"));
            // ItemsSource stays null until the table list has loaded.
            Wait_Until(() => Program.Shown_Page() is NlhGames Lobby && Lobby.FindByName<Syncfusion.ListView.XForms.SfListView>("nlhgameslst").ItemsSource != null);
            return (NlhGames)On_Main(Program.Shown_Page);
        }

        // Enters the lobby's table N as a tap does and returns the table page shown.
        public static NlhTable6Max01 Open_Table(int index)
        {
            Open_Lobby();
            On_Main(() => Program.Do("pick nlhgameslst " + index));
            Wait_Until(() => Program.Shown_Page() is NlhTable6Max01);
            return (NlhTable6Max01)On_Main(Program.Shown_Page);
        }

        // Stops every open table's loops, closes its game link and removes the table, as leaving it does.
        public static void Close_Tables()
        {
            On_Main(() =>
            {
                // ToList copies the children, because the loop removes them from the collection.
                foreach (ContentPage Table in Global_Variables.GametableList.Children.ToList())
                {
                    // These private fields are reached by name; renaming either one makes GetField
                    // return null, and this line then throws.
                    Table.GetType().GetField("Command_Stop_Flag", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Table, 1);
                    ((ComunicationLayer)Table.GetType().GetField("Comm_Layer", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Table)).Close_Conexion();
                    Global_Variables.GametableList.Children.Remove(Table);
                }
            });
        }
    }
}
