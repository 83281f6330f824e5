/*
 * Backs an employee list. The Zamestnanci entities tracked by the inherited Data context are shown
 * through a ListCollectionView filtered by SearchExpression. Commands open NovyZamestnanec for
 * adding or editing through the Navigator singleton, or delete the selected employee. A failed
 * delete is rolled back in the change tracker before its message is shown.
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
    public class ZamestnanciViewModel : ObchodViewModel
    {
        /// <summary>
        /// Bound to Local, so employees that the context adds, attaches or removes show up without
        /// a reload.
        /// </summary>
        public ICollection<Zamestnanci> EmployeeCollection { get; private set; }
        private Zamestnanci _selectedEmployee;
        /// <summary>
        /// Static, so only the first instance loads the employees; every instance shows them.
        /// </summary>
        private static bool _created = false;

        public ListCollectionView EmployeeCollectionView { get; set; }
        public ICommand AddCommand { get; set; }
        public ICommand DeleteCommand { get; set; }
        public ICommand EditCommand { get; set; }

        private string _searchExpression;

        public ZamestnanciViewModel():base()
        {

            LoadData();
            AddCommand = new RelayCommand(Add);
            DeleteCommand = new RelayCommand(Delete);
            EditCommand = new RelayCommand(Edit);
        }

        /// <summary>
        /// Opens NovyZamestnanec bound to a NovyZamestnanecViewModel for SelectedEmployee, which
        /// may be null.
        /// </summary>
        private void Edit(object obj)
        {
            View.NovyZamestnanec novyZamestnanec = new View.NovyZamestnanec()
            {
                DataContext = new NovyZamestnanecViewModel(SelectedEmployee)
            };

            Navigator navigator = Navigator.Instance;
            navigator.Navigate(this, novyZamestnanec);
        }

        private void Delete(object obj)
        {
            try
            {

                // Removing from Local marks the employee deleted; SaveChanges writes it.
                Data.Zamestnanci.Local.Remove(_selectedEmployee);
                Data.SaveChanges();
            }
            catch (Exception e)
            {
                // A refused delete is taken back: the employee returns to the list and the loaded
                // receipts that lost it get it back, so later saves do not meet the delete again.
                foreach (var zaznam in Data.ChangeTracker.Entries<Zamestnanci>().Where(z => z.State == EntityState.Deleted).ToList())
                    zaznam.State = EntityState.Unchanged;
                foreach (var zaznam in Data.ChangeTracker.Entries<ProdejniDoklady>().Where(z => z.State == EntityState.Modified).ToList())
                    zaznam.Reload();
                MessageBox.Show(e.Message);
            }
        }

        private void LoadData()
        {
            EmployeeCollection = Data.Zamestnanci.Local;
            // GetDefaultView returns the view WPF shares for this collection, so the filter set in
            // Search applies to every binding to it.
            EmployeeCollectionView = (ListCollectionView)CollectionViewSource.GetDefaultView(EmployeeCollection);
            if (!_created)
            {
                // Load adds the rows to Local in place, which updates the view made just above.
                Data.Zamestnanci.Load();
                _created = true;
            }

        }

        /// <summary>
        /// Opens the same page as Edit, but sets no DataContext here.
        /// </summary>
        private void Add(object obj)
        {
            View.NovyZamestnanec novyZamestnanec = new View.NovyZamestnanec();
            Navigator navigator = Navigator.Instance;
            navigator.Navigate(this, novyZamestnanec);
        }



        /// <summary>
        /// Derived from SelectedEmployee, so that setter announces it by name.
        /// </summary>
        public bool IsSelected => SelectedEmployee != null;

        public Zamestnanci SelectedEmployee
        {
            get { return _selectedEmployee; }
            set
            {
                _selectedEmployee = value;
                OnPropertyChanged("IsSelected");
            }
        }

        public string SearchExpression
        {
            get => _searchExpression;
            set
            {
                _searchExpression = value;
                // Any assignment reapplies the filter at once.
                Search();
            }
        }

        /// <summary>
        /// Non-empty text keeps employees whose jmeno or prijmeni contains it, ignoring case. For
        /// example, "JA" keeps a jmeno of "Jan".
        /// </summary>
        private void Search()
        {
      
                if(!String.IsNullOrEmpty(_searchExpression))
                {

                    EmployeeCollectionView.Filter = o =>
                    {
                        Zamestnanci z = o as Zamestnanci;

                    return z.jmeno.ToLower().Contains(_searchExpression.ToLower())
                           || z.prijmeni.ToLower().Contains(_searchExpression.ToLower());



                };
                    // Setting Filter has already refreshed the view; the notice just makes
                    // bindings on EmployeeCollection read it again.
                    OnPropertyChanged("EmployeeCollection");
                }
                else
                {
                    // Clearing the search removes the filter.
                    EmployeeCollectionView.Filter = null;
                    OnPropertyChanged("EmployeeCollection");
                }
            
        }

    }
}
