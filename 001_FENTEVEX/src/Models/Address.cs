/*
 * Plain contact record with seven string properties and no logic; any of them may be null.
 */
namespace FENTEVEX.Models
{
    class Address
    {
        public string Name { get; set; }
        public string City { get; set; }
        public string Location { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
        public string Mail { get; set; }
        public string Site { get; set; }
    }
}
