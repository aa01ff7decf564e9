// Stands in for Xamarin.Forms' pages, navigation and Application; alerts are answered by the host's handlers.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    /// <summary>
    /// Pages here never receive OnDisappearing: pushing, popping or switching only makes the newly
    /// shown page appear, where Xamarin.Forms also makes the leaving page disappear. Navigation
    /// completes at once, with no animation.
    /// </summary>
    public interface INavigation
    {
        IReadOnlyList<Page> NavigationStack { get; }

        Task PushAsync(Page page);

        Task<Page> PopAsync();
    }

    public class Page : VisualElement
    {
        // (page, title, message, accept, cancel): accept is null for the 3-argument DisplayAlert.
        public static Func<Page, string, string, string, string, Task<bool>> AlertHandler;
        // (page, title, cancel, destruction, buttons)
        public static Func<Page, string, string, string, string[], Task<string>> ActionSheetHandler;

        public string Title { get; set; }

        /// <summary>
        /// Null when no NavigationPage encloses the page, where Xamarin.Forms gives every page a
        /// Navigation object.
        /// </summary>
        public INavigation Navigation
        {
            get
            {
                Element Owner = this;
                while (Owner != null && !(Owner is NavigationPage))
                {
                    Owner = Owner.Parent;
                }
                return (NavigationPage)Owner;
            }
        }

        // The page shown inside this one (a navigation's top page, a carousel's current page).
        internal virtual Page ShownChild => null;

        public Task DisplayAlert(string title, string message, string cancel)
        {
            return DisplayAlert(title, message, null, cancel);
        }

        /// <summary>
        /// With no AlertHandler set, the alert answers false at once, where Xamarin.Forms waits for
        /// the user to press a button.
        /// </summary>
        public Task<bool> DisplayAlert(string title, string message, string accept, string cancel)
        {
            return AlertHandler?.Invoke(this, title, message, accept, cancel) ?? Task.FromResult(false);
        }

        /// <summary>
        /// With no ActionSheetHandler set, the sheet answers null at once instead of waiting for a
        /// choice.
        /// </summary>
        public Task<string> DisplayActionSheet(string title, string cancel, string destruction, params string[] buttons)
        {
            return ActionSheetHandler?.Invoke(this, title, cancel, destruction, buttons) ?? Task.FromResult<string>(null);
        }

        protected virtual void OnAppearing()
        {
        }

        protected virtual void OnDisappearing()
        {
        }

        protected virtual bool OnBackButtonPressed()
        {
            return false;
        }

        public void SendAppearing()
        {
            OnAppearing();
            ShownChild?.SendAppearing();
        }

        public bool SendBackButtonPressed()
        {
            return OnBackButtonPressed();
        }

        internal bool IsShown()
        {
            for (Page Shown = Application.Current?.MainPage; Shown != null; Shown = Shown.ShownChild)
            {
                if (Shown == this)
                {
                    return true;
                }
            }
            return false;
        }
    }

    [ContentProperty("Content")]
    public class ContentPage : Page
    {
        public View Content { get; set; }

        public override IEnumerable<Element> LogicalChildren => Present(Content);
    }

    public class NavigationPage : Page, INavigation
    {
        readonly List<Page> Stack = new List<Page>();

        public NavigationPage(Page root)
        {
            root.Parent = this;
            Stack.Add(root);
        }

        public IReadOnlyList<Page> NavigationStack
        {
            get
            {
                lock (Stack)
                {
                    return Stack.ToArray();
                }
            }
        }

        public Page CurrentPage => NavigationStack.Last();

        internal override Page ShownChild => CurrentPage;

        // No navigation bar is drawn.
        public static void SetHasNavigationBar(BindableObject page, bool value)
        {
        }

        public Task PushAsync(Page page)
        {
            page.Parent = this;
            lock (Stack)
            {
                Stack.Add(page);
            }
            if (IsShown())
            {
                page.SendAppearing();
            }
            return Task.CompletedTask;
        }

        public Task<Page> PopAsync()
        {
            Page Popped;
            lock (Stack)
            {
                if (Stack.Count == 1)
                {
                    return Task.FromResult<Page>(null);
                }
                Popped = Stack[Stack.Count - 1];
                Stack.RemoveAt(Stack.Count - 1);
            }
            if (IsShown())
            {
                CurrentPage.SendAppearing();
            }
            return Task.FromResult(Popped);
        }

        // The top page answers first; otherwise the back button pops it.
        protected override bool OnBackButtonPressed()
        {
            if (CurrentPage.SendBackButtonPressed())
            {
                return true;
            }
            return PopAsync().Result != null;
        }
    }

    public class MultiPage<T> : Page where T : Page
    {
        T current;

        public MultiPage()
        {
            Children = new PageCollection(this);
        }

        public IList<T> Children { get; }

        public T CurrentPage
        {
            get
            {
                T Current = current;
                return Current != null && Children.Contains(Current) ? Current : Children.FirstOrDefault();
            }
            set
            {
                current = value;
                if (value != null && IsShown())
                {
                    value.SendAppearing();
                }
            }
        }

        public object SelectedItem
        {
            get => CurrentPage;
            set => CurrentPage = (T)value;
        }

        internal override Page ShownChild => CurrentPage;

        protected override bool OnBackButtonPressed()
        {
            return CurrentPage?.SendBackButtonPressed() ?? false;
        }

        class PageCollection : Collection<T>
        {
            readonly Page Owner;

            public PageCollection(Page owner)
            {
                Owner = owner;
            }

            protected override void InsertItem(int index, T item)
            {
                item.Parent = Owner;
                base.InsertItem(index, item);
            }
        }
    }

    public class CarouselPage : MultiPage<ContentPage>
    {
    }

    public class Application : Element
    {
        Page mainPage;

        public Application()
        {
            Current = this;
        }

        public static Application Current { get; set; }

        // Setting it shows the page: it (and the page it shows inside) appears.
        public Page MainPage
        {
            get => mainPage;
            set
            {
                mainPage = value;
                value.Parent = this;
                value.SendAppearing();
            }
        }
    }
}
