using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using InformacniSystemBak.View;
using System.Text.RegularExpressions;

namespace InformacniSystemBak.ViewModel
{
    /// <summary>
    /// Screen logic for a new or edited order. Validation messages appear only while IsValid runs,
    /// and stock changes are made on the tracked Zbozi entities before any save; removing lines
    /// or leaving without a save gives them back.
    /// </summary>
    public class NovaObjednavkaViewModel:ObchodViewModel,IDataErrorInfo
    {
        private string _vyhledavaniZakaznika;
        private readonly StatusAddEdit _status;
        private Objednavky _predanaObjednavka;
        private string _hledanyVyrazZbozi;
        private ObjednaneZbozi _vybranaPolozkaObjednanehoZbozi;
        #region Vlastnosti
        public Zakaznici VybranyZakaznik { get; set; }
        public Zbozi VybraneZbozi { get; set; }
        public string Jmeno { get; set; }
        public string Prijmeni { get; set; }
        public string Email { get; set; }
        public System.Nullable<int> Telefon { get; set; }
        public decimal CelkovaCena { get; private set; }
        public int Zakaznik { get; set; }
        public int PocetKusu { get; set; }

        public ICollection<Zakaznici> KolekceZakazniku { get; private set; }
        public ICollection<Zbozi> KolekceDostupneZbozi { get; private set; }
        public ICollection<ObjednaneZbozi> KolekcePolozkyObjednavky { get; private set; }
        public ListCollectionView ItemsCollectionView { get; set; }
        public ListCollectionView CustomerCollectionView { get; set; }
        public ICommand PridatDoObjednavkyCommand { get; private set; }
        public ICommand SaveCommand { get; private set; }
        public ICommand VymazCommand { get; private set; }
        public ICommand VymazVseCommand { get; private set; }
        public ICommand Back { get; private set; }
        #endregion
        #region IDataErrorInfo


        public Dictionary<string, string> Errors = new Dictionary<string, string>();
        #endregion
        /// <summary>
        /// Konstruktor pro novy objekt
        /// </summary>
        public NovaObjednavkaViewModel()
        {
            LoadData();
            KolekcePolozkyObjednavky =new ObservableCollection<ObjednaneZbozi>();
            _status = StatusAddEdit.New;
        }
        /// <summary>
        /// Konstruktor pro editaci objektu
        /// </summary>
        /// <param name="o">Objednavka k editaci</param>
        public NovaObjednavkaViewModel(Objednavky o)
        {
            LoadData();
            // The items are copied into a new observable collection, so removals here do not touch
            // o.ObjednaneZbozi until the save assigns it back.
            KolekcePolozkyObjednavky = new ObservableCollection<ObjednaneZbozi>(o.ObjednaneZbozi);
            SpocitejCenuObjednavky();
            VybranyZakaznik = o.Zakaznici;
            // An edited order always uses its existing customer, so the save branch for a new
            // customer is never taken.
            Zakaznik = 1;
            _status=StatusAddEdit.Edit;
            _predanaObjednavka = o;
        }

