/*
 * Project record whose derived properties give a list preview of Info and an image address built
 * from App.xls_pre.
 */
using FENTEVEX.Data;

namespace FENTEVEX.Models
{
    class Project
    {
        public string Name { get; set; }
        public string Status { get; set; }
        public string Info { get; set; }
        /// <summary>
        /// Info longer than 100 characters is cut to 100 plus "...", 103 in all; Info must be
        /// non-null.
        /// </summary>
        public string SimpleInfo
        {
            get
            {
                if (Info.Length > 100)
                {
                    return Info.Substring(0, 100) + "...";
                }
                else
                {
                    return Info;
                }
            }
        }
        public string Images { get; set; }
        public string Image => App.xls_pre + "get?path=" + Images;
    }
}
