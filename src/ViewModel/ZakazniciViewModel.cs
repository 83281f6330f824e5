/*
 * Backs a customer list. The Zakaznici entities tracked by the inherited Data context are shown
 * through a ListCollectionView that SearchExpression filters. Commands open add, edit or detail
 * pages through the Navigator singleton, or delete the selected customer. A static flag lets only
 * the first instance query the database, while each instance binds to its context's Local
 * collection. A failed delete is rolled back in the change tracker before the error is shown.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;

namespace InformacniSystemBak.ViewModel
{
    public class ZakazniciViewModel : ObchodViewModel
    {
        /// <summary>
        /// Local is an observable collection that EF keeps in step with the context, so customers
        /// that are added, attached or removed appear here without a reload.
        /// </summary>
        public ICollection<Zakaznici> CustomerCollection { get; private set; }
        private Zakaznici _selectedCustomer;
        /// <summary>
        /// Shared by all instances and set only after Load returns, so if the first load throws,
        /// the next instance tries again.
        /// </summary>
        private static bool _vytvoreno = false;

        public ListCollectionView CustomersCollectionView { get; set; }
        public ICommand AddCommand { get; set; }
        public ICommand DeleteCommand { get; set; }
        public ICommand DetailCommand { get; set; }
        public ICommand EditCommand { get; set; }

        private string _searchExpression;
        


        public ZakazniciViewModel():base()
        {

            LoadData();
            DetailCommand = new RelayCommand(Detail);
            AddCommand = new RelayCommand(Add);
            DeleteCommand = new RelayCommand(Delete);
            EditCommand = new RelayCommand(Edit);
        }

        /// <summary>
        /// Opens PridaniZakaznika bound to a NovyZakaznikViewModel for whatever SelectedCustomer
        /// holds, null included.
        /// </summary>
        private void Edit(object obj)
        {
            View.PridaniZakaznika novyZakaznik = new View.PridaniZakaznika()
            {
                DataContext = new NovyZakaznikViewModel(SelectedCustomer)
            };

            Navigator navigator = Navigator.Instance;
            navigator.Navigate(this, novyZakaznik);
        }

        private void Delete(object obj)
        {
            try
            {
                
                // Removing from Local marks the entity deleted in the context; SaveChanges then
                // writes the delete.
                Data.Zakaznici.Local.Remove(_selectedCustomer);
                Data.SaveChanges();
            }
            catch (Exception e)
            {
                // A refused delete is taken back: the customer returns to the list and the loaded
                // orders that lost it get it back, so later saves do not meet the delete again.
                foreach (var zaznam in Data.ChangeTracker.Entries<Zakaznici>().Where(z => z.State == EntityState.Deleted).ToList())
                    zaznam.State = EntityState.Unchanged;
                foreach (var zaznam in Data.ChangeTracker.Entries<Objednavky>().Where(z => z.State == EntityState.Modified).ToList())
                    zaznam.Reload();
                MessageBox.Show(e.Message);
            }
        }

        private void LoadData()
        {
            // Later instances skip the load, but every instance shows the tracked customers.
            CustomerCollection = Data.Zakaznici.Local;
            // WPF shares one default view per collection instance, so every binding to Local sees
            // this filter. The cast holds because Local is a list.
            CustomersCollectionView = (ListCollectionView)CollectionViewSource.GetDefaultView(CustomerCollection);
            if (!_vytvoreno)
            {
                // Load fills Local in place, so the view created above updates without being
                // rebuilt.
                Data.Zakaznici.Load();
                _vytvoreno = true;
            }

        }

        /// <summary>
        /// Unlike Edit, leaves the page's DataContext unset.
        /// </summary>
        private void Add(object obj)
        {
            View.PridaniZakaznika novyZakaznik = new View.PridaniZakaznika();
            Navigator navigator = Navigator.Instance;
            navigator.Navigate(this, novyZakaznik);
        }


        /// <summary>
        /// Ignores the call when nothing is selected; otherwise opens DetailZakaznika with a
        /// ZakaznikViewModel for the selected customer.
        /// </summary>
        private void Detail(object ob)
        {

                if (IsSelected)
                {
                    View.DetailZakaznika detailZakaznika = new View.DetailZakaznika()
                    {
                        DataContext = new ZakaznikViewModel(_selectedCustomer)
                    };

                    Navigator navigator = Navigator.Instance;
                    navigator.Navigate(this, detailZakaznika);
                }

        }

        /// <summary>
        /// Computed from SelectedCustomer, which is why that setter raises the change notice under
        /// this name.
        /// </summary>
        public bool IsSelected => SelectedCustomer != null;

        public Zakaznici SelectedCustomer
        {
            get { return _selectedCustomer; }
            set
            {
                _selectedCustomer = value;
                OnPropertyChanged("IsSelected");
            }
        }

        public string SearchExpression
        {
            get => _searchExpression;
            set
            {
                _searchExpression = value;
                // Every assignment reapplies the filter, even when the text is unchanged.
                Hledej();
            }
        }

        /// <summary>
        /// Non-empty text keeps customers whose jmeno, prijmeni or email contains it ignoring case,
        /// whose telefon contains it, or whose id equals it exactly. For example, "12" keeps id 12
        /// or a phone with 12 in it, but not id 123 unless another field matches.
        /// </summary>
        private void Hledej()
        {
      
                if(!String.IsNullOrEmpty(_searchExpression))
                {

                    CustomersCollectionView.Filter = o =>
                    {
                        Zakaznici z = o as Zakaznici;

                    return z.jmeno.ToLower().Contains(_searchExpression.ToLower())
                           || z.prijmeni.ToLower().Contains(_searchExpression.ToLower())
                           || z.id_zakaznika.ToString().Equals(_searchExpression)
                           || z.telefon.ToString().Contains(_searchExpression)
                           || z.email.ToLower().Contains(_searchExpression.ToLower());



                };
                    // Assigning Filter has already refreshed the view; this notice only makes
                    // bindings on CustomerCollection read it again.
                    OnPropertyChanged("CustomerCollection");
                }
                else
                {
                    // An empty search removes the filter.
                    CustomersCollectionView.Filter = null;
                    OnPropertyChanged("CustomerCollection");
                }
            
        }

    }
}
