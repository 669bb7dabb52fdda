/*
 * Five-property string record with no derived values or validation.
 */
namespace FENTEVEX.Models
{
    class Vision
    {
        public string Sector { get; set; }
        public string Corp { get; set; }
        public string Content { get; set; }
        public string Disc { get; set; }
        public string Value { get; set; }
    }
}
