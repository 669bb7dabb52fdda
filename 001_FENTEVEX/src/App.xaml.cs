/*
 * Sets up the application's root: the splash page sits inside a navigation page with a
 * right-to-left layout and a coloured bar. Static members hold the screen size, two URL prefixes
 * and a string list that any code in the app can reach.
 */
using System.Collections.Generic;
using FENTEVEX.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FENTEVEX
{
    public partial class App : Application
    {
        public static int ScreenHeight { get; set; }
        public static int ScreenWidth { get; set; }
        public static string xls_pre= "http://203.0.113.10:8055/";
        public static string db_pre = "http://203.0.113.10:8055/";
        public static List<string> Items = new List<string>();

        public App()
        {
            InitializeComponent();
            // Pages pushed later onto this navigation page get its back stack, its bar styling
            // and, by inheritance, its right-to-left flow.
            MainPage=new NavigationPage(new SplashPage())
            {
                FlowDirection=FlowDirection.RightToLeft,
                BarBackgroundColor= Color.FromHex("#0c4594"),
                BarTextColor=Color.White
            };
        }

        protected override void OnStart()
        {
            
        }

        protected override void OnSleep()
        {
            // Handle when your app sleeps
        }

        protected override void OnResume()
        {
            // Handle when your app resumes
        }
    }
}
