namespace InformacniSystemBak
{
    using System;
    
    /// <summary>
    /// One value of a VAT rate; hodnota is the multiplier, e.g. 1.21.
    /// </summary>
    public partial class Dph
    {
        public int id_dph { get; set; }
        public int id_sazby { get; set; }
        public decimal hodnota { get; set; }
        public System.DateTime platna_od { get; set; }
        /// <summary>
        /// Null while the value is in force.
        /// </summary>
        public Nullable<System.DateTime> platna_do { get; set; }
    
        public virtual SazbyDPH SazbyDPH { get; set; }
    }
}
