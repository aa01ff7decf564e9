// Stands in for Xamarin.Essentials: the display of a phone, the browser and the permission types.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public enum DisplayOrientation
    {
    }

    public enum DisplayRotation
    {
    }

    public enum BrowserLaunchMode
    {
        SystemPreferred
    }

    public enum PermissionStatus
    {
    }

    public struct DisplayInfo
    {
        public double Width { get; set; }
        public double Height { get; set; }
        public double Density { get; set; }
        public DisplayOrientation Orientation { get; set; }
        public DisplayRotation Rotation { get; set; }
    }

    public static class DeviceDisplay
    {
        public static DisplayInfo MainDisplayInfo => new DisplayInfo { Width = 720, Height = 1480, Density = 1.75 };
    }

    public static class Browser
    {
        // Prints the URL instead of opening a browser.
        public static Task OpenAsync(Uri uri, BrowserLaunchMode launchMode)
        {
            Console.WriteLine(uri);
            return Task.CompletedTask;
        }
    }

    public static class Permissions
    {
    }
}
