/*
 * Runs a point-of-sale screen: goods are picked from the loaded stock, added to a cart, paid for
 * and saved as a sales receipt. PridejDoNakupu, Vymaz and VymazVse keep the in-memory stock count
 * in step with the cart. Each cart change passes through SpocitejCenuObjednavky into CelkovaCena
 * and then through VypocitejVratit into Vratit. Setting Zaplaceno also recomputes Vratit, so the
 * change due follows both the payment and the total. DokoncitProdej shows a modal receipt, then
 * adds the receipt to the shared Data context and saves it, resetting the cart only on success.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using InformacniSystemBak.View;

namespace InformacniSystemBak.ViewModel
{
    public class PokladnaViewModel : ObchodViewModel
    {
        private string _hledanyVyrazZbozi;

        private ZboziNaDokladu _vybranaPolozkaObjednanehoZbozi;

        private decimal _zaplaceno;

        public int PocetKusu { get; set; }

        public Zbozi VybraneZbozi { get; set; }

        /// <summary>
        /// The tracked local collection of Data.Zbozi, filled in LoadData; ks changes made here
        /// show in any binding to this same collection.
        /// </summary>
        public ICollection<Zbozi> KolekceDostupneZbozi { get; private set; }

        /// <summary>
        /// Cart lines hold one line per id_zbozi, because PridejDoNakupu merges a repeated item
        /// into its existing line.
        /// </summary>
        public ICollection<ZboziNaDokladu> NakupniSeznamCollection { get; private set; }


        /// <summary>
        /// Default view of KolekceDostupneZbozi; since Data is shared, this is the same view object
        /// PrehledZboziViewModel filters, so assigning Filter here replaces that filter.
        /// </summary>
        public ListCollectionView ItemsCollectionView { get; set; }

        /// <summary>
        /// Change due, negative while underpaid: 300 paid on a 363 total gives -63.
        /// </summary>
        public decimal Vratit { get; private set; }

        public decimal CelkovaCena { get; private set; }

        public bool IsSelected => VybranaPolozkaObjednanehoZbozi != null;

        public ICommand PridatDoObjednavkyCommand { get; private set; }

        public ICommand SaveCommand { get; private set; }

        public ICommand VymazCommand { get; private set; }

        public ICommand VymazVseCommand { get; private set; }

        public ICommand Back { get; private set; }
        public ICommand DokoncitCommand { get; private set; }

        public PokladnaViewModel()
        {
            LoadData();
        }


        private void LoadData()
        {
            // Load must run before Local is read, since Local only holds entities the context
            // already tracks.
            Data.Zbozi.Load();
            KolekceDostupneZbozi = Data.Zbozi.Local;
            PocetKusu = 1;
            ItemsCollectionView = (ListCollectionView) CollectionViewSource.GetDefaultView(KolekceDostupneZbozi);
            NakupniSeznamCollection = new ObservableCollection<ZboziNaDokladu>();
            VymazVseCommand = new RelayCommand(VymazVse);
            VymazCommand = new RelayCommand(Vymaz);
            PridatDoObjednavkyCommand = new RelayCommand(PridejDoNakupu);
            DokoncitCommand = new RelayCommand(DokoncitProdej);
            Back = new RelayCommand(Zpet);
        }

        private void Zpet(object o)
        {
            // The cart left behind gives its pieces back to stock.
            VymazVse(o);
            Navigator navigator = Navigator.Instance;
            navigator.GoBack(new PrehledObjednavek());
            
        }

        private void DokoncitProdej(object obj)
        {
            // Equality passes: paying exactly 363 on a 363 total succeeds with Vratit 0, and an
            // empty cart with nothing paid passes as 0 >= 0.
            if (Zaplaceno >= CelkovaCena)
            {
                // The receipt window gets the cart collection itself, not a copy; the cart is
                // cleared only after the dialog has closed.
                ProdejniDokladOknoTisk window = new ProdejniDokladOknoTisk
                {
                    DataContext =
                        new ProdejniDokladViewModel(new ProdejniDoklad
                        {
                            Zbozi = NakupniSeznamCollection,
                            Uhrazeno = Zaplaceno,
                            CelkovaCena = CelkovaCena,
                            Vraceno = Vratit
                        })
                };
                ProdejniDoklady prodejniDoklad   = new ProdejniDoklady
                {
                    ZboziNaDokladu = NakupniSeznamCollection.ToList(),
                    datum_cas = DateTime.Now,
                    Zamestnanci = Prihlaseny.PrihlasenyZamestnanec,
                    
                };

                try 
                {

                    // ReSharper disable once RedundantNameQualifier
                    ObchodViewModel.Data.ProdejniDoklady.Load(); 
                    // Adding to Local marks the receipt as added in the context, so SaveChanges
                    // inserts it together with its lines.
                    ObchodViewModel.Data.ProdejniDoklady.Local.Add(prodejniDoklad);
                    // The receipt dialog is modal, so nothing is saved until it is closed.
                    window.ShowDialog();
                    ObchodViewModel.Data.SaveChanges();
                    // PocetKusu, CelkovaCena and Vratit are set here without change notifications;
                    // the Zaplaceno setter first recomputes Vratit from the old total, and only
                    // then is Vratit zeroed.
                    PocetKusu = 1;
                    // The saved receipt keeps its own copy of the lines, so the cart can be
                    // cleared for the next sale.
                    NakupniSeznamCollection.Clear();
                    Zaplaceno = 0;
                    CelkovaCena = 0;
                    Vratit = 0;
                    Refresh();
                }
                catch (Exception e)
                {
                    // The unsaved receipt, with its lines, leaves the context, so a later sale
                    // does not save it as well; the cart stays for another try.
                    ObchodViewModel.Data.ProdejniDoklady.Local.Remove(prodejniDoklad);
                    MessageBox.Show(e.Message);
                }
                
                

            }
            else
            {
                MessageBox.Show("Nákup nelze dokončit! Není zaplacena dostatečná částka");
            }
        }

        private void Vymaz(object obj)
        {
            // The removed line's pieces go back to stock.
            if (VybranaPolozkaObjednanehoZbozi != null)
                ZmenSklad(VybranaPolozkaObjednanehoZbozi.Zbozi, VybranaPolozkaObjednanehoZbozi.mnozstvi);
            // With no line selected, Remove(null) finds nothing and changes nothing, so only the
            // total is recomputed.
            NakupniSeznamCollection.Remove(VybranaPolozkaObjednanehoZbozi);
            SpocitejCenuObjednavky();
            OnPropertyChanged("NakupniSeznamCollection");
        }

        private void VypocitejVratit()
        {
            // Worked out again when Zaplaceno is set and whenever the total changes.
            Vratit = Zaplaceno - CelkovaCena;
            OnPropertyChanged("Vratit");
        }

        private void VymazVse(object obj)
        {
            // Stock goes back line by line before Clear, because the loop needs each line's
            // quantity.
            foreach (var polozka in NakupniSeznamCollection)
                ZmenSklad(polozka.Zbozi, polozka.mnozstvi);
            NakupniSeznamCollection.Clear();
            CelkovaCena = 0;
            OnPropertyChanged("CelkovaCena");
            VypocitejVratit();
        }

        private void PridejDoNakupu(object obj)
        {
            // ks has already been lowered by what is in the cart: with 5 in stock and 3 in the
            // cart, ks is 2, so adding 3 more is refused.
            if (VybraneZbozi != null && VybraneZbozi.ks >= PocetKusu)
            {
                // Price and VAT multiplier are copied from the goods' current values, so later
                // price changes leave this line unchanged.
                var polozka = new ZboziNaDokladu
                {
                    Zbozi = VybraneZbozi,
                    cenaKs = VybraneZbozi.AktualniCena.cena,
                    dph = VybraneZbozi.DphHodnota.hodnota,
                    mnozstvi = PocetKusu,
                    id_zbozi = VybraneZbozi.id_zbozi
                };
                // Stock is reduced in the loaded entity as soon as an item is added to the cart,
                // so the check above counts what is already in the cart. Removing or clearing cart
                // items puts the stock back.
                VybraneZbozi.ks -= PocetKusu;
                VybraneZbozi.OnPropertyChanged("ks");

                // In a merge the new polozka is dropped, so the existing line keeps the price and
                // VAT it had when first added.
                if (NakupniSeznamCollection.Any(zbozi => zbozi.id_zbozi == polozka.id_zbozi))
                {
                    var zboziVSeznamu = NakupniSeznamCollection.SingleOrDefault(zbozi => zbozi.id_zbozi.Equals(polozka.id_zbozi));
                    // Removing and re-adding the same object raises collection change events, so
                    // the bound list shows the new quantity; the line also moves to the end.
                    NakupniSeznamCollection.Remove(zboziVSeznamu);
                    if (zboziVSeznamu != null) zboziVSeznamu.mnozstvi += PocetKusu;
                    NakupniSeznamCollection.Add(zboziVSeznamu);

                    SpocitejCenuObjednavky();
                }
                else
                {
                    NakupniSeznamCollection.Add(polozka);
                    SpocitejCenuObjednavky();
                    // Only a new line resets PocetKusu to 1; a merge keeps the chosen count.
                    PocetKusu = 1;
                    OnPropertyChanged("PocetKusu");
                }
            }
            else
            {
                MessageBox.Show("Zboží v tomto počtu není na skladě!");
            }
        }

        public decimal Zaplaceno
        {
            get { return _zaplaceno; }
            set
            {
                _zaplaceno = value;
                VypocitejVratit();
            }
        }

        public ZboziNaDokladu VybranaPolozkaObjednanehoZbozi
        {
            get { return _vybranaPolozkaObjednanehoZbozi; }
            set
            {
                _vybranaPolozkaObjednanehoZbozi = value;
                OnPropertyChanged("IsSelected");
            }
        }


        private void SpocitejCenuObjednavky()
        {
            // Price times quantity times VAT multiplier, rounded to a whole number with
            // Math.Round's default to-even rule: 100 × 3 × 1.21 = 363.00 stays 363, and a sum of
            // 12.50 becomes 12.
            CelkovaCena =
                Math.Round(NakupniSeznamCollection.Sum(zbozi => zbozi.cenaKs *zbozi.mnozstvi * zbozi.dph));
            OnPropertyChanged("CelkovaCena");
            VypocitejVratit();
        }

        public string HledanyVyrazZbozi
        {
            get { return _hledanyVyrazZbozi; }
            set
            {
                _hledanyVyrazZbozi = value;
                HledejVeZbozi();
            }
        }

        private void HledejVeZbozi()
        {

            // A non-empty term sets a filter that reads HledanyVyrazZbozi on every evaluation, and
            // setting Filter refreshes the view. An empty term only refreshes, and the filter then
            // matches the empty string, so all goods not marked deleted show.
            if (HledanyVyrazZbozi != string.Empty)
           
                ItemsCollectionView.Filter = (o =>
                {
                    var zbozi = o as Zbozi;
                    // popis and nazev match case-insensitively by substring, id_zbozi only as
                    // exact text, and the category name by case-sensitive substring: term "12"
                    // matches id 12 but not id 120, unless a name or description contains "12".
                    return zbozi != null && zbozi.smazano == null && (zbozi.popis.ToLower().Contains(HledanyVyrazZbozi.ToLower()) || zbozi.nazev.ToLower().Contains(HledanyVyrazZbozi.ToLower()) || zbozi.id_zbozi.ToString().Equals(HledanyVyrazZbozi) ||
                    zbozi.Kategorie.nazev.Contains(HledanyVyrazZbozi));
                }
                    
                );
            else
                ItemsCollectionView.Refresh();
        }
    }

}
