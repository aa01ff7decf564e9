// Stands in for Syncfusion.XForms.Chat (SfChat, Author, TextMessage): the host sends with SendSendMessage.
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Syncfusion.XForms.Chat
{
    public class Author
    {
        public string Name { get; set; }
        public ImageSource Avatar { get; set; }
    }

    public class TextMessage
    {
        public Author Author { get; set; }
        public string Text { get; set; }
    }

    public class SfChat : View
    {
        public IList<object> Messages { get; set; }
        public Author CurrentUser { get; set; }
        public Editor Editor { get; } = new Editor();

        public event EventHandler SendMessage;

        public void SendSendMessage(string text)
        {
            // The text is ignored and nothing joins Messages, unlike SfChat's own send.
            SendMessage?.Invoke(this, EventArgs.Empty);
        }
    }
}
