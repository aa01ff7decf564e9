/*
 * Holds chat messages in an ObservableCollection, so bound views see each addition. Send_Message
 * appends a TextMessage with a new Author on every call, and CurrentUser takes Global_user_cd as
 * it was when the view model was built.
 */
using System.Collections.ObjectModel;
using Syncfusion.XForms.Chat;

namespace DaldeLia
{
    public class GettingStartedViewModel
    {
        public ObservableCollection<object> Messages { get; } = new ObservableCollection<object>();

        public Author CurrentUser { get; set; } = new Author { Name = Global_Variables.Global_user_cd };

        public void Send_Message(string user, string avatar, string text)
        {
            Messages.Add(new TextMessage { Author = new Author { Name = user, Avatar = avatar }, Text = text });
        }
    }
}
