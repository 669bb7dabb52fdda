/*
 * Loads projects from a Provider each time the page appears and opens a project view page for the
 * tapped row.
 */
using FENTEVEX.Data;
using FENTEVEX.Models;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FENTEVEX.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProjectsPage : ContentPage
    {
        List<Models.Project> Items = new List<Models.Project>();
        public ProjectsPage()
        {
            InitializeComponent();
        }
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // This runs on every appearance, so coming back from the project view page fetches the
            // list again.
            Items = await new Provider().Get<Project>(Provider.TYPE_PROJECT);
            ProjectsLV.ItemsSource = Items;
        }

        async void Handle_ItemTapped(object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            if (e.Item == null)
                return;
            // The selection is read before the next line clears it; in the other order the new
            // page would get null as its binding context.
            var page = new ProjectViewPage() { BindingContext = ProjectsLV.SelectedItem as FENTEVEX.Models.Project };
            (sender as ListView).SelectedItem = null;
            await Navigation.PushAsync(page, true);
        }
    }
}
