/*
 * Unit and flow tests for the input checks, cascading choices, text shortening and server failures
 * that the app features depend on. Each complaint check is shown to stop the send: it shows an
 * error alert, adds nothing to ContentServer.Complaints and leaves the send button enabled. The
 * list-cut test calls the model properties directly without starting the app. The server test runs
 * the main features against an unreachable address and against a failing one.
 */
using System.Linq;
using FENTEVEX.Models;
using FENTEVEX.Server;
using FENTEVEX.Views;
using Xamarin.Forms;
using Xunit;

namespace FENTEVEX.Tests
{
    /// <summary>
    /// The rules and error paths that the jobs rest on.
    /// </summary>
    public class RuleTests : AppTest
    {
        public RuleTests(AppFixture fixture) : base(fixture)
        {
        }

        /// <summary>
        /// Each case breaks one field only: an empty name, an eight-digit phone, a ten-digit phone
        /// starting with 9, a mail without a dotted domain, or a wrong sum.
        /// </summary>
        [Theory]
        [InlineData("", "0933123456", "ahmad@example.com", false, "يرجى إدخال الاسم")]
        [InlineData("أحمد", "09331234", "ahmad@example.com", false, "رقم الهاتف غير صحيح")]
        [InlineData("أحمد", "9933123456", "ahmad@example.com", false, "رقم الهاتف غير صحيح")]
        [InlineData("أحمد", "0933123456", "ahmad@example", false, "البريد الالكتروني غير صحيح")]
        [InlineData("أحمد", "0933123456", "ahmad@example.com", true, "خطأ في نتيجة العملية الحسابية")]
        public void ComplaintChecks_StopWithTheirAlertAndSendNothing(string name, string phone, string mail, bool wrongSum, string alert)
        {
            Start();
            var sent = ContentServer.Complaints.Count;
            Do("tap support");
            // For the wrong-sum case the answer is the right result plus one, so a true sum of 7
            // is typed as "8". Null leaves the answer to FillComplaint's own choice.
            FillComplaint(name, phone, mail, "نص", wrongSum ? right => (right + 1).ToString() : (System.Func<int, string>)null);
            Do("tap Send");

            Assert.Contains("alert: خطأ | " + alert, Output);
            Assert.Equal(sent, ContentServer.Complaints.Count);
            // The button is still enabled, so the user can correct the form and send it again.
            Assert.True(Find<Button>().IsEnabled);
        }

        [Fact]
        public void ComplaintCheck_TakesANonNumericSumAsWrong()
        {
            Start();
            Do("tap support");
            // An answer that is not a number fails the same way as a wrong number.
            FillComplaint("أحمد", "0933123456", "ahmad@example.com", "نص", right => "abc");
            Do("tap Send");

            Assert.Contains("alert: خطأ | خطأ في نتيجة العملية الحسابية", Output);
        }

        [Fact]
        public void FlightSearch_RefusesTheSameAirport()
        {
            Start();
            Open(new FlightPage());
            Do("pick from 3", "pick to 3", "pick month 0", "tap بحث");

            Assert.Contains("alert:  | لا يجوز اختيار نفس المطار", Output);
            // A refused search never sets the web view's source.
            Assert.Null(Find<WebView>().Source);
        }

        [Fact]
        public void ServicesGuide_NewSectorEmptiesTheLowerChoices()
        {
            Start();
            // All four levels are chosen first so that the fee line is shown before the sector
            // changes.
            Do("tap services", "pick sector 0", "pick corp 0", "pick name 0", "pick subname 0");
            Assert.Contains("• الرسوم: ", Screen);

            Do("pick sector 1");
            // A new sector refills the company picker and empties both lower pickers. This also
            // removes the details that the old choice had shown.
            Assert.Contains("corp:  [0 المديرية العامة للموانئ | 1 الشركة العامة لمرفأ طرطوس]", Screen);
            Assert.Contains("name:  []", Screen);
            Assert.Contains("subname:  []", Screen);
            Assert.DoesNotContain("• الرسوم: ", Screen);
        }

        [Fact]
        public void ListCuts_ShortenLongDatesAndTexts()
        {
            Assert.Equal("2019-05-12", new News { newsdate = "2019-05-12T08:30:00" }.SimpleDate);
            Assert.Equal("2019-05-12", new NewsBreif { newsdate = "2019-05-12T08:30:00" }.SimpleDate);
            Assert.Equal("2019-05-12 8:30", new News { newsdate = "2019-05-12 8:30" }.SimpleDate);
            // A full timestamp is cut to its date plus one trailing space, while the short "8:30"
            // form is kept whole.
            Assert.Equal("12/25/2019 ", new Ad { Date = "12/25/2019 10:30:00 AM" }.SimpleDate);
            Assert.Equal("12/25/2019 8:30", new Ad { Date = "12/25/2019 8:30" }.SimpleDate);

            // Sixty repeats of a two-character word give 120 characters. Texts over 100 characters
            // are cut to 100 and end in "...", while exactly 100 are kept as they are.
            var text = string.Concat(Enumerable.Repeat("نص", 60));
            Assert.Equal(text.Substring(0, 100) + "...", new Ad { Content = text }.SimpleContent);
            Assert.Equal(text.Substring(0, 100), new Ad { Content = text.Substring(0, 100) }.SimpleContent);
            Assert.Equal(text.Substring(0, 100) + "...", new Project { Info = text.Substring(0, 101) }.SimpleInfo);
            Assert.Equal(text.Substring(0, 100), new Project { Info = text.Substring(0, 100) }.SimpleInfo);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ServerDownOrFailing_LeavesListsEmptyAndTheComplaintUnsent(bool down)
        {
            // The true case uses an address with no server listening. The false case uses the
            // running test server under an extra path.
            Start(down ? Unused() : Fixture.Url + "missing/");
            // No headline separator means that the ticker stayed empty.
            Assert.DoesNotContain(" ** ", Screen);

            Do("tap news");
            Assert.DoesNotContain("NewsLV", Screen);
            Do("back", "tap services");
            Assert.Contains("sector:  []", Screen);
            Do("back", "tap info", "pick AboutList 0");
            // A page whose text could not be fetched shows an empty right-to-left body.
            Assert.Contains("web <html dir = rtl> <body></body></html>", Screen);

            Do("back", "back", "tap support");
            FillComplaint("أحمد", "0933123456", "ahmad@example.com", "نص");
            Do("tap Send");
            // A send that fails to reach the server shows the connection error alert and leaves
            // the button enabled.
            Assert.Contains("alert: خطأ | حصل خطأ أثناء الاتصال بالخادم، يرجى المحاولة لاحقاً", Output);
            Assert.True(Find<Button>().IsEnabled);
        }
    }
}
