/*
 * Ten-property string record with no logic, so fees, papers and duration stay free text that
 * nothing here parses or checks.
 */
namespace FENTEVEX.Models
{
    class Service
    {
        public string Sector { get; set; }
        public string Corp { get; set; }
        public string Name { get; set; }
        public string SubName { get; set; }
        public string Disc { get; set; }
        public string Papers { get; set; }
        public string Fees { get; set; }
        public string Req { get; set; }
        public string Class { get; set; }
        public string Duration { get; set; }
    }
}
