// Stands in for Xamarin.Forms' Device (one main thread running queued actions in order) and DependencyService.
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    /// <summary>
    /// Device here runs queued actions on its own background thread named Main rather than on the
    /// platform's UI thread. It reports the idiom as Phone on any device and gives named sizes from
    /// a fixed table whatever the element type, where Xamarin.Forms asks the platform.
    /// </summary>
    public enum TargetIdiom
    {
        Phone, Tablet
    }

    public enum NamedSize
    {
        Micro, Small, Medium, Body, Subtitle
    }

    public interface IDispatcher
    {
        void BeginInvokeOnMainThread(Action action);
    }

    public static class Device
    {
        static readonly BlockingCollection<Action> Queue = new BlockingCollection<Action>();
        static readonly Thread MainThread = Start();

        internal static readonly IDispatcher Dispatcher = new MainDispatcher();

        public static TargetIdiom Idiom => TargetIdiom.Phone;

        static Thread Start()
        {
            Thread Main = new Thread(() =>
            {
                foreach (Action Job in Queue.GetConsumingEnumerable())
                {
                    try
                    {
                        Job();
                    }
                    catch (Exception e)
                    {
                        Console.Error.WriteLine(e);
                    }
                }
            }) { IsBackground = true, Name = "Main" };
            Main.Start();
            return Main;
        }

        public static void BeginInvokeOnMainThread(Action action)
        {
            Queue.Add(action);
        }

        public static Task InvokeOnMainThreadAsync(Action action)
        {
            return InvokeOnMainThreadAsync(() => { action(); return true; });
        }

        public static Task<T> InvokeOnMainThreadAsync<T>(Func<T> func)
        {
            var Done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            Action Job = () =>
            {
                try
                {
                    Done.SetResult(func());
                }
                catch (Exception e)
                {
                    Done.SetException(e);
                }
            };
            if (Thread.CurrentThread == MainThread)
            {
                Job();
            }
            else
            {
                Queue.Add(Job);
            }
            return Done.Task;
        }

        public static double GetNamedSize(NamedSize size, Type targetElementType)
        {
            return new double[] { 10, 14, 17, 14, 16 }[(int)size];
        }

        class MainDispatcher : IDispatcher
        {
            public void BeginInvokeOnMainThread(Action action)
            {
                Device.BeginInvokeOnMainThread(action);
            }
        }
    }

    // Hosts register the platform's implementations; Get returns the registered one or null.
    public static class DependencyService
    {
        static readonly ConcurrentDictionary<Type, object> Services = new ConcurrentDictionary<Type, object>();

        public static void RegisterSingleton<T>(T instance) where T : class
        {
            Services[typeof(T)] = instance;
        }

        public static T Get<T>() where T : class
        {
            return Services.TryGetValue(typeof(T), out object Service) ? (T)Service : null;
        }
    }
}
