/*
 * Collects a complaint or suggestion with the sender's name, phone, email and text, then submits
 * it through Provider. Send_Clicked runs the field checks in a fixed order and stops at the first
 * failure with an alert. It then compares the typed arithmetic answer with the HumanCheck instance
 * held in hc. The constructor also reads its prompt from hc, so the answer is checked against the
 * same challenge the user saw. The focus handlers show or hide a scroll area sized to half the
 * page.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FENTEVEX.Services;
using FENTEVEX.Data;

namespace FENTEVEX.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ComplainPage : ContentPage
    {
        /// <summary>
        /// One challenge per page instance, shared by the constructor's prompt and the HumanCheck
        /// method's comparison.
        /// </summary>
        HumanCheck hc = new HumanCheck();
        public ComplainPage()
        {
            InitializeComponent();
            // Starts on the first type, so SendData's SelectedIndex and SelectedItem refer to an
            // actual entry.
            Type.SelectedIndex = 0;

            //human verification part
            Check.Text = "أدخل نتيجة" + hc.GetCheck();
        }

        void eFocused(object sender, FocusEventArgs e)
        {
            // The scroll area takes half the current content height, e.g. 800 gives 400.
            double height = this.Content.Height;
            scroll.IsVisible = true;
            scroll.HeightRequest = height / 2;
        }

        void eUnfocused(object sender, FocusEventArgs e)
        {
            scroll.IsVisible = false;
        }

        void Type_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only indexes 0 and 1 change the label; any other index leaves its text as it was.
            switch (Type.SelectedIndex)
            {
                case 0: Comp_Label.Text = "نص الشكوى"; break;
                case 1: Comp_Label.Text = "نص المقترح"; break;
            }
        }

        /// <summary>
        /// The first failing check shows its alert and ends the handler, so the user sees one error
        /// at a time.
        /// </summary>
        void Send_Clicked(object sender, EventArgs e)
        {
            string name = Name.Text;
            if (string.IsNullOrEmpty(name))
            {
                DisplayAlert("خطأ", "يرجى إدخال الاسم", "حسناً");
                Name.Focus();
                return;
            }
                

            if (!CheckPhone())
                return;
            if (!CheckMail())
                return;

            string text = Comp.Text;
            if (string.IsNullOrEmpty(text))
            {
                DisplayAlert("خطأ", "يرجى إدخال النص", "حسناً");
                Comp.Focus();
                return;
            }

            if (!HumanCheck())
                return;

            // SendData disables Send once the server has the request, and shows the outcome.
            SendData();
        }

        bool CheckPhone()
        {
            string phone = Phone.Text;
            if (string.IsNullOrEmpty(phone))
            {
                DisplayAlert("خطأ", "يرجى إدخال رقم الهاتف", "حسناً");
                Phone.Focus();
                return false;
            }

            // Only length and the leading zero are checked, not digits: "0912345678" passes,
            // "912345678" and "0123" fail.
            if (phone.Length < 9 || !phone.StartsWith("0"))
            {
                DisplayAlert("خطأ", "رقم الهاتف غير صحيح", "حسناً");
                Phone.Focus();
                return false;
            }
                

            return true;
        }

        bool CheckMail()
        {
            string mail = Mail.Text;
            if (string.IsNullOrEmpty(mail))
            {
                DisplayAlert("خطأ", "يرجى إدخال البريد الالكتروني", "حسناً");
                Mail.Focus();
                return false;
            }


            int at = mail.IndexOf("@");
            int dot = mail.LastIndexOf(".");
            if (at > 0 && dot > 0 && 
                dot > at + 2 && dot < mail.Length - 2)
                return true;

            // Unlike the other checks, this path does not move focus back to the field.
            DisplayAlert("خطأ", "البريد الالكتروني غير صحيح", "حسناً");
            return false;
        }

        bool HumanCheck()
        {
            if (string.IsNullOrEmpty(Result.Text))
            {
                DisplayAlert("خطأ", "يرجى إدخال نتيجة العملية الحسابية", "حسناً");
                Result.Focus();
                return false;
            }

            // A parse failure and a wrong answer fall through to the same alert below.
            try
            {
                double result = double.Parse(Result.Text);
                if (result == hc.GetResult())
                    return true;
            }
            catch (Exception)
            {
            }

            DisplayAlert("خطأ", "خطأ في نتيجة العملية الحسابية", "حسناً");
            Result.Focus();
            return false;
        }

        async void SendData()
        {
            Provider api = new Provider();
            bool sent = await api.SendComplain(Type.SelectedIndex, Name.Text, 
                Phone.Text, Mail.Text, Comp.Text);
            if (sent)
            {
                // Disabled only on success, so after a failed send the user can press Send again.
                Send.IsEnabled = false;
                await DisplayAlert(
                    "",
                    "تم إرسال ال" + Type.SelectedItem.ToString() + " بنجاح، سيتم الرد بأسرع وقت عن طريق رقم الجوال أو البريد الإلكتروني",
                    "حسناً");
            }
            else
            {
                await DisplayAlert("خطأ", "حصل خطأ أثناء الاتصال بالخادم، يرجى المحاولة لاحقاً", "حسناً");
            }
        }
    }
}
