/*
 * VAT rate entity with key and name, linked to its Dph records and goods; both collections start
 * as empty sets.
 */
namespace InformacniSystemBak
{
    using System.Collections.Generic;
    
    public class SazbyDPH
    {
        public SazbyDPH()
        {
            this.Dph = new HashSet<Dph>();
            this.Zbozi = new HashSet<Zbozi>();
        }
    
        public int id_sazby { get; set; }
        public string Nazev { get; set; }
    
        public virtual ICollection<Dph> Dph { get; set; }
        public virtual ICollection<Zbozi> Zbozi { get; set; }
    }
}
