/*
 * Loads journeys from a Provider into the list the first time the page appears, showing an
 * activity indicator while loading; tapping a row clears its selection.
 */
using FENTEVEX.Data;
using FENTEVEX.Models;
using Newtonsoft.Json;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace FENTEVEX.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MovementViewPage : ContentPage
    {
        /// <summary>
        /// Set only after a load completes without throwing, so if Get throws, the next appearance
        /// retries.
        /// </summary>
        private bool appeared;

        public MovementViewPage(string title)
        {
            InitializeComponent();
            Title = title;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            if (appeared)
                return;

            try
            {
                ai.IsVisible = true;
                ai.IsRunning = true;
                Provider provider = new Provider();
                var journeys = await provider.Get<Journey>(Provider.TYPE_JOURNEY);
                list.ItemsSource = journeys;
            }
            finally
            {
                // Runs even when Get throws, so the indicator stops and hides.
                ai.IsRunning = false;
                ai.IsVisible = false;
            }

            appeared = true;
        }

        void Handle_ItemTapped(object sender, System.EventArgs e)
        {
            // Clearing selection removes the highlight after a tap.
            list.SelectedItem = null;
        }
    }
}
