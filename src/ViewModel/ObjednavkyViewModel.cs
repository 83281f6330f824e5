/*
 * Lists the tracked orders through a shared WPF collection view, which can be narrowed by state
 * and order-date range or by a text search over customer name, surname and order number. The first
 * instance loads the orders and sorts them newest first, and each instance wraps the same local
 * collection. Commands open the detail, invoice, new-order and edit-order views, save changes, or
 * delete the selected order; editing and deleting require the AdminVedouci role. The state filter
 * and the search each replace the view's Filter, so whichever ran last decides what is shown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using InformacniSystemBak.View;
namespace InformacniSystemBak.ViewModel
{
    public class ObjednavkyViewModel : ObchodViewModel
    {

        private Objednavky _selectedOrder;
        private string _searchExpression;
        /// <summary>
        /// Snapshot of the selected order's lines, kept after the selection is cleared.
        /// </summary>
        private List<ObjednaneZbozi> _objZbozi;
        private StatusOrderEnum _filterState;
        /// <summary>
        /// With the next field, the lower and upper bounds on the order date, both inclusive in the
        /// filter.
        /// </summary>
        private DateTime _filterDateTimeFrom;
        private DateTime _filterDateTimeTo;


        #region Properties
        public ICollection<Objednavky> OrdersCollection { get; set; }
        public ListCollectionView OrdersCollectionView { get; private set; }

        public ICommand SaveCommand { get; set; }
        public ICommand DeleteCommand { get; set; }
        public ICommand DetailCommand { get; set; }
        public ICommand AddCommand { get; set; }
        public ICommand ModifyCommand { get; set; }
        public ICommand PrintCommand { get; set; }




        #endregion



        public ObjednavkyViewModel()
        {
            NactiData();
            // One day ahead, so orders placed later today still pass the inclusive upper bound:
            // with the time now at 14:00, an order at 18:00 today is shown.
            _filterDateTimeTo = DateTime.Now.AddDays(1);
            SaveCommand = new RelayCommand(UlozitStav);
            DeleteCommand = new RelayCommand(Vymaz);
            DetailCommand = new RelayCommand(Detail);
            PrintCommand = new RelayCommand(Print);
            AddCommand = new RelayCommand(Pridat);
            ModifyCommand = new RelayCommand(Upravit);
            // Setting the property rather than the field applies the first filter. At that point
            // the lower bound is still the smallest DateTime, so only the upper bound excludes
            // anything.
            FiltrovaniStatusOrder = StatusOrderEnum.Vse;
            try
            {
                // Moves the lower bound to the earliest loaded order, which excludes none of them,
                // and sets the field directly, so the filter is not run again. An empty collection
                // makes Min throw, and the catch uses one month back instead.
                _filterDateTimeFrom = OrdersCollection.Select(objednavky => objednavky.datumObjednani).Min();

            }
            catch (Exception)
            {
                _filterDateTimeFrom = DateTime.Now.AddMonths(-1);

            }
            
        }

        private void Print(object obj)
        {
            // Opens the invoice window for the selected order and waits, since ShowDialog returns
            // only when the window closes.
            Faktura faktura = new Faktura
            {
                DataContext = new FakturaViewModel(SelectedOrder)
            };
            faktura.ShowDialog();
        }

        private void Pridat(object obj)
        {
            NovaObjednavka novaObjednavka = new NovaObjednavka() {DataContext = new NovaObjednavkaViewModel()};
            Navigator navigator = Navigator.Instance;
            navigator.Navigate(this, novaObjednavka);
        }

        /// <summary>
        /// Upravit vybranou objednavku
        /// </summary>
        private void Upravit(object o)
        {
            if (SelectedOrder != null)
            {
                // Editing needs both a selection and the AdminVedouci role. Without a selection
                // nothing happens; without the role a message is shown.
                if (Auth.IsInRole(UzivatelskeRole.AdminVedouci))
                {
                    NovaObjednavka novaObjednavka = new NovaObjednavka() { DataContext = new NovaObjednavkaViewModel(SelectedOrder) };
                    Navigator navigator = Navigator.Instance;
                    navigator.Navigate(this, novaObjednavka);
                }
                else
                {
                    MessageBox.Show("nemáte dostatečná oprávnění");
                }

            }
        }

        private void Vymaz(object ob)
        {
            if (_selectedOrder != null)
            {
                if (Auth.IsInRole(UzivatelskeRole.AdminVedouci))
                {
                    try
                    {
                        // Removing from the local collection marks the order deleted, and
                        // SaveChanges then sends the delete.
                        Data.Objednavky.Local.Remove(_selectedOrder);
                        Data.SaveChanges();
                        OnPropertyChanged(nameof(OrdersCollection));
                    }
                    catch (DbUpdateException e)
                    {
                        // A refused delete is taken back with the lines and history it took, so
                        // the order returns to the list and later saves do not meet it again.
                        foreach (var zaznam in Data.ChangeTracker.Entries().Where(z => z.State == EntityState.Deleted).ToList())
                            zaznam.State = EntityState.Unchanged;
                        // Shows the message of the exception nested two levels below the update
                        // exception.
                        MessageBox.Show(e.InnerException.InnerException.Message);
                    }
                }
                else
                {
                    MessageBox.Show("Nemáte dostatečná oprávnění");
                }
            }
        }

        private void Detail(object ob)
        {
            if (JeVybrana)
            {
                // The detail page binds to this same view model, so it reads SelectedOrder and
                // ObjZbozi from here.
                DetailObjednavky detailObjednavky = new DetailObjednavky() { DataContext = this };
                Navigator navigator = Navigator.Instance;
                navigator.Navigate(this, detailObjednavky);
            }
        }


        private void UlozitStav(object ob)
        {
            // Saves every pending change in the context, then returns to an overview bound to this
            // instance, so the filters and search stay as they were.
            Data.SaveChanges();
            PrehledObjednavek prehled = new PrehledObjednavek { DataContext = this };
            Navigator navigator = Navigator.Instance;
            navigator.GoBack(prehled);
        }

        /// <summary>
        /// Readonly kolekce objednaneho zbozi
        /// </summary>
        public IEnumerable<ObjednaneZbozi> ObjZbozi
        {

            get
            {
                if (JeVybrana)
                {
                    // Copied anew on each read while an order is selected, so changes to the
                    // returned list do not reach the order.
                    _objZbozi = _selectedOrder.ObjednaneZbozi.ToList();
                }
                // With no selection, this returns the list from the last selected order, or null
                // if no order was ever selected.
                return _objZbozi;
            }

        }

        public Objednavky SelectedOrder
        {
            get { return _selectedOrder; }
            set
            {
                _selectedOrder = value;
                // Only the JeVybrana change is raised here.
                OnPropertyChanged(nameof(JeVybrana));
            }
        }

        public string SearchExpression
        {
            get { return _searchExpression; }
            set
            {
                // Stored lower-cased so Search can compare it with lower-cased names: "NOV" and
                // "nov" both find a customer named Novák.
                _searchExpression = value.ToLower();
                Search();
            }
        }

        public bool JeVybrana
        {
            get { return !(SelectedOrder == null); }
        }


        /// <summary>
        /// Stav objen pro filtrovani, nastaveni stavu objednavky
        /// vyvolani funkce filtrovani
        /// </summary>
        public StatusOrderEnum FiltrovaniStatusOrder
        {
            get { return _filterState; }
            set
            {
                _filterState = value;
                FiltrovaniDleStavuData();
            }
        }

        /// <summary>
        /// Datum pro filtrovani objednavek od
        /// nastaveni data
        /// vyvolani filtrovani
        /// </summary>
        public DateTime FilterDateTimeFrom
        {
            get { return _filterDateTimeFrom; }
            set
            {
                _filterDateTimeFrom = value;
                FiltrovaniDleStavuData();
            }
        }

        /// <summary>
        /// Datum pro filtrovani objednavek do
        /// nastaveni data
        /// vyvolani filtrovani
        /// </summary>
        public DateTime FilterDateTimeTo
        {
            get { return _filterDateTimeTo; }
            set
            {
                _filterDateTimeTo = value;
                FiltrovaniDleStavuData();
            }
        }



        /// <summary>
        /// Filtruje objednavky na zaklade stavu objednavky, data od, data do
        /// </summary>
        private void FiltrovaniDleStavuData()
        {
            // Vse means any state, and both branches keep the same inclusive date bounds. The
            // lambda reads the properties each time it runs, so a refresh uses the bounds in force
            // at that moment.
            if (FiltrovaniStatusOrder != StatusOrderEnum.Vse)
            {
                // No filter is set until NactiData has produced the view.
                if (OrdersCollectionView != null)
                {
                    OrdersCollectionView.Filter = (object o) =>
                    {
                        Objednavky objednavky = o as Objednavky;
                        return objednavky != null && objednavky.datumObjednani >= FilterDateTimeFrom
                               && objednavky.datumObjednani <= FilterDateTimeTo && objednavky.StavEnum.Equals(FiltrovaniStatusOrder);
                    };
                }
            }
            else
            {
                if (OrdersCollectionView != null)
                {
                    OrdersCollectionView.Filter = (object o) =>
                    {
                        Objednavky objednavky = o as Objednavky;
                        return objednavky != null && objednavky.datumObjednani >= FilterDateTimeFrom
                               && objednavky.datumObjednani <= FilterDateTimeTo;
                    };
                }
            }
            
            
        }

        /// <summary>
        /// Vyhledavani objednavky na zaklade jmena, prijmeni nebo cisllo objednavky
        /// </summary>
        private void Search()
        {
            // A non-empty search replaces the state and date filter, so matching ignores both.
            if (_searchExpression != string.Empty)
            {

                OrdersCollectionView.Filter = (object o) =>
                {
                    Objednavky objednavky = o as Objednavky;
                    int cislo;
                    // Text that is not a number leaves cislo at 0, so the id test then matches
                    // only an order numbered 0. For example, "12" matches order 12 and any name
                    // containing 12.
                    bool jeCislo = int.TryParse(_searchExpression, out cislo);

                    return objednavky != null && (objednavky.Zakaznici.jmeno.ToLower().Contains(_searchExpression)
                                                  || objednavky.Zakaznici.prijmeni.ToLower().Contains(_searchExpression)
                                                  || objednavky.id_objednavky == cislo);
                };
                OnPropertyChanged(nameof(OrdersCollection));
            }
            else
            {
                // Clearing the search brings back the state and date filter.
                FiltrovaniDleStavuData();
                OnPropertyChanged(nameof(OrdersCollection));
            }
            
        }


        /// <summary>
        /// Static, so loading and sorting happen only for the first instance; every instance shows
        /// the tracked orders.
        /// </summary>
        private static bool _created = false;
        /// <summary>
        /// Nacita data pro zobrazeni pri prvnim vytvoreni,
        /// nastavuje razeni
        /// </summary>
        private void NactiData()
        {
            try
            {
                // Local is the context's tracked, observable collection, so orders added or
                // removed through the context appear in the view without reloading.
                OrdersCollection = Data.Objednavky.Local;
                // WPF keeps one default view per source collection, so every instance gets this
                // same view. The sort added below stays for later instances, and a filter set by
                // any instance applies to all of them.
                OrdersCollectionView = (ListCollectionView)CollectionViewSource.GetDefaultView(OrdersCollection);
                if (!_created)
                {
                    // The orders are loaded before the newest-first sort by order date is added.
                    Data.Objednavky.Load();
                    OnPropertyChanged(nameof(OrdersCollection));
                    OrdersCollectionView.SortDescriptions.Add(new SortDescription(nameof(Objednavky.datumObjednani), ListSortDirection.Descending));
                    _created = true;
                }
                
            }
            catch (System.Data.Entity.Core.EntityCommandExecutionException e)
            {
                // A failed query is reported with its inner exception's message; any other failure
                // is reported with its own message.
                MessageBox.Show(e.InnerException.Message);
            }
            catch(Exception e)
            {
                MessageBox.Show(e.Message);
            }

        }
    }
}
