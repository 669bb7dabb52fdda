/*
 * Loads the ads from the data provider each time the page appears and shows them in the list;
 * tapping an ad opens a detail page bound to that ad.
 */
using FENTEVEX.Models;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FENTEVEX.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AdsPage : ContentPage
    {
        List<Ad> Items = new List<Ad>();

        public AdsPage()
        {
            InitializeComponent();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // This runs on every appearance, so coming back from the detail page fetches the ads
            // again.
            Items = await new FENTEVEX.Data.Provider().Get<Ad>(FENTEVEX.Data.Provider.TYPE_AD);

            AdsLV.ItemsSource = Items;
        }


        private void Handle_ItemTapped(object sender, System.EventArgs e)
        {
            if (AdsLV.SelectedItem == null)
            {
                return;
            }

            AdViewPage adViewPage = new AdViewPage()
            {
                BindingContext = (AdsLV.SelectedItem as Ad)
            };

            // Clearing the selection after the detail page takes the ad lets the same row be
            // tapped again.
            AdsLV.SelectedItem = null;

            Navigation.PushAsync(adViewPage);
        }
    }
}
