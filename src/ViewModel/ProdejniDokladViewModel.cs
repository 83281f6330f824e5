/*
 * Prepares the figures for a printed sales receipt from a ProdejniDoklad: items, paid and returned
 * amounts, and the VAT split. The constructor copies the totals, reads the supplier firm from the
 * shared Data context, and sums base and VAT separately for lines whose rate is named "Standartní"
 * or "Snížená".
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace InformacniSystemBak.ViewModel
{
    class ProdejniDokladViewModel : ObchodViewModel
    {
        public Firma Dodavatel { get; set; }

        public ICollection<ZboziNaDokladu> PolozkyCollection { get; set; }

        public decimal ZakladDphStandart { get; set; }

        public decimal ZakladDphSnizena { get; set; }

        public decimal CenaDph { get; set; }

        public decimal CelkovaCena { get; set; }

        public decimal CelkovaCenaBezDph { get; set; }

        public decimal Vraceno { get; set; }

        public decimal Uhrazeno { get; set; }

        public int Cislo { get; set; }

        public DateTime Datum { get; set; }

        public DateTime DatumVystaveni { get; set; }

        public decimal CenaDphStandart { get; set; }

        public decimal CenaDphSnizena { get; set; }

        public ProdejniDokladViewModel(ProdejniDoklad doklad)
        {
            PolozkyCollection = doklad.Zbozi;
            CelkovaCena = doklad.CelkovaCena;
            DatumVystaveni = DateTime.Now;
            Uhrazeno = doklad.Uhrazeno;
            Vraceno = doklad.Vraceno;
            Dodavatel = Data.Firma.SingleOrDefault(firma => firma.id_firmy == 1);
            // Only lines whose rate name equals one of the two literals count here; a line with
            // any other rate name goes into no base or VAT sum.
            ZakladDphStandart = PolozkyCollection
                .Where(zbozi => zbozi.Zbozi.SazbyDPH.Nazev == "Standartní")
                .Sum(zbozi => zbozi.cenaKs*zbozi.mnozstvi);
            Cislo = doklad.Cislo;
            ZakladDphSnizena = PolozkyCollection
                .Where(zbozi => zbozi.Zbozi.SazbyDPH.Nazev == "Snížená")
                .Sum(zbozi => zbozi.cenaKs*zbozi.mnozstvi);
            // The VAT of each rate is counted from its lines, dph being the multiplier.
            CenaDphStandart = PolozkyCollection
                .Where(zbozi => zbozi.Zbozi.SazbyDPH.Nazev == "Standartní")
                .Sum(zbozi => zbozi.cenaKs*zbozi.mnozstvi*(zbozi.dph - 1));
            CenaDphSnizena = PolozkyCollection
                .Where(zbozi => zbozi.Zbozi.SazbyDPH.Nazev == "Snížená")
                .Sum(zbozi => zbozi.cenaKs*zbozi.mnozstvi*(zbozi.dph - 1));
            CelkovaCenaBezDph = ZakladDphStandart + ZakladDphSnizena;
            // CenaDph is the total minus the unrounded bases, so with a rounded total it absorbs
            // the rounding: a 12.50 line on a base of 10, totalled as 12, gives CenaDph 2 while
            // CenaDphStandart stays 2.50.
            CenaDph = CelkovaCena - CelkovaCenaBezDph;
        }
       
        public ProdejniDokladViewModel()
        {
        }
    }
}
