/*
 * Shows one image on its own page, under a title the caller gives.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FENTEVEX.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImageViewPage : ContentPage
    {
        public ImageViewPage(string title, ImageSource source)
        {
            InitializeComponent();
            // The image field is set only once InitializeComponent has run.
            image.Source = source;
            Title = title;
        }
    }
}
