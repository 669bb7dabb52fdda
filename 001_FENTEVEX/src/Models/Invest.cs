/*
 * String record; WithFile is true only when File is neither null nor empty, so views can hide file
 * elements when there is none.
 */
namespace FENTEVEX.Models
{
    class Invest
    {
        public string Sector { get; set; }
        public string Corp { get; set; }
        public string Oppor { get; set; }
        public string Disc { get; set; }
        public string File { get; set; }
        public bool WithFile => !string.IsNullOrEmpty(File);
    }
}
