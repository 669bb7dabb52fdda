/*
 * Opens a detail page for the tapped list row. The row's position picks a fixed page id, the
 * shared DbProvider loads that page asynchronously, and the result is pushed onto the navigation
 * stack along with the row's text. Afterwards the selection is cleared, so tapping the same row
 * again raises the event again.
 */
using FENTEVEX.Data;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FENTEVEX.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScalesPage : ContentPage
    {
        /// <summary>
        /// One provider instance is created with the page and serves every selection.
        /// </summary>
        DbProvider p = new DbProvider();
        public ScalesPage()
        {
            InitializeComponent();
        }
        async void OnListItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing SelectedItem at the end raises this event again with a null item, and this
            // check stops that call from navigating.
            if (e.SelectedItem == null)
                return; 
            var index = e.SelectedItemIndex ;
                
            // Indexes 0 to 6 each map to one page id. Any other index opens nothing but still
            // clears the selection.
            switch(index)
            { case 0:
                    await Navigation.PushAsync(
                        new Views.About.AboutViewPage( await p.GetPage(93), e.SelectedItem.ToString()));
                    break;

                case 1:
                    await Navigation.PushAsync(
                        new Views.About.AboutViewPage(await p.GetPage(92), e.SelectedItem.ToString()));
                    break;
                case 2:
                    await Navigation.PushAsync(
                        new Views.About.AboutViewPage(await p.GetPage(94), e.SelectedItem.ToString()));
                    break;
                case 3:
                    await Navigation.PushAsync(
                        new Views.About.AboutViewPage(await p.GetPage(95), e.SelectedItem.ToString()));
                    break;
                case 4:
                    await Navigation.PushAsync(
                        new Views.About.AboutViewPage(await p.GetPage(96), e.SelectedItem.ToString()));
                    break;
                // The ids do not follow list order: index 5 loads page 107 while index 6 loads
                // page 97.
                case 5:
                    await Navigation.PushAsync(
                        new Views.About.AboutViewPage(await p.GetPage(107), e.SelectedItem.ToString()));
                    break;
                case 6:
                    await Navigation.PushAsync(
                        new Views.About.AboutViewPage(await p.GetPage(97), e.SelectedItem.ToString()));
                    break;
              
               
            }
           
            
            ((ListView)sender).SelectedItem = null;
        }
    }
}