        /// <summary>
        /// Nacte potrebna data
        /// </summary>
        private void LoadData()
        {
            // Load fills Local with all rows, so the views and the search work on tracked entities
            // in memory.
            Data.Zakaznici.Load();
            Data.Zbozi.Load();
            KolekceZakazniku = Data.Zakaznici.Local;
            KolekceDostupneZbozi = Data.Zbozi.Local;
            PocetKusu = 1;
            // GetDefaultView returns the same view for the same collection, so the filters set
            // here apply to every binding on Data.Zbozi.Local or Data.Zakaznici.Local that uses
            // the default view.
            ItemsCollectionView = (ListCollectionView)CollectionViewSource.GetDefaultView(KolekceDostupneZbozi);
            CustomerCollectionView = (ListCollectionView)CollectionViewSource.GetDefaultView(KolekceZakazniku);
            VymazVseCommand = new RelayCommand(VymazVse);
            VymazCommand = new RelayCommand(Vymaz);
            PridatDoObjednavkyCommand = new RelayCommand(PridejDoObjednavky);
            SaveCommand = new RelayCommand(Ulozit);
            Back = new RelayCommand(Zpet);
        }
        /// <summary>
        /// Vybrana polozka
        /// </summary>
        public ObjednaneZbozi VybranaPolozkaObjednanehoZbozi
        {
            get { return _vybranaPolozkaObjednanehoZbozi; }
            set
            {
                _vybranaPolozkaObjednanehoZbozi = value;
                // Raised for IsSelected because the delete action depends on whether an item is
                // selected.
                OnPropertyChanged("IsSelected");
            }
        }
        /// <summary>
        /// False pokud neni vybrana polozka
        /// </summary>
        public bool IsSelected { get { return VybranaPolozkaObjednanehoZbozi != null; } }
        /// <summary>
        /// Spocita celkovou cenu
        /// </summary>
        private void SpocitejCenuObjednavky()
        {
                // Each line counts as cenaKs × mnozstvi × dph, with dph used as a plain
                // multiplier. For example, 100 × 2 × 1.21 = 242. An empty order gives 0.
                CelkovaCena =
                    KolekcePolozkyObjednavky.Sum(
                        zbozi => (zbozi.cenaKs * zbozi.mnozstvi) * zbozi.dph);
                OnPropertyChanged("CelkovaCena");
        }
        /// <summary>
        /// Vrati se zpatky
        /// </summary>
        /// <param name="o"></param>
        private void Zpet(object o)
        {
            // Leaving without a save puts the stock back as the stored order has it: the pieces of
            // the lines shown return, and those of the stored lines, reloaded, are taken again.
            VymazVse(o);
            if (_predanaObjednavka != null)
                foreach (var polozka in _predanaObjednavka.ObjednaneZbozi)
                {
                    Data.Entry(polozka).Reload();
                    ZmenSklad(polozka.Zbozi, -polozka.mnozstvi);
                }
            Navigator nav = Navigator.Instance;
            nav.GoBack(new PrehledObjednavek());
        }

