/*
 * A saved sales receipt: when it was issued, by which employee, and its lines. Each line is a
 * ZboziNaDokladu row whose key pairs the receipt with one product.
 */
namespace InformacniSystemBak
{
    using System.Collections.Generic;
    
    public partial class ProdejniDoklady
    {
        public ProdejniDoklady()
        {
            // Starts empty so lines can be added before the receipt is saved.
            this.ZboziNaDokladu = new HashSet<ZboziNaDokladu>();
        }
    
        public int id_prodejniho_dokladu { get; set; }
        public System.DateTime datum_cas { get; set; }
        public int id_zamestnance { get; set; }
    
        public virtual Zamestnanci Zamestnanci { get; set; }
        public virtual ICollection<ZboziNaDokladu> ZboziNaDokladu { get; set; }
    }
}
