/*
 * Backs the window for creating or editing one goods item. The parameterless constructor starts an
 * empty form, and the other copies a Zbozi into the form properties; both then build the commands
 * and the category and VAT-rate lists from Data. SaveCommand runs SaveState, which first calls
 * IsValid. Validation turns on the IsValidating flag, calls Refresh, and collects whatever
 * messages the IDataErrorInfo indexer records in Errors during that call. A valid new item is
 * added with a single price row, while an edited item is updated in place and gets a new price row
 * only when its price changed; both paths save through Data and navigate back to the goods
 * overview.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using System.Windows.Media.Imaging;
using System.Windows;
using System.ComponentModel;
using System.Windows.Input;
using InformacniSystemBak.View;

namespace InformacniSystemBak.ViewModel
{
    /// <summary>
    /// Logika okna se zbožím.
    /// </summary>
    public class NoveZboziViewModel : ObchodViewModel, IDataErrorInfo
    {
        #region Atributy
        /// <summary>
        /// Set only by the constructor that was called, and it decides which branch of SaveState
        /// runs.
        /// </summary>
        private StatusAddEdit _status;
        /// <summary>
        /// Starts at 1, so a new item passes the quantity check without input.
        /// </summary>
        private int _pocetKusu = 1;

        private string _nazev;
        private byte[] _obrazek;
        private string _popis;
        private long? _EAN;

        private Kategorie _kategorie;
        private SazbyDPH _sazbaDph;

        private decimal _cenaBezDph;
        private DateTime _platnaOd;
        private DateTime _platnaDo;

        /// <summary>
        /// Holds the Zbozi given to the edit constructor; after construction SaveState uses only
        /// its id_zbozi to find the tracked entity to update.
        /// </summary>
        private Zbozi _itemEdit;

        private ICommand _save;
        private ICommand _imageLoad;

        private ICollection<Kategorie> _categoryCollection;

        private ICollection<SazbyDPH> _dphCollection;

        /// <summary>
        /// Maps a property name to its validation message. Only the indexer fills it, and only
        /// while IsValidating is true; an empty map is what makes IsValid return true.
        /// </summary>
        public Dictionary<string, string> Errors = new Dictionary<string, string>();

        /// <summary>
        /// Gate for the indexer: while false, the indexer reports no errors and leaves Errors
        /// untouched.
        /// </summary>
        private bool isValidating;

        private string _error;
        #endregion
        #region Vlastnosti
        /// <summary>
        /// Název.
        /// </summary>
        public string Nazev
        {
            get { return _nazev; }
            // None of these setters raises change notification; only LoadImage notifies, and only
            // for Obrazek.
            set { _nazev = value; }
        }
        /// <summary>
        /// Obrázek ve formátu png jako pole bytů.
        /// </summary>
        public byte[] Obrazek
        {
            get { return _obrazek; }
            set { _obrazek = value; }
        }
        /// <summary>
        /// Popis.
        /// </summary>
        public string Popis
        {
            get { return _popis; }
            set { _popis = value; }
        }
        /// <summary>
        /// EAN.
        /// </summary>
        public long? EAN
        {
            get { return _EAN; }
            set { _EAN = value; }
        }
        /// <summary>
        /// Kategorie.
        /// </summary>
        public Kategorie Kategorie
        {
            get { return _kategorie; }
            set { _kategorie = value; }
        }
        /// <summary>
        /// Sazba DPH.
        /// </summary>
        public SazbyDPH SazbaDph
        {
            get { return _sazbaDph; }
            set { _sazbaDph = value; }
        }
        /// <summary>
        /// Cena bez DPH.
        /// </summary>
        public decimal CenaBezDph
        {
            get { return _cenaBezDph; }
            set { _cenaBezDph = value; }
        }
        /// <summary>
        /// Plátne od.
        /// </summary>
        public DateTime PlatnaOd
        {
            get { return _platnaOd; }
            set { _platnaOd = value; }
        }
        /// <summary>
        /// Platne do.
        /// </summary>
        public DateTime PlatnaDo
        {
            get { return _platnaDo; }
            private set { _platnaDo = value; }
        }

        /// <summary>
        /// Pro editaci objekt s vlastnostmi.
        /// </summary>
        private Zbozi ItemEdit
        {
            get { return _itemEdit; }
            set { _itemEdit = value; }
        }

        public ICommand SaveCommand
        {
            get { return _save; }
            set { _save = value; }
        }

        public ICommand LoadImageCommand
        {
            get { return _imageLoad; }
            set { _imageLoad = value; }
        }

        public ICollection<Kategorie> CategoryCollection
        {
            get { return _categoryCollection; }
            private set { _categoryCollection = value; }
        }

        public ICollection<SazbyDPH> DphCollection
        {
            get { return _dphCollection; }
            private set { _dphCollection = value; }
        }
        #endregion

        #region Konstruktory
        /// <summary>
        ///  Konstruktor pro nového zboží.
        /// </summary>
        public NoveZboziViewModel()
        {
            _status = StatusAddEdit.New;
            LoadData();
        }
        /// <summary>
        /// Konstruktor pro editaci zboží.
        /// </summary>
        /// <param name="editItem">Zboží, pro jehož editaci se okno inicializuje.</param>
        public NoveZboziViewModel(Zbozi editItem)
        {
            _status = StatusAddEdit.Edit;
            ItemEdit = editItem;

            Nazev = ItemEdit.nazev;
            PocetKusu = ItemEdit.ks;
            Popis = ItemEdit.popis;
            EAN = ItemEdit.EAN;
            Kategorie = ItemEdit.Kategorie;
            // The rate is read through DphHodnota, while SaveState writes it back to SazbyDPH.
            SazbaDph = ItemEdit.DphHodnota.SazbyDPH;
            // Taken from AktualniCena; SaveState later compares against this row to decide whether
            // a new price row is needed.
            CenaBezDph = ItemEdit.AktualniCena.cena;
            PlatnaOd = ItemEdit.AktualniCena.platna_od;
            Obrazek = ItemEdit.obrazek;

            LoadData();
        }

        private void LoadData()
        {
            // Runs after the edit constructor copied the stored start date, so in both modes a new
            // price period starts today unless the form sets another day.
            PlatnaOd = DateTime.Today;

            // Commands are created here for both constructors, so each constructor must call
            // LoadData before the view binds.
            SaveCommand = new RelayCommand(SaveState);
            LoadImageCommand = new RelayCommand(LoadImage);

            // The lists are copies of the context sets at construction time, so items added to
            // Data later do not appear in them.
            CategoryCollection = new ObservableCollection<Kategorie>(Data.Kategorie);
            DphCollection = new ObservableCollection<SazbyDPH>(Data.SazbyDPH);
        }
        #endregion

        #region Metody
        /// <summary>
        /// Načítá požadován obrázek ze souboru.
        /// </summary>
        private void LoadImage(object obj)
        {
            Stream myStream = null;
            OpenFileDialog openFileDialog = new OpenFileDialog();

            openFileDialog.InitialDirectory = "c:\\";
            openFileDialog.Filter = "Obrázky (*.jpg, *.png)|*.jpg;*.png";
            openFileDialog.FilterIndex = 2;
            openFileDialog.RestoreDirectory = true;

            // A cancelled dialog leaves Obrazek unchanged.
            if (openFileDialog.ShowDialog() == true)
            {
                try
                {
                    if ((myStream = openFileDialog.OpenFile()) != null)
                    {
                        using (myStream)
                        {
                            // Any chosen JPG or PNG is re-encoded, so Obrazek always ends up
                            // holding PNG bytes.
                            BitmapEncoder encoder = new PngBitmapEncoder();
                            encoder.Frames.Add(BitmapFrame.Create(myStream));

                            using (MemoryStream ms = new MemoryStream())
                            {
                                // Encoding runs inside the using of the source stream because
                                // BitmapFrame.Create may by default read the pixels lazily from
                                // that stream.
                                encoder.Save(ms);
                                // Obrazek is replaced only after the encode succeeds, so an
                                // unreadable file keeps the previous image and only shows the
                                // message below.
                                Obrazek = ms.ToArray();
                                OnPropertyChanged(nameof(Obrazek));
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show("Nepodařilo se načíst požadovaný soubor " + e.Message);
                }
            }
        }

        public int PocetKusu
        {
            get { return _pocetKusu; }
            set { _pocetKusu = value; }
        }

        private void SaveState(object obj)
        {
            // IsValid is evaluated first in both conditions, so invalid input runs validation
            // twice and neither branch acts: nothing is saved and the window stays open.
            if (IsValid() && _status == StatusAddEdit.New)
            {
                Zbozi newZbozi = null;

                ICollection<CenyZbozi> ceny = new List<CenyZbozi>();
                // A new item starts with one price row from PlatnaOd, with no end date.
                ceny.Add(new CenyZbozi() { cena = CenaBezDph, platna_od = PlatnaOd });

                newZbozi =
                    new Zbozi()
                    {
                        Kategorie = Kategorie,
                        EAN = EAN,
                        ks = PocetKusu,
                        nazev = Nazev,
                        popis = Popis,
                        obrazek = Obrazek,
                        SazbyDPH = SazbaDph,
                        CenyZbozi = ceny
                    };

                // Added to the context's Local view and persisted by the following SaveChanges.
                Data.Zbozi.Local.Add(newZbozi);
                Data.SaveChanges();

                var nav = Navigator.Instance;
                nav.GoBack(new PrehledZbozi());
            }
            else if (IsValid() && _status == StatusAddEdit.Edit)
            {
                // Looks up the entity the context tracks by id, since ItemEdit need not be that
                // same instance; only entities already present in Local are found.
                var zboziKEditaci = Data.Zbozi.Local.SingleOrDefault(zbozi => zbozi.id_zbozi == ItemEdit.id_zbozi);
                if (zboziKEditaci != null)
                {
                    // A new price row is added only when the price differs. Example: current price
                    // 100, form price 120, PlatnaOd today gives the current row platna_do today
                    // and a new 120 row starting today. When the price is unchanged, PlatnaOd is
                    // ignored.
                    if (zboziKEditaci.AktualniCena.cena != CenaBezDph)
                    {
                        var novaCena = new CenyZbozi() { cena = CenaBezDph, platna_od = PlatnaOd };
                        zboziKEditaci.AktualniCena.platna_do = PlatnaOd;
                        zboziKEditaci.CenyZbozi.Add(novaCena);
                    }

                    // The remaining fields are overwritten unconditionally, whether or not they
                    // changed.
                    zboziKEditaci.Kategorie = Kategorie;
                    zboziKEditaci.EAN = EAN;
                    zboziKEditaci.ks = PocetKusu;
                    zboziKEditaci.nazev = Nazev;
                    zboziKEditaci.popis = Popis;
                    zboziKEditaci.obrazek = Obrazek;
                    zboziKEditaci.SazbyDPH = SazbaDph;
                }

                Data.SaveChanges();
                var nav = Navigator.Instance;
                nav.GoBack(new PrehledZbozi());
            }
        }

        private bool IsValidating
        {
            get { return isValidating; }
            set { isValidating = value; }
        }

        /// <summary>
        /// Returns the message for one property, or empty text. Each call first removes that
        /// property's old entry, so a corrected field clears its error and the Add below never
        /// meets an existing key. Names not handled by the switch only lose any entry they had.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                string result = string.Empty;

                if (!IsValidating)
                    return result;

                Errors.Remove(columnName);
                switch (columnName)
                {
                    case nameof(Nazev):
                        // Names shorter than three characters are refused; for example, "ab"
                        // fails.
                        if (string.IsNullOrEmpty(Nazev) || Nazev.Length < 3)
                            result = "Název zboží musí být vyplněn";
                        break;

                    case nameof(PocetKusu):
                        // Zero and negative counts fail.
                        if (!(PocetKusu > 0))
                            result = "Počet kusů musí být větší než 0";
                        break;

                    case nameof(Kategorie):
                        if (Kategorie == null)
                            result = "Musí být zvolena kategorie";
                        break;

                    case nameof(SazbaDph):
                        if (SazbaDph == null)
                            result = "Musí být zvolena sazba DPH zboží";
                        break;

                    case nameof(CenaBezDph):
                        // Prices below 1 fail, so 0.50 is refused as well as 0.
                        if (CenaBezDph < 1)
                            result = "Cena musí být větší než 0";
                        break;

                    case nameof(PlatnaOd):
                        // A price may hold from today on; a past day is refused.
                        if (PlatnaOd < DateTime.Today)
                            result = "Datum platnosti ceny musí být větší";
                        break;
                }

                if (result != string.Empty)
                    Errors.Add(columnName, result);

                return result;
            }
        }

        /// <summary>
        /// Turns the indexer on, lets Refresh from the base class prompt re-evaluation, and turns
        /// it off again in finally so an exception from Refresh cannot leave the indexer active.
        /// The result reflects only the properties the indexer was asked about while the flag was
        /// set.
        /// </summary>
        public bool IsValid()
        {
            IsValidating = true;
            try
            {
                Refresh();
            }
            finally
            {
                IsValidating = false;
            }

            return Errors.Count() == 0;
        }

        public string Error
        {
            get { return _error; }
            private set { _error = value; }
        }
        #endregion
    }
}
