/*
 * End-to-end tests that drive the app from its main page through each feature with the shared
 * AppTest helpers. Start opens the app, Do runs tap, pick and back steps in order, and Screen,
 * Output and Top expose the rendered page, the log of alerts and script calls, and the page on
 * top. Most tests check text held on the content server. The news view, ads, projects and flight
 * pages are opened directly with Open, and the news view test takes its data only from the bound
 * model.
 */
using System;
using System.Linq;
using FENTEVEX.Server;
using FENTEVEX.StandIn;
using FENTEVEX.Views;
using FENTEVEX.Views.About;
using Xamarin.Forms;
using Xunit;

namespace FENTEVEX.Tests
{
    /// <summary>
    /// One test for each job of the app, from the main page as a person goes.
    /// </summary>
    public class JobTests : AppTest
    {
        public JobTests(AppFixture fixture) : base(fixture)
        {
        }

        [Fact]
        public void Start_ShowsTheFiveNewestHeadlinesInTheTicker()
        {
            Start();
            // The ticker joins the five newest headlines with " ** " and a line break after a
            // heading line. The sixth headline must be absent. Carriage returns are stripped so
            // the check does not depend on the line-ending style.
            Assert.Contains("آخر الأخبار: \nورشة عمل حول السلامة المرورية ** \nرحلات جديدة للقطار بين دمشق وحلب ** \n"
                + "افتتاح محطة الركاب الجديدة في مطار دمشق الدولي ** \nإطلاق خدمة الاستعلام عن المركبات عبر الإنترنت ** \n"
                + "تأهيل الطريق الدولي بين حمص وطرطوس\n", Screen.Replace("\r", ""));
            Assert.DoesNotContain("توقيع مذكرة تفاهم", Screen);

            // The ticker starts on the first appearance, once the page has been laid out.
            var names = Renderer.Names(Top).ToDictionary(pair => pair.Value, pair => pair.Key);
            // Renderer.Names pairs each element with its name. The dictionary is flipped so that
            // elements can be looked up by name.
            var strip = (StackLayout)names["SL"];
            Assert.True(strip.Width > Top.Width);
            // The strip is scrolled to its far end plus 40. For example, a 500-wide strip on a
            // 360-wide page gives a ScrollX of 180.
            Assert.Equal(strip.Width - Top.Width + 40, ((ScrollView)names["scroll"]).ScrollX);
        }

        [Fact]
        public void News_ListsTheNewsAndOpensTheTappedArticle()
        {
            Start();
            Do("tap news");
            Assert.IsType<NewsPage>(Top);
            // Each list row is printed as the list name and row index followed by its fields
            // joined with " | ". The row is matched only by its leading fields, so longer text
            // after them does not matter.
            Assert.Contains("NewsLV 1: 2026-12-11 | رحلات جديدة للقطار بين دمشق وحلب | رحلتان يومياً اعتباراً من مطلع الشهر القادم.", Screen);
            Assert.Contains("NewsLV 6: 2026-11-20 | صيانة أسطول الحافلات العامة", Screen);

            Do("pick NewsLV 1");
            // Opening an article pushes exactly one modal page. This is why the later back step
            // lands on the news list again.
            Assert.Single(Application.Current.MainPage.Navigation.ModalStack);
            Assert.IsType<WebViewPage>(Top);
            Assert.Contains("web <p>أعلنت المؤسسة العامة للخطوط الحديدية تسيير رحلتين يومياً", Screen);

            Do("back");
            Assert.IsType<NewsPage>(Top);
        }

