/*
 * Supplies popup header templates for this table page: three read-only properties pass fixed
 * Spanish messages to one shared factory, which builds a centred, bold, small black label.
 */
using Syncfusion.XForms.Chat;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DaldeLia
{
	public partial class Nlh10PlayersTable : ContentPage
	{
		private DataTemplate ExitConfirmHeaderTemplate => CreatePopupHeaderTemplate("¿Desea salir?");

		private DataTemplate JoiningTableHeaderTemplate => CreatePopupHeaderTemplate("Esta entrando en la mesa, por favor espere...");

		private DataTemplate ChangingTableHeaderTemplate => CreatePopupHeaderTemplate("Cambiando de mesa...");

		private static DataTemplate CreatePopupHeaderTemplate(string text)
		{
			// The lambda captures text, so each label this template creates shows that message,
			// and each property read builds a new template.
			return new DataTemplate(() => new Label
			{
				Text = text,
				HorizontalOptions = LayoutOptions.Center,
				TextColor = Color.Black,
				FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
				FontAttributes = FontAttributes.Bold
			});
		}
    }
}
