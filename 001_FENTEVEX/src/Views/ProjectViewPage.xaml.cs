/*
 * Page whose button click handler opens an ImageViewPage showing the clicked button's image,
 * pushed onto the navigation stack.
 */
using FENTEVEX.Models;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FENTEVEX.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProjectViewPage : ContentPage
    {
        public ProjectViewPage()
        {
            InitializeComponent();
        }

        private void Btn_Clicked(object sender, EventArgs e)
        {
            var btn = sender as Button;
            // The clicked button's own ImageSource is handed to the new page.
            var page = new ImageViewPage("", btn.ImageSource);
            // The true argument animates the push.
            Navigation.PushAsync(page, true);
        }
    }
}
