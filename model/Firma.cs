namespace InformacniSystemBak
{
    /// <summary>
    /// The supplier shown on invoices and receipts.
    /// </summary>
    public partial class Firma
    {
        public int id_firmy { get; set; }
        public string nazev { get; set; }
        public string ico { get; set; }
        public string dic { get; set; }
        public int id_adresy { get; set; }
    
        public virtual Adresa Adresa { get; set; }
    }
}
