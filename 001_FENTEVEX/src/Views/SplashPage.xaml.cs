/*
 * Plays a slide-in image animation the first time, then loads the "lastnews" items into App.Items
 * and replaces this page with MainPage.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace FENTEVEX.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SplashPage : ContentPage
    {
        /// <summary>
        /// Static, so the animation runs only once per app run, however many SplashPage instances
        /// appear.
        /// </summary>
        static bool Appeared;
        public SplashPage()
        {
            InitializeComponent();
        }

        protected override async void OnAppearing()
        {
            if(!Appeared)
            {
               var height = App.ScreenHeight;
               var width = App.ScreenWidth;
               
               // A zero duration jumps the image below the screen before it slides back up.
               await image.TranslateTo(0, height, 0);
               await image.TranslateTo(0, 0, 2000);
               await image.TranslateTo(0, 0, 300);
               Appeared = true;
            }

            FENTEVEX.Data.DbProvider provider = new FENTEVEX.Data.DbProvider();
            App.Items = await provider.Get<string>("lastnews");
            // MainPage goes below this page so that popping this page leaves MainPage in its
            // place.
            Navigation.InsertPageBefore(new MainPage(), this);
            await Navigation.PopAsync();

        }
    }
}
