// Stands in for Syncfusion.XForms.ComboBox (SfComboBox): the host picks an item with SendSelectionChanged.
using System.Collections;
using Xamarin.Forms;

namespace Syncfusion.XForms.ComboBox
{
    public class SfComboBox : View
    {
        public IEnumerable DataSource { get; set; }
        public IEnumerable ComboBoxSource { get; set; }
        public object SelectedItem { get; set; }
        public string Text { get; set; }

        public void SendSelectionChanged(object item)
        {
            // Raises no SelectionChanged event, unlike SfComboBox.
            SelectedItem = item;
            Text = item?.ToString();
        }
    }
}
