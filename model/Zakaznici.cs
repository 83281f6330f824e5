/*
 * Entity row with an id, jmeno, prijmeni, telefon, email and an optional id_adresy, linked to many
 * Objednavky and one Adresa.
 */
namespace InformacniSystemBak
{
    using System;
    using System.Collections.Generic;
    
    public partial class Zakaznici
    {
        public Zakaznici()
        {
            // Starts with an empty set, so Objednavky is empty rather than null on a new instance.
            this.Objednavky = new HashSet<Objednavky>();
        }
    
        public int id_zakaznika { get; set; }
        public string jmeno { get; set; }
        public string prijmeni { get; set; }
        public Nullable<decimal> telefon { get; set; }
        public string email { get; set; }
        public Nullable<int> id_adresy { get; set; }
        public virtual ICollection<Objednavky> Objednavky { get; set; }
        public virtual Adresa Adresa { get; set; }
    }
}
