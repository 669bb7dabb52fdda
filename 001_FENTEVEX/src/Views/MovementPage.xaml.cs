/*
 * A page whose buttons share one click handler: depending on which button was tapped, it pushes a
 * web, about or movement page, or pops itself to go back.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FENTEVEX.Views.About;

namespace FENTEVEX.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MovementPage : ContentPage
    {
        public MovementPage()
        {
            InitializeComponent();
        }
        /// <inheritdoc />
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Runs on every appearance, so the image is resized each time the page is shown; a
            // screen height of 900 gives 300.
            img1.HeightRequest = App.ScreenHeight / 3;
        }
        private void Btn_Clicked(object sender, EventArgs e)
        {
            // Any other sender does nothing. The two web-backed pages take their title and address
            // in opposite order.
            if (sender.Equals(plane))
                Navigation.PushAsync(new WebViewPage("حجوزات الطيران", "http://syriaair.com/"));
            else if (sender.Equals(ship))
                Navigation.PushAsync(new AboutViewPage(@"http://www.tartousport.gov.sy/ships_movement.php", "حركة السفن في مرفأ طرطوس"));
            else if (sender.Equals(train))
                Navigation.PushAsync(new MovementViewPage("حركة القطارات"));
            else if (sender.Equals(home))
                Navigation.PopAsync();
        }
    }
}
