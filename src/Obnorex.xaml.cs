/*
 * Page with one event handler, OpenLobby, that pushes a new NlhGames page onto the navigation
 * stack.
 */
using System;
using Xamarin.Forms;

namespace DaldeLia
{
    public partial class Obnorex : ContentPage
    {
        public Obnorex()
        {
            InitializeComponent();
        }

        private void OpenLobby(object sender, EventArgs e)
        {
            Navigation.PushAsync(new NlhGames());
        }
    }
}
