/*
 * Lists the goods for browsing, searching, soft deletion and CSV export, with navigation to
 * detail, edit and add screens. It binds to the shared Data.Zbozi.Local collection through that
 * collection's default view. The first instance loads the goods and filters the view to those
 * whose smazano is null. Selection goes through VybranyProdukt, whose setter raises IsSelected for
 * the commands that need a selected item, and typing into HledanyVyraz runs Hledej, which adds a
 * search filter to the same view.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Core;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using InformacniSystemBak.View;
using InformacniSystemBak.Services;
using Microsoft.Win32;

namespace InformacniSystemBak.ViewModel
{
    public class PrehledZboziViewModel : ObchodViewModel
    {
        private string _hledanyVyraz;

        public ICollection<Zbozi> ItemsCollection { get; set; }
        /// <summary>
        /// The default view of ItemsCollection, so any other code that takes the default view of
        /// Data.Zbozi.Local works on this same object and its filter.
        /// </summary>
        public ListCollectionView ItemsCollectionView { get; private set; }

        public ICommand DetailCommand { get; set; }

        public ICommand DeleteCommand { get; set; }

        public ICommand AddCommand { get; set; }

        public ICommand EditCommand { get; set; }

        public ICommand ExportCommand { get; set; }

        private Zbozi _vybranyProdukt;

        private static bool _created; 

        public PrehledZboziViewModel()
        {
            NactiData();
            DetailCommand = new RelayCommand(Detail);
            DeleteCommand = new RelayCommand(DeleteItem);
            EditCommand = new RelayCommand(Edit);
            AddCommand = new RelayCommand(Add);
            ExportCommand = new RelayCommand(Export);
        }

        private void Export(object obj)
        {
            try
            {
                SaveFileDialog save = new SaveFileDialog {Filter = "*.csv | *.csv"};
                var result = save.ShowDialog();
                // ShowDialog returns a nullable bool, and only an explicit true runs the export;
                // false or null skips it.
                if (result != null && (bool) result)
                {
                    IExport export = new ExportCsv();
                    var exportZbozis = Data.exportZbozi;
                    // Any failure while building or writing the table is caught below and shown as
                    // a message.
                    DataTable data = export.ToDataTable(exportZbozis.ToList());
                    export.Export(data, save.OpenFile());
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }

        }

        private void Edit(object obj)
        {
            Navigator navigator = Navigator.Instance;
            // Edit reads the backing field directly; with nothing selected it does nothing.
            if (_vybranyProdukt != null)
                navigator.Navigate(this, new PridaniZbozi {
                    DataContext = new NoveZboziViewModel(_vybranyProdukt)
                    });
        }

        private void Add(object obj)
        {             
            Navigator navigator = Navigator.Instance;
            // Add opens PridaniZbozi without setting a view model here, while Edit passes the
            // selected goods to NoveZboziViewModel.
            navigator.Navigate(this, new PridaniZbozi());
        }

        void DeleteItem(object obj)
        {
            if (IsSelected)
            {
                // Deletion is soft: smazano gets the current time and the entity is saved, and
                // after Refresh the view's filters hide it because they keep only goods whose
                // smazano is null.
                Zbozi zboziToDelete = Data.Zbozi.Local.SingleOrDefault(zbozi => zbozi.id_zbozi == VybranyProdukt.id_zbozi);
                    zboziToDelete.smazano = DateTime.Now;
                    Data.SaveChanges();
                    ItemsCollectionView.Refresh();
                    OnPropertyChanged("ItemsCollection");
            }
        }

        void Detail(object ob)
        {
            if (IsSelected)
            {
                var window = new DetailZbozi()
                {
                    DataContext =
                        new ZboziDetailViewModel(VybranyProdukt)
                };
                Navigator navigator = Navigator.Instance;
                navigator.Navigate(this, window);
            }
        }


        private void NactiData()
        {
            // Every instance shows the tracked goods through their shared default view.
            ItemsCollection = Data.Zbozi.Local;
            ItemsCollectionView = (ListCollectionView) CollectionViewSource.GetDefaultView(ItemsCollection);

            try
            {
                // _created is static, so the goods are loaded and the view's filter is set only
                // for the first instance.
                if (!_created)
                {
                    Data.Zbozi.Load();
                    OnPropertyChanged("ItemsCollection");
                    ItemsCollectionView.Filter += o =>
                    {
                        var zbozi = o as Zbozi;
                        return zbozi != null && zbozi.smazano == null;
                    };

                    _created = true;
                }
            }
            catch (EntityCommandExecutionException e)
            {
                MessageBox.Show(e.InnerException.Message);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);

            }

        }

        public Zbozi VybranyProdukt
        {
            get { return _vybranyProdukt; }
            set
            {
                _vybranyProdukt = value;
                OnPropertyChanged("IsSelected");
            }
        }


        public bool IsSelected => VybranyProdukt != null;

        public string HledanyVyraz
        {
            get { return _hledanyVyraz; }
            set
            {
                _hledanyVyraz = value;
                Hledej();
            }
        }

        private void Hledej()
        {
            if (_hledanyVyraz != string.Empty)
            {
                // Each non-empty term adds another lambda to the Filter delegate. Every lambda
                // reads the current _hledanyVyraz together with the smazano check, and assigning
                // Filter back refreshes the view.
                ItemsCollectionView.Filter += o =>
                {
                    var zbozi = o as Zbozi;
                    return zbozi != null && zbozi.smazano == null &&
                           (zbozi.popis.ToLower().Contains(_hledanyVyraz.ToLower()) ||
                            zbozi.nazev.ToLower().Contains(_hledanyVyraz.ToLower()) ||
                            zbozi.id_zbozi.ToString().Equals(_hledanyVyraz) ||
                            zbozi.Kategorie.nazev.Contains(_hledanyVyraz));
                };
                OnPropertyChanged("ItemsCollection");
            }

            else
                ItemsCollectionView.Refresh();
        }
    }
}
