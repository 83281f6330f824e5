/*
 * Join row linking one ProdejniDoklady to one Zbozi, carrying mnozstvi, dph and cenaKs for that
 * line.
 */
namespace InformacniSystemBak
{
    public partial class ZboziNaDokladu
    {
        public int id_prodejniho_dokladu { get; set; }
        public int id_zbozi { get; set; }
        public int mnozstvi { get; set; }
        public decimal dph { get; set; }
        public decimal cenaKs { get; set; }
    
        public virtual ProdejniDoklady ProdejniDoklady { get; set; }
        public virtual Zbozi Zbozi { get; set; }
    }
}
