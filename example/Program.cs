// The phone's part: registers the device services, creates App, prints the page shown and passes typed input to it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Syncfusion.ListView.XForms;
using Syncfusion.SfBusyIndicator.XForms;
using Syncfusion.XForms.AvatarView;
using Syncfusion.XForms.BadgeView;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.Chat;
using Syncfusion.XForms.ComboBox;
using Syncfusion.XForms.Expander;
using Syncfusion.XForms.PopupLayout;
using Xamarin.Forms;

namespace DaldeLia.Example
{
    /// <summary>
    /// One object backs all four device interfaces. Most members do nothing, closing prints a note
    /// and sets Closed, and the browser call only prints the address.
    /// </summary>
    public class Phone : ISet_Locks, ICloseApplication, IHideButtomBar, ILaunchChrome
    {
        /// <summary>
        /// Read by the loop in Main and set on close. It is volatile so the loop sees the write
        /// even when it comes from code run through Device.InvokeOnMainThreadAsync.
        /// </summary>
        public static volatile bool Closed;

        public static void Register_Device_Services()
        {
            Phone Device_Services = new Phone();
            // The same instance is registered for every interface, so a DependencyService lookup
            // of any of them returns this object.
            DependencyService.RegisterSingleton<ISet_Locks>(Device_Services);
            DependencyService.RegisterSingleton<ICloseApplication>(Device_Services);
            DependencyService.RegisterSingleton<IHideButtomBar>(Device_Services);
            DependencyService.RegisterSingleton<ILaunchChrome>(Device_Services);
        }

        public void CSet_Locks_New() { }
        public void Set_Locks() { }
        public bool IsIgnoringBatteryOpt() { return true; }
        public void Set_Ignore_Battery_Opt() { }
        public void hideButtombar() { }
        public void ReturnFromImmersiveMode() { }

        public void closexamarinformsapplication()
        {
            Console.WriteLine("(la aplicación se cierra)");
            Closed = true;
        }

        public void LaunchChromeFunct(string url)
        {
            Console.WriteLine("(abre el navegador) " + url);
        }
    }

    public static class Program
    {
        static Func<string, bool> Pending_Answer;

        public static void Main()
        {
            // Services and both dialog handlers are set before App is built, so lookups and alerts
            // made while the first pages are created already reach the console.
            Phone.Register_Device_Services();
            Page.AlertHandler = Ask_Alert;
            Page.ActionSheetHandler = Ask_Action_Sheet;
            // Wait blocks until App exists on the main thread, so Show sees a finished MainPage.
            Device.InvokeOnMainThreadAsync(() => new App()).Wait();
            Console.WriteLine("Órdenes: type NOMBRE [TEXTO] | tap NOMBRE-o-TEXTO | pick NOMBRE N | back | (línea vacía: mostrar)");
            Show();
            string Line;
            while (!Phone.Closed && (Line = Console.ReadLine()) != null)
            {
                // While a dialog waits, the next line is its answer, not a command. Pending_Answer
                // is cleared before Answer runs, because setting the result can run the awaiting
                // code at once; if that code opens another dialog, its fresh Pending_Answer must
                // survive.
                Func<string, bool> Answer = Pending_Answer;
                if (Answer != null)
                {
                    Pending_Answer = null;
                    Answer(Line.Trim());
                }
                else if (Line.Trim() != "")
                {
                    // Commands touch views, so they run on the main thread and the loop waits for
                    // them. An empty line only reprints the page.
                    Device.InvokeOnMainThreadAsync(() => Do(Line.Trim())).Wait();
                }
                // The pause and the empty round trip to the main thread give work started by the
                // command a chance to run before the page is printed.
                Thread.Sleep(700);
                Device.InvokeOnMainThreadAsync(() => { }).Wait();
                if (!Phone.Closed)
                {
                    Show();
                }
            }
        }

        static Task<bool> Ask_Alert(Page page, string title, string message, string accept, string cancel)
        {
            // A null accept means a one-button alert. It is printed and answered false at once,
            // without taking a line of input.
            if (accept == null)
            {
                Console.WriteLine("ALERTA " + title + ": " + message + " [" + cancel + "]");
                return Task.FromResult(false);
            }
            var Result = new TaskCompletionSource<bool>();
            // True only when the typed text equals accept ignoring case; typing the cancel text or
            // anything else gives false. With accept "Sí", typing "sí" gives true.
            Pending_Answer = a => Result.TrySetResult(string.Equals(a, accept, StringComparison.OrdinalIgnoreCase));
            Console.WriteLine("ALERTA " + title + ": " + message + " [" + accept + " / " + cancel + "] ?");
            return Result.Task;
        }

