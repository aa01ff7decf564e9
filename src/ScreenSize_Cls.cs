/*
 * Reads the main display's metrics and stores them in shared Global_Variables fields, which hold
 * them only after Get_Screen_Size runs.
 */
using Xamarin.Essentials;

namespace DaldeLia
{
    class ScreenSize_Cls
    {
        public void Get_Screen_Size()
        {
            var mainDisplayInfo = DeviceDisplay.MainDisplayInfo;

            var orientation = mainDisplayInfo.Orientation;
            var rotation = mainDisplayInfo.Rotation;

            // Width and height are physical pixels; dividing by density gives device-independent
            // units, e.g. 1080 / 2.75 ≈ 393.
            Global_Variables.ScreenWidth = mainDisplayInfo.Width;
            Global_Variables.ScreenHeight = mainDisplayInfo.Height;
            Global_Variables.density = mainDisplayInfo.Density; 
        }


    }
}
