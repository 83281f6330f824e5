/*
 * Builds the figures for an invoice from one order: customer, supplier, dates, VAT bases, VAT
 * amount and the order's items, all set once in the constructor. Supplier data comes from the
 * shared model inherited from ObchodViewModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace InformacniSystemBak.ViewModel
{
    public class FakturaViewModel : ObchodViewModel
    {
        public Firma Dodavatel { get; set; }

        public Zakaznici Zakaznik { get; set; }

        public ICollection<ObjednaneZbozi> PolozkyCollection { get; set; }

        public decimal ZakladDphStandart { get; set; }

        public decimal ZakladDphSnizena { get; set; }

        public decimal CenaDph { get; set; }

        public decimal CelkovaCena { get; set; }

        public decimal CelkovaCenaBezDph { get; set; }

        public int Cislo { get; set; }

        public DateTime Datum { get; set; }

        public DateTime DatumSplatnosti { get; set; }

        public DateTime DatumVystaveni { get; set; }

        public decimal CenaDphStandart { get; set; }

        public string JmenoPrijmeni { get; private set; }

        public ICommand PrintCommand { get; private set; }

        #region Constructors

        /// <summary>
        /// Leaves every property at its default, including a null PrintCommand.
        /// </summary>
        public FakturaViewModel()
        {
        }

        public FakturaViewModel(Objednavky selectedOrder)
        {
            DatumVystaveni = DateTime.Today;
            // The due date falls thirty calendar days after the issue day.
            DatumSplatnosti = DatumVystaveni.AddDays(30);

            PrintCommand = new RelayCommand(Print);
            
            Zakaznik = selectedOrder.Zakaznici;
            CelkovaCena = selectedOrder.CelkovaCena;
            JmenoPrijmeni = Zakaznik.jmeno + " " + Zakaznik.prijmeni;
            // The supplier is the firm whose id is 1; it is null if no such row exists.
            Dodavatel = Data.Firma.SingleOrDefault(firma => firma.id_firmy == 1);

            // Base for the standard rate: price per piece times quantity, summed over items whose
            // rate name matches exactly; items under any other rate name enter neither base.
            ZakladDphStandart = selectedOrder.ObjednaneZbozi
                                    .Where(zbozi => zbozi.Zbozi.SazbyDPH.Nazev == "Standartní")
                                    .Sum(zbozi => zbozi.cenaKs * zbozi.mnozstvi);

            ZakladDphSnizena = selectedOrder.ObjednaneZbozi
                                    .Where(zbozi => zbozi.Zbozi.SazbyDPH.Nazev == "Snížená")
                                    .Sum(zbozi => zbozi.cenaKs * zbozi.mnozstvi);

            CelkovaCenaBezDph = ZakladDphStandart + ZakladDphSnizena;

            // VAT is what the order total adds over both bases, e.g. a total of 1210 with bases of
            // 1000 gives 210.
            CenaDph = CelkovaCena - CelkovaCenaBezDph;
            Cislo = selectedOrder.id_objednavky;
            PolozkyCollection = selectedOrder.ObjednaneZbozi;
        }

        #endregion

        private void Print(object obj)
        {
            
        }
    }
}
