/*
 * Handles taps on a list by row index. Rows 0, 2 and 3 load content by a fixed id from one
 * DbProvider into AboutViewPage, row 1 opens an image page and row 4 opens the scales page.
 */
using Xamarin.Forms.Xaml;
using Xamarin.Forms;
using FENTEVEX.Views.About;
using FENTEVEX.Data;

namespace FENTEVEX.Views
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutPage : ContentPage
    {
        readonly DbProvider p = new DbProvider();
        public AboutPage()
        {
            InitializeComponent();
        }
        async void OnListItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Resetting the selection at the end raises this event again with a null item, and
            // this return stops that second call from navigating.
            if (e.SelectedItem == null)
                return;
            // The choice goes by position, so reordering the rows changes where each one leads;
            // the item text is only passed along.
            int i = e.SelectedItemIndex;
            switch (i)
            {
                case 0:
                        await Navigation.PushAsync(new AboutViewPage(await p.GetPage(3), e.SelectedItem.ToString()));
                        break;

                case 1:
                        await Navigation.PushAsync(new ImageViewPage(e.SelectedItem.ToString(), "haikal.png"));
                        break;

                case 2:
                      await Navigation.PushAsync(new AboutViewPage(await p.GetPage(104), e.SelectedItem.ToString()));
                        break;


                case 3:
                        await Navigation.PushAsync(new AboutViewPage(await p.GetPage(100), e.SelectedItem.ToString()));
                        break;

                case 4:
                        await Navigation.PushAsync(new ScalesPage(),true);
                        break;
            }
            ((ListView)sender).SelectedItem = null;
        }
    }
}
