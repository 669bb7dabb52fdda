/*
 * Code-behind for a Xamarin.Forms page whose XAML is compiled.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FENTEVEX.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VisionViewPage : ContentPage
    {
        public VisionViewPage()
        {
            // Builds the XAML-declared content; it must run before those controls are used.
            InitializeComponent();
        }
    }
}
