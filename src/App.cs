/*
 * Fills two parallel 52-entry card tables once, suit by suit in rank order, and starts the app on
 * a Login page inside a NavigationPage.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace DaldeLia
{
    public partial class App : Application
    {
        // Server card codes <rank>-<suit> and, at the same index, the card image.
        public static List<string> Server_Original_card = new List<string>();
        public static List<string> Mobile_card = new List<string>();

        static App()
        {
            foreach (string suit in new[] { "Espada", "Corazon", "Diamante", "Trebol" })
            {
                foreach (string rank in new[] { "2", "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K", "A" })
                {
                    // Index 0 is 2-Espada with Espada_2.png, index 12 is A-Espada, and index 13
                    // starts Corazon.
                    Server_Original_card.Add(rank + "-" + suit);
                    Mobile_card.Add(suit + "_" + rank + ".png");
                }
            }
        }

        public App()
        {
            MainPage = new NavigationPage(new Login());
        }
    }
}
