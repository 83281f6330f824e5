/*
 * Entity row with an id, jmeno, prijmeni, login, heslo and a required id_role, linked to one Role
 * and many ProdejniDoklady.
 */
namespace InformacniSystemBak
{
    using System.Collections.Generic;
    
    public partial class Zamestnanci
    {
        public Zamestnanci()
        {
            // ProdejniDoklady starts as an empty set, not null, on a new instance.
            this.ProdejniDoklady = new HashSet<ProdejniDoklady>();
        }
    
        public int id_zamestnance { get; set; }
        public string jmeno { get; set; }
        public string prijmeni { get; set; }
        public string login { get; set; }
        public string heslo { get; set; }
        public int id_role { get; set; }
        public virtual ICollection<ProdejniDoklady> ProdejniDoklady { get; set; }
        public virtual Role Role { get; set; }
    }
}
