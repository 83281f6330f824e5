namespace InformacniSystemBak
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    
    public partial class Objednavky
    {
        /// <summary>
        /// Collections start empty, so an unsaved order can take lines and states, and CelkovaCena
        /// and StavEnum work with no database involved.
        /// </summary>
        public Objednavky()
        {
            this.ObjednaneZbozi = new HashSet<ObjednaneZbozi>();
            this.HistorieStavuObjednavek = new HashSet<HistorieStavuObjednavek>();
        }
    
        public int id_objednavky { get; set; }
        public System.DateTime datumObjednani { get; set; }
        public int id_zakaznika { get; set; }
    
        public virtual Zakaznici Zakaznici { get; set; }
        public virtual ICollection<ObjednaneZbozi> ObjednaneZbozi { get; set; }
        public virtual ICollection<HistorieStavuObjednavek> HistorieStavuObjednavek { get; set; }

        /// <summary>
        /// Price with VAT: each line counts cenaKs × mnozstvi × dph.
        /// </summary>
        public decimal CelkovaCena => ObjednaneZbozi.Sum(zbozi => zbozi.cenaKs * zbozi.mnozstvi * zbozi.dph);

        /// <summary>
        /// The state of the newest history entry; setting it adds an entry dated now.
        /// </summary>
        public StatusOrderEnum StavEnum
        {
            get
            {
                // OrderBy then LastOrDefault picks the entry with the latest datum. With no
                // entries the result is null.
                var posledni = HistorieStavuObjednavek.OrderBy(historie => historie.datum).LastOrDefault();
                // An empty history maps to None. Otherwise the stored id_stavu is cast directly to
                // the enum, so the ids must match the enum values.
                return posledni == null ? StatusOrderEnum.None : (StatusOrderEnum)posledni.id_stavu;
            }
            set
            {
                // Every set adds a new entry, even when the value equals the current state.
                // Setting Prijata twice therefore leaves two entries.
                HistorieStavuObjednavek.Add(new HistorieStavuObjednavek { id_stavu = (int)value, datum = DateTime.Now });
            }
        }
    }
}
