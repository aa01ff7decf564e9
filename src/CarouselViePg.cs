using Xamarin.Forms;

namespace DaldeLia
{
    // Shows the open tables (GametableList) with the table of that name current.
    public class CarouselViePg : ContentPage
    {
        public CarouselViePg(string tableName)
        {
            // This page replaces MainPage from its own constructor. A name with no matching table
            // selects null.
            Global_Variables.GametableList.SelectedItem = Global_Variables.TablePages.Find(p => p.Title == tableName);
            App.Current.MainPage = new NavigationPage(Global_Variables.GametableList);
        }
    }
}
