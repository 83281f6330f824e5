/*
 * An address row, keyed by id_adresy, that a Firma record points to through its own id_adresy.
 */
namespace InformacniSystemBak
{
    public partial class Adresa
    {
        public int id_adresy { get; set; }
        public string ulice { get; set; }
        public string mesto { get; set; }
        public string psc { get; set; }
    }
}