        [Fact]
        public void ServicesGuide_NarrowsDownToTheServiceDetails()
        {
            Start();
            Do("tap services");
            // A picker is printed as its name, its title and its items in brackets with their
            // indexes. Each choice fills the next picker with only the entries below it.
            Assert.Contains("sector:  [0 النقل البري | 1 النقل البحري]", Screen);

            Do("pick sector 1");
            Assert.Contains("corp:  [0 المديرية العامة للموانئ | 1 الشركة العامة لمرفأ طرطوس]", Screen);
            Do("pick corp 1");
            Assert.Contains("name:  [0 خدمات المرفأ]", Screen);
            Do("pick name 0");
            Assert.Contains("subname:  [0 حجز رصيف]", Screen);
            // The fee line stays hidden until the last level is chosen.
            Assert.DoesNotContain("• الرسوم", Screen);

            Do("pick subname 0");
            // The detail sections keep their carriage returns, so these strings include "\r\n"
            // rather than stripping it.
            Assert.Contains("• وصف الخدمة: \r\nحجز رصيف لتفريغ البضائع.", Screen);
            Assert.Contains("• الوثائق المطلوبة: \r\nبيان الحمولة.", Screen);
            Assert.Contains("• المدة: \r\nيوم عمل واحد.", Screen);
        }

        [Fact]
        public void VisionAndInvestment_ListsBothAndOpensTheTappedItem()
        {
            Start();
            Do("tap invest");
            Assert.Contains("VisionsLV 1: القطاع: | النقل الجوي | المؤسسة العامة للطيران المدني | مطارات بمعايير دولية.", Screen);
            Assert.Contains("InvestsLV 0: القطاع: | النقل البحري | الشركة العامة لمرفأ اللاذقية | إنشاء محطة حاويات جديدة", Screen);

            Do("pick VisionsLV 1");
            Assert.IsType<VisionViewPage>(Top);
            Assert.Equal("المؤسسة العامة للطيران المدني", Top.Title);
            Assert.Contains("زيادة حركة المسافرين والسياحة.", Screen);

            // Do takes several steps and runs them in the order given.
            Do("back", "pick InvestsLV 1");
            Assert.IsType<InvestViewPage>(Top);
            // The invest page title comes from the company of the tapped row, not from the sector.
            Assert.Equal("الشركة العامة للنقل الداخلي", Top.Title);
            Assert.Contains("● القطاع:\nالنقل البري\n● الفرصة الاستثمارية:\nتشغيل خطوط حافلات بين المحافظات\n"
                + "● وصف الفرصة:\nاستثمار خطوط النقل الجماعي بحافلات حديثة.", Screen.Replace("\r", ""));
        }

        [Fact]
        public void Movement_ListsTrainsAndOpensThePlaneAndShipPages()
        {
            Start();
            Do("tap journey", "tap train");
            Assert.Equal("حركة القطارات", Top.Title);
            Assert.Contains("list 2: • التوقيت: | الثلاثاء 16:00 | • الوجهة | من: | حلب | إلى: | دمشق | • التكلفة: | 12000", Screen);

            Do("back", "tap plane");
            // Planes and ships open pages of different types: a web page for planes and an
            // about-style page for ships.
            Assert.IsType<WebViewPage>(Top);
            Assert.Contains("web http://syriaair.com/", Screen);

            Do("back", "tap ship");
            Assert.IsType<AboutViewPage>(Top);
            Assert.Equal("حركة السفن في مرفأ طرطوس", Top.Title);
            Assert.Contains("web http://www.tartousport.gov.sy/ships_movement.php", Screen);

            // A link followed inside the ship page is blocked, and the page stays where it was.
            Find<WebView>().Source = "http://www.tartousport.gov.sy/other.php";
            Settle();
            Assert.Contains("web: blocked http://www.tartousport.gov.sy/other.php", Output);
        }

