/*
 * Fetches JSON from a remote service whose base address is App.db_pre and turns it into lists or
 * into HTML for a WebView, and also supplies fixed right-to-left HTML pages that need no network.
 * DbProvider builds each request address by appending a path or query to that prefix, sends a GET
 * with its HttpClient and deserializes the body with Json.NET. Inside each request path a failure
 * ends in an empty or default result rather than an exception. HtmlData is purely static: its
 * About methods wrap embedded markup in new HtmlWebViewSource objects, and two Title methods
 * return fixed heading strings.
 */
using FENTEVEX.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace FENTEVEX.Data
{
    /// <summary>
    /// Each public method returns a default value when the request fails or throws: an empty list,
    /// or an empty page. Callers therefore receive no error and cannot tell a failure from an empty
    /// answer.
    /// </summary>
    class DbProvider
    {
        /// <summary>
        /// Created once per DbProvider and reused for every request from that instance; each new
        /// DbProvider opens its own client.
        /// </summary>
        readonly HttpClient Client;

        /// <summary>
        /// Path segment for Get&lt;T&gt;; Get&lt;News&gt;(TYPE_NEWS) requests App.db_pre + "news".
        /// </summary>
        public static readonly string
            TYPE_NEWS = "news";


        /// <summary>
        /// Copied from App.db_pre when the instance is built. Every request URI is this prefix
        /// followed directly by a suffix with no separator added, so the prefix must already end
        /// where a path can follow, for example with a slash.
        /// </summary>
        readonly string pre = App.db_pre;
        public DbProvider()
        {
            Client = new HttpClient();
        }

        /// <summary>
        /// Downloads a JSON array from pre + Type and deserializes it into a list of T. The list
        /// starts empty and is replaced only when the status is in the 2xx range and
        /// deserialization succeeds. A non-success status, a network error or malformed JSON all
        /// leave the empty list, because any exception in the try is caught and dropped.
        /// </summary>
        public async Task<List<T>> Get<T>(string Type)
        {
            List<T> items = new List<T>();
            // Built before the try, so if pre + Type is not a valid absolute URI the
            // UriFormatException reaches the caller instead of producing an empty list.
            var uri = new Uri(pre + Type);

            try
            {
                var response = await Client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    // Json.NET maps each array element onto T by property name; a body that is the
                    // JSON literal null yields a null list rather than an empty one.
                    items = JsonConvert.DeserializeObject<List<T>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
            }

            return items;
        }

        /// <summary>
        /// Same request-and-fallback pattern as Get&lt;T&gt;, fixed to the "lastnews" path and to a
        /// list of plain strings. An empty result means either no entries or a failed request.
        /// </summary>
        public async Task<List<string>> GetLastNews()
        {
            List<string> items = new List<string>();
            var uri = new Uri(pre + "lastnews");

            try
            {
                var response = await Client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    items = JsonConvert.DeserializeObject<List<string>>(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception)
            {
            }

            return items;
        }


        /// <summary>
        /// Builds a right-to-left HTML page for the WebView from the service's page endpoint. The
        /// body is expected to be a JSON string literal, which is unescaped and placed between
        /// opening html/body tags and the closing tags.
        /// </summary>
        public async Task<HtmlWebViewSource> GetPage(int id)
        {
            // The id becomes the query value, so id 7 requests pre + "page?id=7".
            var uri = new Uri(pre + "page?id=" + id);
            // Starting the markup before the request means a failed call still returns a complete
            // but empty right-to-left page: "<html dir = rtl> <body></body></html>".
            string result = "<html dir = rtl> <body>";
            try
            {
                var response = await Client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    var data = await response.Content.ReadAsStringAsync();
                    // A body of "<p>x</p>", including its JSON quotes, adds <p>x</p>. A body that
                    // is not a JSON string throws here and is swallowed, leaving only the opening
                    // tags.
                    result += JsonConvert.DeserializeObject<string>(data);
                }
            }
            catch (Exception)
            {
            }
            // Appended outside the try so that every path, success or failure, ends with closing
            // body and html tags.
            result += "</body></html>";
            return new HtmlWebViewSource() { Html = result };
        }

    }

    /// <summary>
    /// Each About method returns a fresh HtmlWebViewSource around an embedded right-to-left
    /// document, and each one styles the body with the same gradient background. Each Title method
    /// returns a fixed heading string.
    /// </summary>
    class HtmlData
    {
        public static string Title0()
        {
            return "لمحة تاريخية";
        }

        /// <summary>
        /// Builds a new source on every call, so one instance is never shared between WebViews.
        /// </summary>
        public static HtmlWebViewSource About0()
        {
            return new HtmlWebViewSource() { Html =
"<!--<div class='titlepage'>لمحة تاريخية</div>-->\r\n<html dir = rtl>\r\n<style> body {background: linear-gradient(#e6ecff 20%, #ccd9ff 50%, #e6ecff 100%);}</style>\r\n <p style='text-align:justify'><span style='font-size:14px'>كانت مهام واختصاصات قطاع النقل تابعة لوزارة المواصلات (النافعة) لحين إحداث وزارة النقل بموجب المرسوم التشريعي رقم /93/ تاريخ 1974/9/23.<br />\r\nوكان آخر توزيع لهذه المهام والاختصاصات بصدور المرسوم التشريعي رقم 209 لعام 2003، القاضي بإحداث مؤسسة عامة ذات طابع خدمي تنموي تسمى (المؤسسة العامة للمواصلات الطرقية) ترتبط بالسيد وزير النقل بدءاً من 1/1/2004، وبهذا المرسوم تم فصل إحدى أهم المهام التي سبق وأوكلت لوزارة المواصلات &quot;النافعة&quot; خلال السنين السابقة، وهي مهمة الطرق والجسور المركزية في سورية، أما ما يتعلق بشبكة الطرق والجسور المحلية في المحافظات فبقيت من مهام (وزارة الإدارة المحلية، مديريات الخدمات الفنية في المحافظات).<br />\r\nتعتبر وزارة المواصلات أو &quot;النافعة&quot; &nbsp;- التي تشكلت عام 1920 - الوزارة الأم لعدد من الوزارات التي تشكلت خلال قرن من الزمن، إذ كانت تتولى قطاعات عديدة من الخدمات التي تقدمها الدولة للمواطنين، وأدت دوراً هاماً في بناء البنية التحتية لاقتصاد سورية من خلال المهام والاختصاصات التي ارتبطت بها في المجالات التالية: (الطرق والجسور، الاتصالات، البريد، النقل، الري، الإذاعة، النفط والثروة المعدنية، الكهرباء، الإنشاء والتعمير، المرافق العامة، الطيران المدني، الأرصاد الجوية).</span></p>\r\n\r\n<p style='text-align:justify'><span style='font-size:14px'>أُعطيت النافعة تسميات أخرى في التشكيلات الوزارية السورية منذ العشرينيات من القرن العشرين وحتى إلغائها وهي: (مديرية الأشغال العمومية، وزارة الأشغال العامة، وزارة الأشغال العامة والبريد والبرق، وزارة الأشغال العامة والمواصلات، وزارة المواصلات).<br />\r\nكما تم إحداث وتكليف عدد من الوزارات بمهام واختصاصات وزارة (المواصلات - النافعة) خلال القرن العشرين، يمكن أن نذكر منها: (البلدية والقروية، الإعلام، الأشغال العامة والثروة المائية، النفط والثروة المعدنية،الكهرباء، الإنشاء والتعمير، الإسكان والمرافق، الإدارة المحلية، الري، النقل).</span></p>\r\n\r\n<p style='text-align:justify'>&nbsp;</p>\r\n\r\n<p style='text-align:center'><span style='color:#808080'><span style='font-size:11px'>عن كتاب &quot;تاريخ النقل في سورية&quot; - دمشق 2006</span></span></p>\r\n \r\n</div>\r\n</html>" };
        }

        public static string Title4()
        {
            return "القيادة والإدارة";
        }

        public static HtmlWebViewSource About4()
        {
            return new HtmlWebViewSource() { Html =
"<html dir=rtl>\r\n<style> body {background: linear-gradient(#e6ecff 20%, #ccd9ff 50%, #e6ecff 100%);}</style>\r\n<body>\r\n<span style=font-size:14px><strong>يتولى قيادة وإدارة الوزارة بموجب القوانين والأنظمة النافذة كل في اختصاصه: </strong><br />\r\n1. الوزير.<br />\r\n2. معاونو الوزير.<br />\r\n3. المجلس الاستشاري.<br />\r\n4. مديرو المديريات المركزية.<br />\r\n5. مديرو مديريات النقل، ومكاتب تنظيم نقل البضائع في المحافظات (وتتبع هذه المديريات الإدارة المركزية في النواحي الفنية، والتخطيط، والأنظمة، واســتخدام أساليب التقنية الحديثة، والرقابة، والتدريب، والتأهيل، والتنسيق، وتتبع التنفيذ).<br />\r\n<br />\r\n<strong>الوزير:</strong><br />\r\nيوجه الوزير الوزارة والجهات المرتبطة به، ويكون معاونو الوزير، والمدراء العامون، والمديرون في الادارة المركزية والمحافظات، مسؤولين أمامه عن ممارسة المهام، والصلاحيات، والمسؤوليات، والادارة، والاشراف على سائر العاملين في إداراتهم، ومراقبة، ومتابعة تنفيذ التوجيهات، والمهام، وتنفيذ الأعمال وفق أحكام القوانين والأنظمة النافذة.<br />\r\nللوزير أن يعهد ببعض مهامه وصلاحياته إلى معاونيه، أو إلى المديرين العامين، أو إلى المديرين في الإدارة المركزية والمحافظات، بما لايتعارض والأحكام الواردة في القوانين والأنظمة النافذة.<br />\r\n<br />\r\n<strong>معاونو الوزير:</strong><br />\r\nيسمى معاونو الوزير بمرسوم، ويمارسون الاختصاصات والمهام المسندة إليهم بموجب القوانين والأنظمة النافذة، وبما يكلفهم به الوزير من مهام واختصاصات أو أعمال، وهم مسؤولون أمامه، ويتم تحديد مهامهم وتوزيع هذه المهام فيما بينهم بقرار يصدر عن السيد رئيس مجلس الوزراء.<br />\r\n<br />\r\n<strong>ويكون لدى كل من معاوني الوزير دائرة لأمانة السر والأرشفة لممارسة الأعمال التالية:</strong><br />\r\n1. تنظيم مواعيد مراجعات ومقابلات معاون الوزير.<br />\r\n2. تهيئة الملفات اللازمة للاجتماعات التي يحضرها معاون الوزير.<br />\r\n3. تهيئة البريد الوارد ضمن اختصاص معاون الوزير وعرضه عليه ومتابعة توزيعه الى مقاصده.<br />\r\n4. تسجيل البريد الوارد في سجل خاص قبل عرضه على معاون الوزير.<br />\r\n5. استقبال المراجعين وتقديم الارشادات اللازمة لهم والمساعدات الممكنة لمعالجة قضايهم وانجاز معاملاتهم.<br />\r\n6. متابعة البريد بعد صدوره ومتابعة المراسلات والقرارات وغيرها.<br />\r\n7. القيام باعمال الأرشفة والتوثيق.<br />\r\n8. القيام باستلام المراسلات الواردة بكافة انواعها.<br />\r\n9. متابعة الاتفاقيات العربية والدولية التي تقع ضمن الاختصاص، والاحتفاظ بنسخة منها وأرشفتها.<br />\r\n10. متابعة محاضر الاجتماعات مع السيد الوزير والجهات الاخرى، ومتابعة الإجراءات المتخذة لتنفيذ مضامينها، والاحتفاظ بنسخ منها وأرشفتها.<br />\r\n11. الأعمال الأخرى التي يتم تكليفها بها وفقاً للقوانين والأنظمة النافذة.<br />\r\n<br />\r\n<strong>المجلس الاستشاري: </strong><br />\r\nيُشَكل بقرار من الوزير، ويضم عناصر خبيرة من الوزارة ومن خارجها، ويعقد جلساته بدعوة من الوزير بشكل دوري وعندما تدعو الحاجة إلى ذلك تبعاً لتقدير الوزير، وتكون مقرراته استشارية وغير ملزمة إلا إذا اقترنت بموافقة الوزير ومصادقته عليها وتوجيهه بتنفيذها.</span></span><br />\r\n&nbsp;</p>\r\n \r\n</div>\r\n \r\n  </body></html>"
            };
        }

        /// <summary>
        /// Markup close to About0's, but two passages are turned into links. When shown through
        /// AboutViewPage's HtmlWebViewSource constructor those links are not blocked, because only
        /// its string constructor hooks Navigating.
        /// </summary>
        public static HtmlWebViewSource About2()
        {
            return new HtmlWebViewSource() { Html =
"<html dir = rtl>\r\n<style> body {background: linear-gradient(#e6ecff 20%, #ccd9ff 50%, #e6ecff 100%);}</style><p style='text-align:justify'><span style='font-size:14px'>كانت مهام واختصاصات قطاع النقل تابعة لوزارة المواصلات (النافعة) لحين إحداث وزارة النقل بموجب <a href='http://portal.example/apps/library/files/1399536624_20140508.pdf'>المرسوم التشريعي رقم /93/ تاريخ 1974/9/23.</a><br />\r\nوكان آخر توزيع لهذه المهام والاختصاصات بصدور <a href = 'http://portal.example/apps/library/files/1401307962_20140528.pdf' > المرسوم التشريعي رقم 209 لعام 2003 </a>، القاضي بإحداث مؤسسة عامة ذات طابع خدمي تنموي تسمى(المؤسسة العامة للمواصلات الطرقية) ترتبط بالسيد وزير النقل بدءاً من 1 / 1 / 2004، وبهذا المرسوم تم فصل إحدى أهم المهام التي سبق وأوكلت لوزارة المواصلات &quot; النافعة &quot; خلال السنين السابقة، وهي مهمة الطرق والجسور المركزية في سورية، أما ما يتعلق بشبكة الطرق والجسور المحلية في المحافظات فبقيت من مهام(وزارة الإدارة المحلية، مديريات الخدمات الفنية في المحافظات).<br />\r\n              تعتبر وزارة المواصلات أو &quot; النافعة &quot; &nbsp; -التي تشكلت عام 1920 - الوزارة الأم لعدد من الوزارات التي تشكلت خلال قرن من الزمن، إذ كانت تتولى قطاعات عديدة من الخدمات التي تقدمها الدولة للمواطنين، وأدت دوراً هاماً في بناء البنية التحتية لاقتصاد سورية من خلال المهام والاختصاصات التي ارتبطت بها في المجالات التالية: (الطرق والجسور، الاتصالات، البريد، النقل، الري، الإذاعة، النفط والثروة المعدنية، الكهرباء، الإنشاء والتعمير، المرافق العامة، الطيران المدني، الأرصاد الجوية).</span></p>\r\n\r\n\r\n\r\n                  <p style = 'text-align:justify' ><span style = 'font-size:14px' > أُعطيت النافعة تسميات أخرى في التشكيلات الوزارية السورية منذ العشرينيات من القرن العشرين وحتى إلغائها وهي: (مديرية الأشغال العمومية، وزارة الأشغال العامة، وزارة الأشغال العامة والبريد والبرق، وزارة الأشغال العامة والمواصلات، وزارة المواصلات).<br />\r\n                           كما تم إحداث وتكليف عدد من الوزارات بمهام واختصاصات وزارة(المواصلات - النافعة) خلال القرن العشرين، يمكن أن نذكر منها: (البلدية والقروية، الإعلام، الأشغال العامة والثروة المائية، النفط والثروة المعدنية،الكهرباء، الإنشاء والتعمير، الإسكان والمرافق، الإدارة المحلية، الري، النقل).</span></p>\r\n\r\n\r\n\r\n                          <p style = 'text-align:justify' > &nbsp;</p>\r\n\r\n\r\n\r\n                               <p style = 'text-align:justify' ><span style = 'color:#808080' ><span style = 'font-size:11px' > عن كتاب &quot; تاريخ النقل في سورية&quot; -دمشق 2006 </span></span></p> </html>"
            };
        }
    }
}