        /// <summary>
        /// Vymaze vybranou polozku objednavky
        /// </summary>
        /// <param name="obj"></param>
        private void Vymaz(object obj)
        {
            // The removed line's pieces go back to stock.
            if (VybranaPolozkaObjednanehoZbozi != null)
                ZmenSklad(VybranaPolozkaObjednanehoZbozi.Zbozi, VybranaPolozkaObjednanehoZbozi.mnozstvi);
            KolekcePolozkyObjednavky.Remove(VybranaPolozkaObjednanehoZbozi);
            SpocitejCenuObjednavky();
            OnPropertyChanged("KolekcePolozkyObjednavky");
        }
        /// <summary>
        /// vymaze vsechny polozky
        /// </summary>
        /// <param name="obj"></param>
        private void VymazVse(object obj)
        {
            foreach (var polozka in KolekcePolozkyObjednavky)
                ZmenSklad(polozka.Zbozi, polozka.mnozstvi);
            KolekcePolozkyObjednavky.Clear();
            CelkovaCena = 0;
            OnPropertyChanged("CelkovaCena");
        }
        /// <summary>
        /// ulozi objednavku
        /// </summary>
        /// <param name="obj"></param>
        private void Ulozit(object obj)
        {
            if (_status == StatusAddEdit.New)
            {
                Objednavky objednavky = null;
                // Zakaznik selects the source: 0 means a new customer from the entered fields, 1
                // means VybranyZakaznik. Any other value, a failed validation or no selected
                // customer leaves objednavky null, so nothing is saved and no message is shown.
                if (Zakaznik == 0)
                {
                    if (IsValid())
                    {
                        // The nullable int phone is carried into the decimal column, and null
                        // stays null.
                        objednavky = new Objednavky
                        {
                            datumObjednani = DateTime.Now,
                            ObjednaneZbozi = KolekcePolozkyObjednavky,
                            Zakaznici = new Zakaznici
                            {
                                jmeno = Jmeno, prijmeni = Prijmeni, email = Email,
                                telefon = Telefon
                            }
                        };
                    }


                }
                else if (Zakaznik == 1)
                {
                    if (VybranyZakaznik != null)
                    {
                        objednavky = new Objednavky
                        {
                            datumObjednani = DateTime.Now,
                            ObjednaneZbozi = KolekcePolozkyObjednavky,
                            Zakaznici = VybranyZakaznik
                        };
                    }
                }
                try
                {
                    if (objednavky != null)
                    {
                        ObchodViewModel.Data.Objednavky.Local.Add(objednavky);
                        Data.SaveChanges();
                        // The status history is loaded only after SaveChanges, once the new order
                        // is stored.
                        Data.Entry(objednavky).Collection(p => p.HistorieStavuObjednavek).Load();
                        Navigator nav = Navigator.Instance;
                        nav.GoBack(new PrehledObjednavek());
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message);
                }
            }
            else if(_status==StatusAddEdit.Edit)
            {
                try
                {
                    // If the order is not in Local, objednavka is null. The assignment then throws, and
                    // the catch block reports the error.
                    Objednavky objednavka =
                               Data.Objednavky.Local.SingleOrDefault(
                                   objednavky => objednavky.id_objednavky == _predanaObjednavka.id_objednavky);
                    // The order's items are replaced by the collection edited on this screen.
                    objednavka.ObjednaneZbozi = KolekcePolozkyObjednavky;
                    Data.SaveChanges();
                    Navigator nav = Navigator.Instance;
                    nav.GoBack(new PrehledObjednavek());
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message);
                }
               
            }
        }
        /// <summary>
        /// pridà polozku do objednavky
        /// </summary>
        /// <param name="obj"></param>
        private void PridejDoObjednavky(object obj)
        {
            if (VybraneZbozi != null)
            {
                ObjednaneZbozi polozka = new ObjednaneZbozi
                {
                    Zbozi = VybraneZbozi,
                    cenaKs = VybraneZbozi.AktualniCena.cena,
                    dph = VybraneZbozi.DphHodnota.hodnota,
                    mnozstvi = PocetKusu,
                    id_zbozi = VybraneZbozi.id_zbozi
                };
                // Stock is reduced as soon as the item is added, before the order is saved, and ks
                // is raised so the goods list shows the new count.
                VybraneZbozi.ks -= PocetKusu;
                VybraneZbozi.OnPropertyChanged("ks");
                // An existing line for the same goods is merged. It keeps its original cenaKs and
                // dph, and the new polozka is dropped. The line is removed and re-added so the
                // collection raises a change for the new quantity, which also moves it to the end
                // of the list.
                if (KolekcePolozkyObjednavky.Any(zbozi => (zbozi.id_zbozi == polozka.id_zbozi)))
                {
                    ObjednaneZbozi vybranazbozi =
                        KolekcePolozkyObjednavky.SingleOrDefault(zbozi => zbozi.id_zbozi.Equals(polozka.id_zbozi));
                    KolekcePolozkyObjednavky.Remove(vybranazbozi);
                    if (vybranazbozi != null) vybranazbozi.mnozstvi += PocetKusu;

                    KolekcePolozkyObjednavky.Add(vybranazbozi);
                    SpocitejCenuObjednavky();
                }

                else
                {
                    KolekcePolozkyObjednavky.Add(polozka);
                    SpocitejCenuObjednavky();
                    // The quantity is reset to 1 only when a new line is created, not when an
                    // existing line is merged.
                    PocetKusu = 1;
                    OnPropertyChanged("PocetKusu");
                    OnPropertyChanged("CelkovaCena");
                }
            }
        }
        /// <summary>
        /// vyhledaneho textu ve zbozi
        /// </summary>
        public string HledanyVyrazZbozi
        {
            get { return _hledanyVyrazZbozi; }
            set { _hledanyVyrazZbozi = value; HledejVeZbozi(); }
        }
        /// <summary>
        /// hleda ve zbozi
        /// </summary>
        private void HledejVeZbozi()
        {
            // An empty search text does not remove the filter. Refresh only reapplies the last
            // one.
            if (HledanyVyrazZbozi != string.Empty)
            {
            
                // The filter reads HledanyVyrazZbozi when it runs, not when it is set. Goods with
                // smazano set are always hidden. Name and description match case-insensitively,
                // the id must match exactly, and the category name matches with case.
                ItemsCollectionView.Filter = o => ((((Zbozi)o).smazano == null )
                        && ((((Zbozi) o).popis.ToLower().Contains(HledanyVyrazZbozi.ToLower()))
                            || ((Zbozi) o).nazev.ToLower().Contains(HledanyVyrazZbozi.ToLower()) ||
                            ((Zbozi) o).id_zbozi.ToString().Equals(HledanyVyrazZbozi)
                            ||((Zbozi) o).Kategorie.nazev.Contains(HledanyVyrazZbozi)));
            }
            else
            {
                ItemsCollectionView.Refresh();
            }
        }
        /// <summary>
        /// While this is false, the indexer returns no errors, so bound fields show nothing until a
        /// save triggers IsValid.
        /// </summary>
        private bool IsValidating { get; set; }
        /// <summary>
        /// metoda provede aktualizaci vlastnosti Errors a vrátí, zda nejsou žádné chyby
        /// </summary>
        /// <returns>vrací true, pokud Errors neobsahuje žádné chybové hlášky</returns>
        public bool IsValid()
        {
            // aktivujeme validaci, ktere nesmi byt vyhodnocovany dokud neni
            IsValidating = true;
            try
            {
                // provedeme validaci - plnení Errors hodnotami
                this.Refresh();
            }
            finally
            {
                // deaktivujeme validaci
                IsValidating = false;
            }
            // vrátíme, zda nejsou chyby
            return Errors.Count() == 0;
        }
        /// <summary>
        /// metoda validuje konkrétní vlastnost
        /// pokud je validace aktivní naplní Errors podle zadaných kriterií a vrátí text chyby pro danou vlastnot
        /// </summary>
        /// <param name="columnName">jméno vlastnosti k validaci</param>
        /// <returns>text chyby u dané vlastnosti nebo prázdný string</returns>
        public string this[string columnName]
        {
            // The entry for the property is removed before validating, so revalidation never adds
            // a duplicate key to Errors.
            get
            {
                // inicializace výsledku (chyby)
                var result = string.Empty;

                // pokud neni aktivovana validace tak neni nutna - pro vylepseni vykonu
                if (!IsValidating) return result;

                // separace pro validaci vybrané vlastnosti
                Errors.Remove(columnName);

                // aby se neprováděl switch pokaždé tak je výsledek na kolik chyb validace uložen
                // je tak možnost hledat v Errors podle jména vlastnosti a nezjišťovat znova chybu

                // řídící přepínač validační logiky pro jednotlivé vlastnosti
                switch (columnName)
                {
                    case "Jmeno":

                        // The name must have at least 3 characters. Prijmeni follows the same
                        // rule.
                        if (!(!string.IsNullOrEmpty(Jmeno) && Jmeno.Length >= 3))
                            result = "Jméno musí být vyplněno";
                        break;

                    case "Prijmeni":

                        if (string.IsNullOrEmpty(Prijmeni) || Prijmeni.Length < 3)
                            result = "Přijmeni musí být vyplněno";
                        break;

                    case "Email":

                        if (string.IsNullOrEmpty(Email) || Email.Length < 3 ||
                            !Regex.IsMatch(Email, "^[a-zA-Z][\\w\\.-]*[a-zA-Z0-9]@[a-zA-Z0-9][\\w\\.-]*[a-zA-Z0-9]\\.[a-zA-Z][a-zA-Z\\.]*[a-zA-Z]$"))
                            result = "Email musí být vyplněno";
                        break;
                }

                // pokud došlo v této (poslední) kondici k chybě přidáme ji do Errors - nelze zde dát do cyklu switch 
                // - je to dané přiřazením do výsledku výše
                if (result != string.Empty)
                    Errors.Add(columnName, result);

                // vracíme výsledek validace dané vlastnosti (jen jedné)
                return result;
            }
        }

        public string Error { get; private set; }

        /// <summary>
        /// Hledaný výraz zákazníka
        /// </summary>
        public string VyhledavaniZakaznika
        {
            get { return _vyhledavaniZakaznika; }
            set
            {
                _vyhledavaniZakaznika = value;
                HledejZakaznika();
            }
        }

        private void HledejZakaznika()
        {
            // The search matches first name or surname, case-insensitively, and is re-evaluated on
            // each change of the text.
            CustomerCollectionView.Filter = o => ((Zakaznici)o).jmeno.ToLower().Contains(_vyhledavaniZakaznika.ToLower()) ||
                                                 ((Zakaznici)o).prijmeni.ToLower().Contains(_vyhledavaniZakaznika.ToLower());
        }
    }
}
