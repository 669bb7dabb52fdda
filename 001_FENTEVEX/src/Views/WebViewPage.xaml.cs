/*
 * Full-screen WebView page sized from App.ScreenHeight and App.ScreenWidth and fed either prepared
 * HTML or a string source. Options add a header image or a jump-scroll after loading, and the back
 * button steps through web history first.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FENTEVEX.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WebViewPage : ContentPage
    {
        /// <summary>
        /// Acts only as a flag: any positive value makes each completed navigation scroll to the
        /// same fixed offset, and 0 disables it.
        /// </summary>
        int scroll = 0;

        /// <summary>
        /// Repeats Init's setup for an HtmlWebViewSource; scroll stays 0, so this path never
        /// auto-scrolls.
        /// </summary>
        public WebViewPage(string title, HtmlWebViewSource source)
        {
            InitializeComponent();
            web.HeightRequest = App.ScreenHeight;
            web.WidthRequest = App.ScreenWidth;
            web.Source = source;
            web.Navigated += Web_Navigated;
            Title = title;
        }

        public WebViewPage(string title, string source)
        {
            Init(title, source, 0);
        }

        /// <summary>
        /// Runs after Init because img1 exists only once InitializeComponent has run. The image
        /// takes a third of the screen height (600 gives 200) and shows only when withImg is true.
        /// </summary>
        public WebViewPage(string title, string source, bool withImg)
        {
            Init(title, source, 0);
            img1.HeightRequest = App.ScreenHeight / 3;
            img1.IsVisible = withImg;
        }

        public WebViewPage(string title, string source, int scroll)
        {
            Init(title, source, scroll);
        }

        void Init(string title, string source, int scroll)
        {
            InitializeComponent();
            this.scroll = scroll;
            web.HeightRequest = App.ScreenHeight;
            web.WidthRequest = App.ScreenWidth;
            web.Source = source;
            web.Navigated += Web_Navigated;
            Title = title;
        }

        /// <summary>
        /// Fires after every navigation, not only the first, so a link followed inside a scrolling
        /// page also jumps down.
        /// </summary>
        private void Web_Navigated(object sender, WebNavigatedEventArgs e)
        {
            if (scroll > 0)
            {
                web.Eval("window.scrollTo(0, 550)");
            }
        }

        /// <summary>
        /// Back first steps through pages visited inside the WebView and leaves the page only when
        /// there is no web history; returning true marks the press as handled.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (web.CanGoBack)
            {
                web.GoBack();
                return true;
            }
            else
            {
                return base.OnBackButtonPressed();
            }
        }
    }
}
