namespace InformacniSystemBak
{
    using System;
    
    /// <summary>
    /// A row of the database view exportZbozi: goods not deleted, as the CSV export writes them.
    /// </summary>
    public partial class exportZbozi
    {
        public int id_zbozi { get; set; }
        public string nazev { get; set; }
        public string popis { get; set; }
        public Nullable<long> EAN { get; set; }
        public int ks { get; set; }
        public string kategorie { get; set; }
        public Nullable<decimal> cena { get; set; }
        public string sazba_dph { get; set; }
    }
}
