// Stands in for Syncfusion.ListView.XForms (SfListView): the host picks an item with SendSelectionChanged.
using System;
using System.Collections;
using Xamarin.Forms;

namespace Syncfusion.ListView.XForms
{
    /// <summary>
    /// Selection arguments carry nothing here, unlike Syncfusion's, which list the added and
    /// removed items.
    /// </summary>
    public class ItemSelectionChangedEventArgs : EventArgs
    {
    }

    public class SfListView : View
    {
        public IEnumerable ItemsSource { get; set; }
        public object SelectedItem { get; set; }

        public event EventHandler<ItemSelectionChangedEventArgs> SelectionChanged;

        public void SendSelectionChanged(object item)
        {
            SelectedItem = item;
            SelectionChanged?.Invoke(this, new ItemSelectionChangedEventArgs());
        }
    }
}