        static Task<string> Ask_Action_Sheet(Page page, string title, string cancel, string destruction, string[] buttons)
        {
            var Result = new TaskCompletionSource<string>();
            // The trimmed line comes back as typed, even if it names no button. The list below
            // runs buttons, then destruction, then cancel, dropping nulls.
            Pending_Answer = a => Result.TrySetResult(a);
            Console.WriteLine("ELIJA " + title + ": " + string.Join(" / ", buttons.Concat(new[] { destruction, cancel }).Where(b => b != null)) + " ?");
            return Result.Task;
        }

        public static Page Shown_Page()
        {
            Page Shown = Application.Current.MainPage;
            // Unwraps nested navigation and carousel pages down to the one on screen: a
            // NavigationPage holding a CarouselPage yields that carousel's current page. A null
            // MainPage or a null current page yields null.
            while (Shown is NavigationPage || Shown is CarouselPage)
            {
                Shown = Shown is NavigationPage Nav ? Nav.CurrentPage : ((CarouselPage)Shown).CurrentPage;
            }
            return Shown;
        }

        static void Show()
        {
            Device.InvokeOnMainThreadAsync(() =>
            {
                Page Shown = Shown_Page();
                Console.WriteLine("==== " + Shown?.Title + " ====");
                if (Shown != null)
                {
                    var Names = Named_Views(Shown);
                    foreach (Element Child in Shown.LogicalChildren)
                    {
                        Show_View(Child, Names);
                    }
                }
            }).Wait();
        }

