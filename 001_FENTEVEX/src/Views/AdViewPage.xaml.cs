using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FENTEVEX.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AdViewPage : ContentPage
    {
        /// <summary>
        /// Shows the Models.Ad that AdsPage sets as the binding context.
        /// </summary>
        public AdViewPage()
        {
            InitializeComponent();
        }
    }
}
