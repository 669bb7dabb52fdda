// Stand-in for the phone's renderer, not a real one: it shows the page on top by printing it as
// text, sends Appearing and Disappearing, lays the page out on the screen, answers alerts, and
// loads web views without a browser.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace FENTEVEX.StandIn
{
    public sealed class Renderer
    {
        public static readonly Size Screen = new Size(360, 640);

        readonly TextWriter output;
        /// <summary>
        /// The pages each web view has loaded; the last is the one it shows.
        /// </summary>
        static readonly ConditionalWeakTable<WebView, List<WebViewSource>> histories = new ConditionalWeakTable<WebView, List<WebViewSource>>();
        string printed;

        public Renderer(TextWriter output)
        {
            this.output = output;
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, alert) =>
            {
                output.WriteLine($"alert: {alert.Title} | {alert.Message}");
                alert.SetResult(false);
            });
        }

        public Page Top { get; private set; }

        /// <summary>
        /// The page that fills the screen: the top modal page, else the app's main page.
        /// </summary>
        public static Page Window()
        {
            var main = Application.Current.MainPage;
            return main.Navigation.ModalStack.LastOrDefault() ?? main;
        }

        /// <summary>
        /// The page on top: the window, or the current page of its navigation.
        /// </summary>
        static Page FindTop()
        {
            var page = Window();
            while (page is NavigationPage navigation)
                page = navigation.CurrentPage;
            return page;
        }

        /// <summary>
        /// Called after every piece of UI work: a new page on top gets Appearing, the old one
        /// Disappearing, and then, as on the phone, the new page is laid out on the screen.
        /// </summary>
        public void Update()
        {
            var page = FindTop();
            if (page == Top)
                return;
            var old = Top;
            Top = page;
            old?.SendDisappearing();
            foreach (var visual in Elements(page).OfType<VisualElement>())
                visual.IsPlatformEnabled = true;
            foreach (var web in Elements(page).OfType<WebView>())
                Load(web);
            foreach (var scroll in Elements(page).OfType<ScrollView>())
            {
                scroll.ScrollToRequested -= Scroll;
                scroll.ScrollToRequested += Scroll;
            }
            page.SendAppearing();
            page.Layout(new Rectangle(Point.Zero, Screen));
        }

        /// <summary>
        /// Moves the scroll view at once to the asked place and, unlike a phone, never reports the
        /// scroll as finished: the main page's ticker then takes its first step and waits, where a
        /// ticker that ran on would keep the app from ever settling.
        /// </summary>
        void Scroll(object sender, ScrollToRequestedEventArgs e)
        {
            ((IScrollViewController)sender).SetScrolledPosition(e.ScrollX, e.ScrollY);
            output.WriteLine($"scroll: {e.ScrollX}, {e.ScrollY}");
        }

        public void Reset()
        {
            Top = null;
            printed = null;
        }

        /// <summary>
        /// Loads a web view's source as a browser would, asking Navigating first; a cancelled
        /// navigation is blocked. Back walks the loaded history.
        /// </summary>
        void Load(WebView web)
        {
            if (histories.TryGetValue(web, out _))
                return;
            var history = new List<WebViewSource>();
            histories.Add(web, history);
            var controller = (IWebViewController)web;
            void Open(WebViewSource source, WebNavigationEvent kind)
            {
                var url = (source as UrlWebViewSource)?.Url;
                var navigating = new WebNavigatingEventArgs(kind, source, url);
                controller.SendNavigating(navigating);
                if (navigating.Cancel)
                {
                    output.WriteLine("web: blocked " + url);
                    return;
                }
                if (kind == WebNavigationEvent.NewPage)
                    history.Add(source);
                controller.CanGoBack = history.Count > 1;
                controller.SendNavigated(new WebNavigatedEventArgs(kind, source, url, WebNavigationResult.Success));
            }
            web.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == WebView.SourceProperty.PropertyName && web.Source != null)
                    Open(web.Source, WebNavigationEvent.NewPage);
            };
            controller.GoBackRequested += (sender, e) =>
            {
                history.RemoveAt(history.Count - 1);
                Open(history.Last(), WebNavigationEvent.Back);
            };
            controller.EvalRequested += (sender, e) => output.WriteLine("eval: " + e.Script);
            if (web.Source != null)
                Open(web.Source, WebNavigationEvent.NewPage);
        }

        /// <summary>
        /// Prints the page on top if it changed since it was last printed.
        /// </summary>
        public void Print()
        {
            if (Top == null)
                return;
            var text = Describe(Top);
            if (text == printed)
                return;
            printed = text;
            output.Write(text);
        }

        public static string Describe(Page page)
        {
            var text = new StringBuilder();
            var names = Names(page);
            text.AppendLine("== " + page.Title);
            if (page is TabbedPage tabbed)
            {
                foreach (var tab in tabbed.Children)
                {
                    text.AppendLine("-- tab " + tab.Title);
                    Describe(tab, names, text);
                }
            }
            else
                Describe(page, names, text);
            return text.ToString();
        }

        static void Describe(Element element, Dictionary<Element, string> names, StringBuilder text)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                return;
            names.TryGetValue(element, out var name);
            switch (element)
            {
                case Label label when !string.IsNullOrEmpty(label.Text):
                    text.AppendLine(label.Text);
                    break;
                case Button button:
                    text.AppendLine($"button {name ?? button.Text}" + (name != null && button.Text != null ? ": " + button.Text : ""));
                    break;
                case ImageButton imageButton:
                    text.AppendLine("button " + name);
                    break;
                case Image image when image.Source != null:
                    text.AppendLine("image " + SourceText(image.Source));
                    break;
                case InputView input:
                    text.AppendLine($"{name}: {input.Text}");
                    break;
                case Picker picker:
                    text.AppendLine($"{name}: {picker.SelectedItem} [" + string.Join(" | ", picker.Items.Select((item, i) => $"{i} {item}")) + "]");
                    break;
                case ListView list:
                    var row = 0;
                    foreach (var item in list.ItemsSource ?? new object[0])
                    {
                        var cell = (ViewCell)list.ItemTemplate.CreateContent();
                        cell.BindingContext = item;
                        text.AppendLine($"{name} {row++}: " + string.Join(" | ", Elements(cell.View).OfType<Label>().Where(Shown).Select(label => label.Text)));
                    }
                    break;
                case WebView web:
                    var shown = histories.TryGetValue(web, out var history) && history.Count > 0 ? history.Last() : web.Source;
                    if (shown is UrlWebViewSource url)
                        text.AppendLine("web " + url.Url);
                    else if (shown is HtmlWebViewSource html)
                        text.AppendLine("web " + html.Html?.Replace("\r", " ").Replace("\n", " "));
                    break;
            }
            foreach (var child in ((IElementController)element).LogicalChildren)
                Describe(child, names, text);
        }

        static bool Shown(Label label)
        {
            for (Element e = label; e is VisualElement visual; e = e.Parent)
                if (!visual.IsVisible)
                    return false;
            return !string.IsNullOrEmpty(label.Text);
        }

        static string SourceText(ImageSource source)
        {
            switch (source)
            {
                case FileImageSource file: return file.File;
                case UriImageSource uri: return uri.Uri?.ToString();
                default: return source.ToString();
            }
        }

        public static IEnumerable<Element> Elements(Element element)
        {
            yield return element;
            foreach (var child in ((IElementController)element).LogicalChildren)
                foreach (var descendant in Elements(child))
                    yield return descendant;
        }

        /// <summary>
        /// The x:Name of each named element: the fields that the XAML generates in the page's class.
        /// </summary>
        public static Dictionary<Element, string> Names(Page page)
        {
            var names = new Dictionary<Element, string>();
            foreach (var field in page.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
                if (field.GetValue(page) is Element element && element != page)
                    names[element] = field.Name;
            return names;
        }
    }
}
