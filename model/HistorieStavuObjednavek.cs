/*
 * One dated state change of an order. The order's current state is the entry with the latest
 * datum, and id_stavu is read back as a StatusOrderEnum value. The model deletes these rows
 * together with their order.
 */
namespace InformacniSystemBak
{
    public partial class HistorieStavuObjednavek
    {
        public int id_historie { get; set; }
        public int id_objednavky { get; set; }
        public int id_stavu { get; set; }
        public System.DateTime datum { get; set; }
    
        public virtual Objednavky Objednavky { get; set; }
        public virtual StavyObjednavek StavyObjednavek { get; set; }
    }
}
