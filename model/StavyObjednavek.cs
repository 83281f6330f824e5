/*
 * Order state entity with key and name; its history entries start in an empty set, so adding to
 * them needs no null check.
 */
namespace InformacniSystemBak
{
    using System.Collections.Generic;
    
    public class StavyObjednavek
    {
        public StavyObjednavek()
        {
            this.HistorieStavuObjednavek = new HashSet<HistorieStavuObjednavek>();
        }
    
        public int id_stavu { get; set; }
        public string nazev { get; set; }
    
        public virtual ICollection<HistorieStavuObjednavek> HistorieStavuObjednavek { get; set; }
    }
}
