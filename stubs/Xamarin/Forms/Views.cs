// Stands in for Xamarin.Forms' views as plain objects (no drawing); hosts raise user input through the Send* methods.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    /// <summary>
    /// Views draw nothing and hold plain values. Focus reports true without focusing anything, and
    /// nothing here raises Focused or Unfocused, whereas Xamarin.Forms focuses the native control
    /// and raises those events.
    /// </summary>
    public class FocusEventArgs : EventArgs
    {
    }

    public class VisualElement : Element
    {
        public bool IsVisible { get; set; } = true;
        public bool IsEnabled { get; set; } = true;
        public double WidthRequest { get; set; } = -1;
        public double HeightRequest { get; set; } = -1;
        public Color BackgroundColor { get; set; }
        public double Rotation { get; set; }
        public double Scale { get; set; } = 1;
        public double TranslationX { get; set; }

        public event EventHandler<FocusEventArgs> Focused;
        public event EventHandler<FocusEventArgs> Unfocused;

        public bool Focus()
        {
            return true;
        }

        // Animations end at once at their final value.
        public Task<bool> RotateTo(double rotation, uint length = 250, Easing easing = null)
        {
            Rotation = rotation;
            return Task.FromResult(true);
        }
    }

    public interface IGestureRecognizer
    {
    }

    public class TapGestureRecognizer : Element, IGestureRecognizer
    {
        public event EventHandler Tapped;

        public void SendTapped(View sender)
        {
            Tapped?.Invoke(sender, EventArgs.Empty);
        }
    }

    public class View : VisualElement
    {
        public LayoutOptions HorizontalOptions { get; set; }
        public LayoutOptions VerticalOptions { get; set; }
        public IList<IGestureRecognizer> GestureRecognizers { get; } = new List<IGestureRecognizer>();
    }

    public class ImageSource
    {
        string File;

        /// <summary>
        /// Every string becomes a file source here, where Xamarin.Forms turns an absolute non-file
        /// URI into a UriImageSource.
        /// </summary>
        public static implicit operator ImageSource(string source)
        {
            return new ImageSource { File = source };
        }

        public override string ToString()
        {
            return "File: " + File;
        }
    }

    public class Label : View
    {
        public static readonly BindableProperty TextProperty = new BindableProperty();

        public string Text { get; set; }
        public Color TextColor { get; set; }
        public double FontSize { get; set; }
        public FontAttributes FontAttributes { get; set; }
    }

    public class Image : View
    {
        public static readonly BindableProperty SourceProperty = new BindableProperty();

        public ImageSource Source { get; set; }
        public Aspect Aspect { get; set; }
    }

    public class BoxView : View
    {
    }

    public class Button : View
    {
        public string Text { get; set; }

        public event EventHandler Clicked;

        public void SendClicked()
        {
            Clicked?.Invoke(this, EventArgs.Empty);
        }
    }

    public class InputView : View
    {
        public event EventHandler Completed;

        public string Text { get; set; }

        public void SendCompleted()
        {
            Completed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class Entry : InputView
    {
        public int CursorPosition { get; set; }
        public int SelectionLength { get; set; }
    }

    public class Editor : InputView
    {
    }

    public abstract class WebViewSource
    {
        public static implicit operator WebViewSource(string url)
        {
            return new UrlWebViewSource { Url = url };
        }
    }

    public class UrlWebViewSource : WebViewSource
    {
        public string Url { get; set; }
    }

    public class WebView : View
    {
        public WebViewSource Source { get; set; }
    }

    public class DataTemplate
    {
        readonly Func<object> LoadTemplate;

        public DataTemplate(Func<object> loadTemplate)
        {
            LoadTemplate = loadTemplate;
        }

        public object CreateContent()
        {
            return LoadTemplate();
        }
    }
}
