/*
 * Announcement item deserialized from the service, with read-only properties that shorten its date
 * and text for list display and build an image address from App.xls_pre.
 */
using FENTEVEX.Data;

namespace FENTEVEX.Models
{
    class Ad
    {
        /// <summary>
        /// A Date longer than 15 characters loses its last 11, so 21 characters keep the first 10;
        /// shorter values, including the 8-character default, come back unchanged. Date must be
        /// non-null.
        /// </summary>
        public string SimpleDate {
            get {
                if (Date.Length > 15)
                {
                    return Date.Substring(0, Date.Length - 11);
                }
                else
                {
                    return Date;
                }
            }
        }

        public string Title { get; set; }
        public string Content { get; set; }
        public string SimpleContent {
            get
            {
                if (Content.Length > 100)
                {
                    return Content.Substring(0, 100) + "...";
                }
                else
                {
                    return Content;
                }
            }
        }
        public string ImageUri => App.xls_pre + "get?path=" + Image;
        public string Image { get; set; }
        public bool WithImage => !string.IsNullOrEmpty(Image);
        public string Date { get; set; } = "1/1/2019";
    }
}
