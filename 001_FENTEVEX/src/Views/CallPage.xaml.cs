/*
 * Loads address records from the data provider the first time the page appears, shows the activity
 * indicator while the load runs, and binds the records to the list view; a button opens a web
 * page, and tapping a list row clears the selection.
 */
using FENTEVEX.Data;
using FENTEVEX.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FENTEVEX.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CallPage : ContentPage
    {
        /// <summary>
        /// Set only after a load finishes without throwing, so a failed load is tried again on the
        /// next appearance.
        /// </summary>
        private bool appeared = false;
        List<Address> Items = new List<Address>();
        public CallPage()
        {
            InitializeComponent();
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
                Items = await new Provider().Get<Address>(Provider.TYPE_ADDRESS);
                AddsLV.ItemsSource = Items;
            }
            finally
            {
                ai.IsRunning = false;
                ai.IsVisible = false;
            }
            appeared = true;

        }
        

        void Btn_Clicked(object sender, EventArgs e)
        {
            if (sender.Equals(site))
            {
                Navigation.PushAsync(new WebViewPage("موقع الوزارة", "http://portal.example/web/main.php"));

            }
        }
        void Handle_ItemTapped(object sender, System.EventArgs e)
        {
            // Clearing the selection leaves no row shown as selected after a tap.
            AddsLV.SelectedItem = null;
        }
    }
}
