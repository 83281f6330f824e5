/*
 * Role entity with id, name and its employees, whose collection starts as an empty set so it is
 * never null.
 */
namespace InformacniSystemBak
{
    using System.Collections.Generic;
    
    public class Role
    {
        public Role()
        {
            this.Zamestnanci = new HashSet<Zamestnanci>();
        }
    
        public int id_role { get; set; }
        public string nazev { get; set; }
    
        public virtual ICollection<Zamestnanci> Zamestnanci { get; set; }
    }
}
