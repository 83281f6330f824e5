namespace InformacniSystemBak
{
    public partial class ObjednaneZbozi
    {
        /// <summary>
        /// Together with id_zbozi this ties one product to one order.
        /// </summary>
        public int id_objednavky { get; set; }
        public int id_zbozi { get; set; }
        public int mnozstvi { get; set; }
        public decimal dph { get; set; }
        public decimal cenaKs { get; set; }
    
        public virtual Objednavky Objednavky { get; set; }
        public virtual Zbozi Zbozi { get; set; }
    }
}
