namespace InformacniSystemBak
{
    using System.Collections.Generic;
    
    /// <summary>
    /// The receipt as shown before it is saved.
    /// </summary>
    public class ProdejniDoklad
    {
        public ICollection<ZboziNaDokladu> Zbozi { get; set; }
        public decimal Uhrazeno { get; set; }
        public decimal CelkovaCena { get; set; }
        public decimal Vraceno { get; set; }
        public int Cislo { get; set; }
    }
}