        // The x:Name of each view: the page's fields that hold it.
        static Dictionary<object, string> Named_Views(Page page)
        {
            var Names = new Dictionary<object, string>();
            foreach (FieldInfo Field in page.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
            {
                object Value = Field.GetValue(page);
                // Only elements are kept. If two fields hold the same element, the first one
                // GetFields returns gives its name.
                if (Value is Element && !Names.ContainsKey(Value))
                {
                    Names[Value] = Field.Name;
                }
            }
            return Names;
        }

        static void Show_View(Element view, Dictionary<object, string> names)
        {
            // An invisible view hides its whole subtree.
            if (view is VisualElement Visual && !Visual.IsVisible)
            {
                return;
            }
            names.TryGetValue(view, out string Name);
            string Text = Text_Of(view);
            // A view is printed when it has an x:Name or some text. Unnamed views without text
            // print nothing, but their children are still walked.
            if (Name != null || !string.IsNullOrEmpty(Text))
            {
                Console.WriteLine("  " + (Name ?? view.GetType().Name) + (string.IsNullOrEmpty(Text) ? "" : ": " + Text));
            }
            if (view is SfListView List && List.ItemsSource != null)
            {
                int i = 0;
                foreach (object Item in List.ItemsSource)
                {
                    // The numbers printed here are the indexes that the pick command takes.
                    Console.WriteLine("    " + i++ + ") " + Describe(Item));
                }
            }
            if (view is SfPopupLayout Popup && Popup.IsOpen)
            {
                // The popup text comes from a fresh copy made from its template at each print.
                Console.WriteLine("  [" + Popup.PopupView.HeaderTitle + "] " + Text_Of(Popup.PopupView.ContentTemplate?.CreateContent() as Element));
            }
            if (view is SfChat Chat && Chat.Messages != null)
            {
                foreach (TextMessage Message in Chat.Messages.OfType<TextMessage>())
                {
                    Console.WriteLine("    " + Message.Author?.Name + ": " + Message.Text);
                }
            }
            if (view is SfExpander Expander && !Expander.IsExpanded)
            {
                // A collapsed expander shows only its header, and its other children are not
                // walked.
                Show_View(Expander.Header, names);
                return;
            }
            foreach (Element Child in view.LogicalChildren)
            {
                Show_View(Child, names);
            }
        }

        static string Text_Of(Element view)
        {
            // The first matching case wins. Enabled buttons print as <text> and disabled ones as
            // (text); a checked box with text Recordar prints [x] Recordar. A null view falls to
            // default and gives null.
            switch (view)
            {
                case SfCheckBox Check: return (Check.IsChecked ? "[x] " : "[ ] ") + Check.Text;
                case Button Btn: return Btn.IsEnabled ? "<" + Btn.Text + ">" : "(" + Btn.Text + ")";
                case Label Lbl: return Lbl.Text;
                case InputView Input: return "[" + Input.Text + "]";
                case Image Img: return Img.Source?.ToString();
                // Options are numbered from 0, with DataSource used before ComboBoxSource, the
                // same order pick uses, so the numbers shown can be typed back.
                case SfComboBox Combo: return "[" + Combo.Text + "] " + string.Join(" | ", (Combo.DataSource ?? Combo.ComboBoxSource ?? new object[0]).Cast<object>().Select((o, i) => i + ") " + o));
                case SfBusyIndicator Busy: return Busy.IsBusy ? "(" + (Busy.Title ?? "espere") + "...)" : null;
                case SfAvatarView Avatar: return Avatar.ImageSource?.ToString();
                case WebView Web: return (Web.Source as UrlWebViewSource)?.Url;
                case SfBadgeView Badge: return Badge.BadgeText;
                default: return null;
            }
        }

        static string Describe(object item)
        {
            var Values = item.GetType().GetProperties().Where(p => p.PropertyType == typeof(string)).Select(p => p.GetValue(item)).Where(v => v != null);
            return string.Join("  ", Values);
        }

        public static void Do(string line)
        {
            string[] Parts = line.Split(' ', 3);
            Page Shown = Shown_Page();
            switch (Parts[0])
            {
                case "back":
                    Application.Current.MainPage.SendBackButtonPressed();
                    return;
                case "type" when Parts.Length >= 2:
                    // Names are looked up on the shown page only. If no text is given, an empty
                    // string is typed.
                    object Target = Shown.FindByName(Parts[1]);
                    string Typed = Parts.Length == 3 ? Parts[2] : "";
                    if (Target is SfChat Chat)
                        Chat.SendSendMessage(Typed);
                    else if (Target is InputView Input)
                    {
                        // The return key ends the entry on a phone.
                        Input.Text = Typed;
                        Input.SendCompleted();
                    }
                    else
                        Console.WriteLine("no hay campo " + Parts[1]);
                    return;
                // The guard needs a non-negative whole number; anything else falls through to the
                // unknown-command message, while an index past the end is reported below.
                case "pick" when Parts.Length == 3 && int.TryParse(Parts[2], out int Index) && Index >= 0:
                    object Picked = Shown.FindByName(Parts[1]);
                    if (Picked is SfListView List && Index < List.ItemsSource.Cast<object>().Count())
                        List.SendSelectionChanged(List.ItemsSource.Cast<object>().ElementAt(Index));
                    else if (Picked is SfComboBox Combo && Index < (Combo.DataSource ?? Combo.ComboBoxSource).Cast<object>().Count())
                        Combo.SendSelectionChanged((Combo.DataSource ?? Combo.ComboBoxSource).Cast<object>().ElementAt(Index));
                    else
                        Console.WriteLine("no hay elemento " + Parts[2] + " en " + Parts[1]);
                    return;
                case "tap" when Parts.Length >= 2:
                    // The key is everything after "tap ", trimmed, so texts with spaces work. An
                    // x:Name is tried first, then the first visible Button or Label whose text
                    // matches exactly.
                    string Key = line.Substring(4).Trim();
                    Tap(Shown.FindByName(Key) as Element ?? Find_By_Text(Shown, Key), Key);
                    return;
            }
            // Reached by unknown verbs and by known ones whose guard fails, such as type or tap
            // with no name.
            Console.WriteLine("orden desconocida: " + line);
        }

        static void Tap(Element view, string key)
        {
            // A checkbox or expander toggles, a popup closes, a button fires Clicked, and any
            // other view fires its first tap gesture if it has one. A label found by text with no
            // tap gesture gets the nothing-to-tap message.
            switch (view)
            {
                case SfCheckBox Check: Check.IsChecked = !Check.IsChecked; break;
                case Button Btn: Btn.SendClicked(); break;
                case SfExpander Expander: Expander.IsExpanded = !Expander.IsExpanded; break;
                case SfPopupLayout Popup: Popup.IsOpen = false; break;
                case View Tapped when Tapped.GestureRecognizers.OfType<TapGestureRecognizer>().Any():
                    Tapped.GestureRecognizers.OfType<TapGestureRecognizer>().First().SendTapped(Tapped);
                    break;
                default: Console.WriteLine("nada que tocar: " + key); break;
            }
        }

        static Element Find_By_Text(Element view, string text)
        {
            if (view is VisualElement Visual && !Visual.IsVisible)
            {
                return null;
            }
            if ((view is Button Btn && Btn.Text == text) || (view is Label Lbl && Lbl.Text == text))
            {
                return view;
            }
            // Searches depth-first in LogicalChildren order with exact, case-sensitive matching,
            // skipping invisible subtrees and stopping at the first hit.
            return view.LogicalChildren.Select(c => Find_By_Text(c, text)).FirstOrDefault(f => f != null);
        }
    }
}