        [Fact]
        public void WebServices_OpenTheirPagesAndBackWalksTheWebHistory()
        {
            Start();
            Do("tap drive_lic");
            Assert.Equal("نتائج اختبار القيادة", Top.Title);
            Assert.Contains("image logo.png\nweb http://portal.example/apps/DrivingResults/index_in.php", Screen.Replace("\r", ""));

            Do("back", "tap vehicle");
            Assert.Equal("استعلام عن مركبة", Top.Title);
            Assert.Contains("image logo.png\nweb http://203.0.113.10:2000/info/services/cars.php", Screen.Replace("\r", ""));

            Do("back", "tap laws");
            Assert.Equal("التشريعات والقوانين", Top.Title);
            // Unlike the two pages before it, the laws page shows no logo above its web view.
            Assert.DoesNotContain("image logo.png", Screen);
            Assert.Contains("web http://portal.example/web/ArchiveSearch.php", Screen);
            // Once loaded, the laws page scrolls itself down by 550 through a script call, which
            // is recorded in Output.
            Assert.Contains("eval: window.scrollTo(0, 550)", Output);

            var web = Find<WebView>();
            web.Source = "http://portal.example/web/law.php";
            Settle();
            // The first back step walks the web history to the previous address and keeps the page
            // open. Only the second back step pops the page.
            Do("back");
            Assert.IsType<WebViewPage>(Top);
            Assert.Contains("web http://portal.example/web/ArchiveSearch.php", Screen);
            Do("back");
            Assert.IsType<MainPage>(Top);
        }

        [Fact]
        public void About_OpensEachRowsPage()
        {
            Start();
            Do("tap info");
            // Rows 0, 2 and 3 open text pages. Row 1 and row 4 open other page types and are
            // checked separately below.
            foreach (var (row, text) in new[] { (0, "أحدثت وزارة النقل"), (2, "تشجيع الاستثمار"), (3, "تطوير شبكات النقل") })
            {
                Do($"pick AboutList {row}");
                Assert.IsType<AboutViewPage>(Top);
                Assert.Contains(text, Screen);
                Do("back");
            }

            Do("pick AboutList 1");
            Assert.IsType<ImageViewPage>(Top);
            Assert.Equal("الهيكل التنظيمي", Top.Title);
            Assert.Contains("image haikal.png", Screen);

            Do("back", "pick AboutList 4");
            Assert.IsType<ScalesPage>(Top);
            // The scales list has seven rows, and each row opens a page headed by its entry in
            // this array, in the same order.
            var pages = new[] { "الإدارة المركزية", "القطاع البحري", "القطاع البري", "القطاع السككي", "القطاع الجوي", "القوى العاملة", "حوادث السير" };
            for (var row = 0; row < pages.Length; row++)
            {
                Do($"pick ScalesList {row}");
                Assert.IsType<AboutViewPage>(Top);
                Assert.Contains("<h3>مؤشرات " + pages[row] + "</h3>", Screen);
                Do("back");
            }
        }

        [Fact]
        public void Complaint_ReachesTheServer()
        {
            Start();
            // The count is taken before sending, so complaints already stored on the server are
            // skipped. Single then proves that exactly one new complaint arrived.
            var sent = ContentServer.Complaints.Count;
            Do("tap support", "pick Type 1");
            FillComplaint("سمير خليل", "0944555666", "samir@example.com", "زيادة رحلات القطار");
            Do("tap Send");

            // The leading 1 is the type index chosen with "pick Type 1".
            Assert.Equal(new Complaint(1, "سمير خليل", "0944555666", "samir@example.com", "زيادة رحلات القطار"), ContentServer.Complaints.Skip(sent).Single());
            Assert.Contains("alert:  | تم إرسال المقترح بنجاح", Output);
            // After a successful send the button stays disabled. The failed checks in RuleTests
            // leave it enabled.
            Assert.False(Find<Button>().IsEnabled);
        }

        [Fact]
        public void Contact_ListsAddressesAndOpensTheSite()
        {
            Start();
            Do("tap call_us");
            Assert.Contains("AddsLV 1: مديرية النقل في حلب | • | المحافظة: | حلب | • | العنوان: | حي الشهباء | • | الهاتف: | 021-2650001", Screen);

            Do("tap site");
            Assert.Equal("موقع الوزارة", Top.Title);
            Assert.Contains("web http://portal.example/web/main.php", Screen);
        }

