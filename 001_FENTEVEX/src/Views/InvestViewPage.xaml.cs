using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FENTEVEX.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InvestViewPage : ContentPage
    {
        /// <summary>
        /// Shows the Models.Invest that InvestVisionTabbedPage sets as the binding context.
        /// </summary>
        public InvestViewPage()
        {
            InitializeComponent();
        }
    }
}
