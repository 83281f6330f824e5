/*
 * Read-only statistics over one customer's orders, recomputed from the Objednavky collection each
 * time a property is read. The command only navigates back to a new PrehledZakazniku page.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace InformacniSystemBak.ViewModel
{
    public class ZakaznikViewModel : ObchodViewModel
    {
        private readonly Zakaznici _zakaznik;

        public ICommand UlozitCommand { get; set; }
        public ZakaznikViewModel(Zakaznici zakaznik)
        {
            _zakaznik = zakaznik;
            UlozitCommand = new RelayCommand(UlozitStav);
        }

        private void UlozitStav(object o)
        {

            Navigator n = Navigator.Instance;
            n.GoBack(new View.PrehledZakazniku());
        }

        public int PocetStornovanychObjednavek => _zakaznik.Objednavky.Count(obj => obj.StavEnum.Equals(StatusOrderEnum.Stornovana));
        public int PocetObjednavek => _zakaznik.Objednavky.Count;
        public decimal CelkovaCenaObjednavek => _zakaznik.Objednavky.Sum(obj => obj.CelkovaCena);
        public Zakaznici Zakaznik => _zakaznik;

        public int PocetPrijatych => Zakaznik.Objednavky.Count(obj => obj.StavEnum.Equals(StatusOrderEnum.Prijata));
        public int PocetVyrizenych => Zakaznik.Objednavky.Count(obj => obj.StavEnum.Equals(StatusOrderEnum.Vyrizena));

        /// <summary>
        /// Integer division truncates: 1 cancelled order out of 3 gives 100 / 3 = 33. With no
        /// orders the result is 0 and nothing is divided.
        /// </summary>
        public int ProcentStornovanych => PocetObjednavek > 0 ? PocetStornovanychObjednavek * 100 / PocetObjednavek: 0;
        public int ProcentVyrizenych => PocetObjednavek > 0 ? PocetVyrizenych * 100 / PocetObjednavek : 0;

    }
}
