/*
 * Declares a pair of calls: one hides the bottom bar, the other leaves immersive mode.
 */
namespace DaldeLia
{
    public interface IHideButtomBar
    {
        void hideButtombar();

        void ReturnFromImmersiveMode();
    }
}
