/*
 * A XAML-compiled Xamarin.Forms page whose handler scrolls a web view back to the top after
 * navigation.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FENTEVEX.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewsViewPage : ContentPage
    {
        public NewsViewPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs scrollTo(0, 0) in the loaded page; a sender that is not a WebView is skipped.
        /// </summary>
        private void WebView_Navigated(object sender, WebNavigatedEventArgs e)
        {
            (sender as WebView)?.Eval("window.scrollTo(0, 0)");
        }
    }
}
