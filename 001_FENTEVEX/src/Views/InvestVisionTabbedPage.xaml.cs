/*
 * Loads invest and vision items once, on the page's first appearance, into two list views, and
 * opens a matching detail page when a row is tapped. The activity indicator `ai` is shown while
 * both lists load and is hidden in `finally`, even if a load throws.
 */
using System;
using System.Collections.Generic;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FENTEVEX.Data;

namespace FENTEVEX.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InvestVisionTabbedPage : TabbedPage
    {
        /// <summary>
        /// Set only after both loads finish without throwing, so a failed load is tried again the
        /// next time the page appears.
        /// </summary>
        bool appeared = false;
        List<Models.Invest> InItems = new List<Models.Invest>();
        List<Models.Vision> ViItems = new List<Models.Vision>();

        public InvestVisionTabbedPage()
        {
            InitializeComponent();
        }
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            if (!appeared)
            {
                try
                {
                    ai.IsVisible = true;
                    ai.IsRunning = true;
                    Provider provider = new Provider();
                    InItems = await provider.Get<Models.Invest>(Provider.TYPE_INVEST);
                    InvestsLV.ItemsSource = InItems;

                    ViItems = await provider.Get<Models.Vision>(Provider.TYPE_VISION);
                    VisionsLV.ItemsSource = ViItems;
                    provider = null;
                }
                finally
                {
                    ai.IsRunning = false;
                    ai.IsVisible = false;
                }
                appeared = true;
            }

        }


        async void InHandle_ItemTapped(object sender, ItemTappedEventArgs e)
        {

            if (e.Item == null) return;

            InvestViewPage newPage = new InvestViewPage();
            // Reads `InvestsLV.SelectedItem` rather than `e.Item`, so it must run before the next
            // line clears the selection to null. Clearing it lets the same row be tapped again.
            newPage.BindingContext = InvestsLV.SelectedItem as Models.Invest;

            ((ListView)sender).SelectedItem = null;
            await Navigation.PushAsync(newPage, true);
        }
        async void ViHandle_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (e.Item == null) return;

            VisionViewPage newPage = new VisionViewPage();
            newPage.BindingContext = e.Item as Models.Vision;

            ((ListView)sender).SelectedItem = null;
            await Navigation.PushAsync(newPage, true);
        }

    }
}
