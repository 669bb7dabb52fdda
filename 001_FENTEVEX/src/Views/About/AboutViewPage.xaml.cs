/*
 * Page that shows one WebView, about, under a given title, loaded from either prepared HTML or a
 * string source.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FENTEVEX.Views.About
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutViewPage : ContentPage
    {
        public AboutViewPage(HtmlWebViewSource source, string title)
        {
            InitializeComponent();
            about.Source = source;
            Title = title;
        }
        /// <summary>
        /// The string becomes a URL source. Navigating is hooked so that the first navigation, the
        /// initial load, proceeds, while every later one, such as a tapped link, is cancelled and
        /// the page stays on that document.
        /// </summary>
        public AboutViewPage(string source, string title)
        {
            InitializeComponent();
            about.Source = source;
            about.Navigating += About_Navigating;
            Title = title;
        }

        bool loaded = false;
        private void About_Navigating(object sender, WebNavigatingEventArgs e)
        {
            if (loaded)
            {
                e.Cancel = true;
            }
            loaded = true;
        }
    }
}
