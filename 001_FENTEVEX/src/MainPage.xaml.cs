/*
 * Runs a right-to-left news ticker in a horizontal scroll strip of labels and opens a different
 * page for each home-screen button. The labels are filled from App.Items when the page is built,
 * before it appears. The ticker loop lives inside OnAppearing and keeps going while a shared flag
 * is set; the flag is cleared on disappearing or on any button tap.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace FENTEVEX
{
    [DesignTimeVisible(false)]
    public partial class MainPage : ContentPage
    {
        /// <summary>
        /// Stop flag for the ticker loop. It is set true on each appearance and cleared by
        /// OnDisappearing and Btn_Clicked.
        /// </summary>
        bool ticker_run;

        public MainPage()
        {
            InitializeComponent();
            PrepareLabels();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            
            img1.HeightRequest = App.ScreenHeight / 3;

            ticker_run = true;
            // Measured once the page has been laid out, which on the first appearance comes after
            // OnAppearing; if the strip SL is no wider than the page there is nothing to scroll and
            // the ticker never starts.
            while (ticker_run && (SL.Width <= 0 || this.Width <= 0))
                await Task.Delay(50);
            double x = SL.Width - this.Width;

            if (x <= 0) return;

            // The base offset is where the strip's right end meets the page's right edge; the
            // extra 40 adds a margin past it.
            x += 40;

            await scroll.ScrollToAsync(x, 0, false);

            double step = 2;
            while (ticker_run)
            {
                // Moving 2 units every 50 ms gives about 40 units per second toward the strip's
                // start.
                x -= step;
                // The loop wraps back to the summed label widths minus the page width plus 40. For
                // example, labels totalling 1500 on a 400-wide page restart at 1140.
                if (x < 0)
                    x = L0.Width + L1.Width + L2.Width + L3.Width + L4.Width + L5.Width - this.Width + 40;
                await Task.Delay(50);
                await scroll.ScrollToAsync(x, 0, false);
            }
        }

        void PrepareLabels()
        {
            // At least five items are needed; otherwise the labels keep their markup text.
            if (App.Items != null && App.Items.Count > 4)
            {
                L1.Text = App.Items[0] + " ** ";
                L2.Text = App.Items[1] + " ** ";
                L3.Text = App.Items[2] + " ** ";
                L4.Text = App.Items[3] + " ** ";
                L5.Text = App.Items[4];
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            ticker_run = false;
        }

        void Btn_Clicked(object sender, EventArgs e)
        {
            // The ticker stops before navigating, so the loop ends while this page is covered.
            ticker_run = false;
            
            // A sender that matches no button navigates nowhere.
            if (sender.Equals(news))
                Navigation.PushAsync(new Views.NewsPage());
            else if (sender.Equals(services))
                Navigation.PushAsync(new Views.ServicesPage(), true);
            else if (sender.Equals(invest))
                Navigation.PushAsync(new Views.InvestVisionTabbedPage(), true);
            else if (sender.Equals(journey))
                Navigation.PushAsync(new Views.MovementPage(), true);
            else if (sender.Equals(info))
                Navigation.PushAsync(new Views.AboutPage(), true);
            else if (sender.Equals(support))
                Navigation.PushAsync(new Views.ComplainPage(), true);
            else if (sender.Equals(call_us))
                Navigation.PushAsync(new Views.CallPage(), true);
            else if (sender.Equals(drive_lic))
                Navigation.PushAsync(new Views.WebViewPage("نتائج اختبار القيادة", "http://portal.example/apps/DrivingResults/index_in.php", true), true);
            else if (sender.Equals(vehicle))
                Navigation.PushAsync(new Views.WebViewPage("استعلام عن مركبة", "http://203.0.113.10:2000/info/services/cars.php", true), true);
            else if (sender.Equals(laws))
                Navigation.PushAsync(new Views.WebViewPage("التشريعات والقوانين", "http://portal.example/web/ArchiveSearch.php", 550));
        }
    }
}
