/*
 * Runs a four-step lookup on one page: picking a sector loads its corps, a corp loads its names,
 * and a name loads its subnames, each step clearing the pickers below it. Picking a subname
 * fetches one service and fills the result labels from it. All data comes from one shared
 * Provider. Wait and Resume wrap every awaited call, disabling the pickers and running the
 * activity indicator so no new choice can be made while a load is pending.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using FENTEVEX.Data;
namespace FENTEVEX.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ServicesPage : ContentPage
	{
        private Provider p=new Provider();
		public ServicesPage ()
		{
			InitializeComponent ();
		}

        private void Wait()
        {
            sector.IsEnabled = false;
            corp.IsEnabled = false;
            name.IsEnabled = false;
            subname.IsEnabled = false;
            ai.IsVisible = true;
            ai.IsRunning = true;
        }
        private void Resume()
        {
            sector.IsEnabled = true;
            corp.IsEnabled = true;
            name.IsEnabled = true;
            subname.IsEnabled = true;
            ai.IsVisible = false;
            ai.IsRunning = false;
        }
        /// <summary>
        /// Set after the first sector load so that coming back to the page does not reload sectors
        /// and wipe the user's current choices.
        /// </summary>
        bool appeared;
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            if (!appeared)
            {
                Wait();
                sector.ItemsSource = await p.GetSectors();
                appeared = true;
                Resume();
            }
        }

        private async void Sector_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Returns when nothing is selected, as can happen after this picker's items are
            // replaced or cleared by an earlier step.
            if ((sender as Picker).SelectedItem == null) { return; }
            Wait();
            // Hidden because any shown service belonged to the old chain of choices.
            result.IsVisible = false;
            string selectedSector = (sender as Picker).SelectedItem.ToString();
            corp.ItemsSource= await p.GetCorps(selectedSector);
            // The name and subname lists depended on the previous corp list, so they are emptied
            // until a new corp is picked.
            name.ItemsSource = null;
            subname.ItemsSource = null;
            Resume();

        }

        private async void Corp_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((sender as Picker).SelectedItem == null) { return; }
            Wait();
            result.IsVisible = false;
            string selected_corp = (sender as Picker).SelectedItem.ToString();
            name.ItemsSource = await p.GetNames(selected_corp);
            subname.ItemsSource = null;
            Resume();
        }

        private async void Name_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((sender as Picker).SelectedItem == null) { return; }
            Wait();
            result.IsVisible = false;

            string selected_name = (sender as Picker).SelectedItem.ToString();
            subname.ItemsSource= await p.GetSubNames(selected_name);
            Resume();
        }

        private async void Subname_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((sender as Picker).SelectedItem == null) { return; }
            // Unlike the other handlers, this one does not hide the result first, so the previous
            // service stays on screen until the lookup finishes.
            string selected_subname = (sender as Picker).SelectedItem.ToString();
            Wait();
            Models.Service service = await p.GetService(selected_subname);
            
            // When no service is found the labels keep their previous text, so the result panel
            // is shown only for a found service.
            if (service != null)
            {
                disc.Text = "• وصف الخدمة: \r\n"+service.Disc;
                papers.Text = "• الوثائق المطلوبة: \r\n" + service.Papers;
                fees.Text = "• الرسوم: \r\n"+service.Fees;
                req.Text = "• المتطلبات: \r\n"+service.Req;
                classs.Text = "• التصنيفات: \r\n" + service.Class;
                duration.Text = "• المدة: \r\n"+service.Duration;
            }
            Resume();
            result.IsVisible = service != null;
        }
    }
}
