/*
 * Declares one parameterless void method for closing the Xamarin.Forms application.
 */
namespace DaldeLia
{
    public interface ICloseApplication
    {
        void closexamarinformsapplication();
    }
}