        [Fact]
        public void Ads_ListsAdsAndOpensTheTappedOne()
        {
            Start();
            Open(new AdsPage());
            // The double space comes from the trailing space that SimpleDate keeps when it cuts a
            // full timestamp.
            Assert.Contains("AdsLV 0: 12/01/2026  | إعلان مناقصة لتوريد حافلات | تعلن الشركة العامة", Screen);
            Assert.Contains("AdsLV 1: 11/15/2026 | مسابقة لتعيين مهندسين | تعلن الوزارة عن مسابقة لتعيين مهندسين مدنيين.", Screen);

            Do("pick AdsLV 0");
            Assert.IsType<AdViewPage>(Top);
            // Ad images are fetched through the fixture's get endpoint. The second ad has no
            // picture, so no image line is printed.
            Assert.Contains("image " + Fixture.Url + "get?path=ad1.jpg", Screen);
            Assert.Contains("خلال ساعات الدوام الرسمي.", Screen);

            Do("back", "pick AdsLV 1");
            Assert.IsType<AdViewPage>(Top);
            Assert.DoesNotContain("image", Screen);
        }

        [Fact]
        public void Projects_ListsProjectsAndOpensTheTappedOneAndItsImage()
        {
            Start();
            Open(new ProjectsPage());
            Assert.Contains("ProjectsLV 1: منجز | تأهيل مطار حلب الدولي | تأهيل المدرج وصالة الركاب.", Screen);

            Do("pick ProjectsLV 1");
            Assert.IsType<ProjectViewPage>(Top);
            Assert.Contains("منجز\nتأهيل مطار حلب الدولي\n● توصيف المشروع وأهميته:\nتأهيل المدرج وصالة الركاب.", Screen.Replace("\r", ""));

            // Tapping the project image opens it full size from the same get endpoint.
            Do("tap img1");
            Assert.IsType<ImageViewPage>(Top);
            Assert.Contains("image " + Fixture.Url + "get?path=aleppo.jpg", Screen);
        }

        [Fact]
        public void FlightSearch_BuildsTheScheduleAddress()
        {
            Start();
            Open(new FlightPage());
            Do("pick from 0", "pick to 8", "pick month 2", "tap بحث");
            // Month index 2 becomes "03", so the picker index is zero-based and padded to two
            // digits. The year is the current one, and airport indexes 0 and 8 map to the codes
            // shown.
            Assert.Contains("web http://reservations.syrsaa.com/ibe/public/showFlightSchedule.action?startDate=03/" + DateTime.Now.Year
                + "&fromDst=DAM&toDst=DXB&roundTrip=false", Screen);
        }

        [Fact]
        public void NewsView_ShowsTheBoundNews()
        {
            Start();
            // The page is given its model directly, so nothing here depends on the server.
            Open(new NewsViewPage
            {
                BindingContext = new Models.News { title = "خبر", newsdate = "2026-12-01T10:00:00", pic = "a.jpg", details = "<p>نص الخبر<img src='b.jpg'></p>" }
            });
            // The picture name is placed under the site's images path, and the date is cut to its
            // day part.
            Assert.Contains("خبر\nimage http://portal.example/web/images/a.jpg\n2026-12-01\n", Screen.Replace("\r", ""));
            // Images inside the article body are given an inline style that fits them to the page
            // width.
            Assert.Contains("<p>نص الخبر<img style=\"padding: 10px; width: 100%; height: auto; \" src='b.jpg'></p>", Screen);
            Assert.Contains("class=\"ndate\">2026-12-01</div>", Screen);

            // A tag opened with a space is shown as text, so the page has none.
            var html = ((HtmlWebViewSource)Find<WebView>().Source).Html;
            // The pattern matches "<" or "</" followed by a space. It must find nothing in the
            // generated page.
            Assert.DoesNotMatch("</? ", html);
            Assert.Contains("<style type=\"text/css\">@font-face {", html);
            Assert.Contains("#content{", html);
            Assert.Contains("<img align = \"middle\" style = \"padding: 10px; width: 100%; max-width: 390px; height: auto;\" src = \"http://portal.example/web/images/a.jpg\"", html);
        }
    }
}
