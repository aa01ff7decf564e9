/*
 * Declares a single method that takes a URL string to open in Chrome.
 */
namespace DaldeLia
{
    public interface ILaunchChrome
    {
        void LaunchChromeFunct(string url);
    }
}
