/*
 * Loads news briefs from the local database the first time the page appears and binds them to the
 * list; tapping an item fetches its HTML by id and shows it in a modal web view page.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FENTEVEX.Models;
using FENTEVEX.Data;

namespace FENTEVEX.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewsPage : ContentPage
    {
        /// <summary>
        /// appeared makes the load run only once per page instance; tapped ignores further taps
        /// while one item is being opened.
        /// </summary>
        bool appeared, tapped;
        List<NewsBreif> Items = new List<NewsBreif>();

        public NewsPage()
        {
            InitializeComponent();
        }

        protected async override void OnAppearing()
        {
            base.OnAppearing();
            if (appeared)
                return;

            try
            {
                ai.IsVisible = true;
                ai.IsRunning = true;
                Items = await new DbProvider().Get<NewsBreif>(DbProvider.TYPE_NEWS);
            }
            finally
            {
                // In finally, so the spinner is hidden even when the database load throws.
                ai.IsRunning = false;
                ai.IsVisible = false;
            }

            NewsLV.ItemsSource = Items;
            appeared = true;
        }

        async void Handle_ItemTapped(object sender, EventArgs e)
        {
            if (tapped)
                return;

            if (NewsLV.SelectedItem == null)
                return;

            tapped = true;

            var selectedNews = (NewsLV.SelectedItem as NewsBreif);

            var html = await new Provider().GetNews(selectedNews.id);
            var view = new HtmlWebViewSource()
            {
                Html = html
            };

            await Navigation.PushModalAsync(new WebViewPage("أخبار الوزارة", view), true);

            // Clearing the selection lets the same item be tapped again later.
            NewsLV.SelectedItem = null;
            tapped = false;
        }
    }
}
