namespace InformacniSystemBak
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    
    public partial class Zbozi : INotifyPropertyChanged
    {
        public Zbozi()
        {
            this.CenyZbozi = new HashSet<CenyZbozi>();
        }
    
        public int id_zbozi { get; set; }
        public string nazev { get; set; }
        public string popis { get; set; }
        public Nullable<long> EAN { get; set; }
        public int ks { get; set; }
        public byte[] obrazek { get; set; }
        /// <summary>
        /// Set when the goods are deleted; the row itself stays.
        /// </summary>
        public Nullable<System.DateTime> smazano { get; set; }
        public int id_kategorie { get; set; }
        public int id_sazby { get; set; }
    
        public virtual Kategorie Kategorie { get; set; }
        public virtual SazbyDPH SazbyDPH { get; set; }
        public virtual ICollection<CenyZbozi> CenyZbozi { get; set; }

        /// <summary>
        /// The price whose period is still open.
        /// </summary>
        public CenyZbozi AktualniCena => CenyZbozi.FirstOrDefault(cena => cena.platna_do == null);

        /// <summary>
        /// The value of its VAT rate still in force.
        /// </summary>
        public Dph DphHodnota => SazbyDPH.Dph.FirstOrDefault(dph => dph.platna_do == null);

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
