/*
 * Lets the user pick two airports and a month, then loads that route's flight schedule into the
 * web view. The constructor fills both pickers from the same dictionary keys, so a picker's
 * selected text is always a key for looking up the airport code when searching.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FENTEVEX.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FlightPage : ContentPage
    {
        /// <summary>
        /// Maps each airport display name to its three-letter code; keys appear in the pickers,
        /// values go into the query.
        /// </summary>
        Dictionary<string, string> dsts = new Dictionary<string, string>() {
            {"مطار دمشق الدولي", "DAM" },  {"مطار أبو ظبي الدولي", "AUH" },  {"مطار هواري بومدين - الجزائر", "ALG" },  {"مطار بغداد الدولي", "BGW" },  {"مطار البحرين الدولي", "BAH" },  {"مطار الشهيد باسل الأسد", "LTK" },  {"مطار القاهرة الدولي", "CAI" },  {"مطار الدوحة الدولي", "DOH" },  {"مطار دبي الدولي", "DXB" },  {"مطار الإمام الخميني الدولي", "IKA" },  {"مطار القامشلي الدولي", "KAC" },  {"مطار الخرطوم الدولي", "KRT" },  {"مطار الكويت الدولي", "KWI" },  {"مطار موسكو VNOKVO", "VKO" },  {"مطار النجف الدولي", "NJF" },  {"مطار الملكة عليا", "AMM" },  {"مطار الشارقة الدولي", "SHJ" },
        };
        public FlightPage()
        {
            InitializeComponent();

            foreach (var dst in dsts.Keys)
            {
                from.Items.Add(dst);
                to.Items.Add(dst);
            }
        }

        private void Search_Clicked(object sender, EventArgs e)
        {
            if (from.SelectedIndex < 0) { return; }
            if (to.SelectedIndex < 0) { return; }
            if (month.SelectedIndex < 0) { return; }
            // Both pickers share one item order, so equal indexes mean the same airport.
            if (from.SelectedIndex == to.SelectedIndex) { DisplayAlert("", "لا يجوز اختيار نفس المطار", "موافق"); return; }
            var fromm = from.Items[from.SelectedIndex];
            var f = dsts[fromm];
            var too = to.Items[to.SelectedIndex];
            var t = dsts[too];
            var m = month.SelectedIndex + 1;
            // Zero-pads the month: index 2 gives 3, then "03/" plus the current year.
            var mo = m < 10 ? "0" : "";
            mo = mo + m + "/" + DateTime.Now.Year;

            var link = "http://reservations.syrsaa.com/ibe/public/showFlightSchedule.action?startDate=" + mo + "&fromDst=" + f + "&toDst=" + t + "&roundTrip=false&lang=ar&sffd=&sftd=&sfno=&sfd";
            wv.Source = link;

        }
    }
}
