/*
 * A goods category: a key that goods refer to through id_kategorie, plus a name.
 */
namespace InformacniSystemBak
{
    public partial class Kategorie
    {
        public int id_kategorie { get; set; }
        public string nazev { get; set; }
    }
}
