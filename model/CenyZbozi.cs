namespace InformacniSystemBak
{
    using System;
    
    public partial class CenyZbozi
    {
        public int id_ceny { get; set; }
        public int id_zbozi { get; set; }
        /// <summary>
        /// Price without VAT.
        /// </summary>
        public decimal cena { get; set; }
        public System.DateTime platna_od { get; set; }
        /// <summary>
        /// Null while the price is current.
        /// </summary>
        public Nullable<System.DateTime> platna_do { get; set; }
    
        public virtual Zbozi Zbozi { get; set; }
    }
}
