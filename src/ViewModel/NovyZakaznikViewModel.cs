/*
 * Backs a form that either creates a customer or edits an existing one, depending on which
 * constructor ran. Both constructors bind the save command first and then set the mode. The
 * editing constructor also copies the customer's name, surname, email and phone into the form. On
 * save, the form values go either into a new customer added to the shared context or into the
 * tracked customer with the same id; the context is then saved and the customer overview is shown.
 * The indexer gives per-field validation messages for name, surname and email.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using InformacniSystemBak.View;

namespace InformacniSystemBak.ViewModel
{
    public class NovyZakaznikViewModel : ObchodViewModel, IDataErrorInfo
    {
        /// <summary>
        /// The constructor chooses the mode once, and SaveState acts only for New and Edit.
        /// </summary>
        enum StatusCustomerView
        {
            None, New, Edit,
        }

        StatusCustomerView _status;
        /// <summary>
        /// The customer passed in for editing; when saving, only its id is read, to find the
        /// tracked row to change.
        /// </summary>
        Zakaznici _editableCustomer;


        public NovyZakaznikViewModel()
        {
            LoadData();
            _status = StatusCustomerView.New;
        }
        public NovyZakaznikViewModel(Zakaznici z)
        {
            LoadData();
            _editableCustomer = z;
            Jmeno = z.jmeno;
            Prijmeni = z.prijmeni;
            Email = z.email;
            Telefon = z.telefon;
            _status = StatusCustomerView.Edit;
        }
        private string _jmeno;
        public string Jmeno
        {
            get { return _jmeno; }
            set { _jmeno = value; }
        }

        private string _prijmeni;
        public string Prijmeni
        {
            get { return _prijmeni; }
            set { _prijmeni = value; }
        }

        private string _email;
        public string Email
        {
            get { return _email; }
            set { _email = value; }
        }

        /// <summary>
        /// Nullable and copied unchanged into the customer; the indexer has no rule for it.
        /// </summary>
        private decimal? _telefon;
        public decimal? Telefon
        {
            get { return _telefon; }
            set { _telefon = value; }
        }

        public ICommand UlozitCommand { get; set; }

        void LoadData()
        {
            UlozitCommand = new RelayCommand(SaveState);
        }
        void SaveState(object obj)
        {
            if (_status == StatusCustomerView.New)
            {
                Zakaznici novyZakaznik = new Zakaznici { jmeno = Jmeno, prijmeni = Prijmeni, email = Email, telefon = Telefon };
                try
                {
                    Data.Zakaznici.Local.Add(novyZakaznik);
                    Data.SaveChanges();
                    Navigator navigator = Navigator.Instance;
                    navigator.GoBack(new PrehledZakazniku());
                }
                catch (Exception e)
                {
                    // The refused customer leaves the shared context, so a corrected save adds it
                    // once and other saves do not meet it.
                    Data.Zakaznici.Local.Remove(novyZakaznik);
                    MessageBox.Show(e.Message);
                }
            }
            else if (_status == StatusCustomerView.Edit)
            {
                try
                {
                    // Finds the tracked customer by id. When none is tracked, no field is written,
                    // but the context is still saved and the overview shown.
                    Zakaznici z = Data.Zakaznici.Local.SingleOrDefault(zakaznici => zakaznici.id_zakaznika == _editableCustomer.id_zakaznika);
                    if (z != null)
                    {
                        z.jmeno = Jmeno;
                        z.prijmeni = Prijmeni;
                        z.email = Email;
                        z.telefon = Telefon;
                    }


                    Data.SaveChanges();
                    Navigator navigator = Navigator.Instance;
                    navigator.GoBack(new PrehledZakazniku());

                }
                catch (Exception e)
                {
                    // The values already written into the tracked customer stay there, and this
                    // form stays open.
                    MessageBox.Show(e.Message);
                }

            }

        }


        public string this[string columnName]
        {
            get
            {
                switch (columnName)
                {
                    case nameof(Jmeno):
                        // A null name yields no message, so an untouched field shows no error;
                        // text of only spaces such as "  " trims to empty and gets the message.
                        if (Jmeno == null || Jmeno.Trim() != string.Empty) break;
                        
                        return "Jméno musí být vyplněno";

                    case nameof(Prijmeni):
                        if (Prijmeni == null || Prijmeni.Trim() != string.Empty) break;
                        
                        return "Přijmení musí být vyplněno";

                    case nameof(Email):
                        if (Email == null) break;
                        string pattern = @"^[a-zA-Z][\w\.-]*[a-zA-Z0-9]@[a-zA-Z0-9][\w\.-]*[a-zA-Z0-9]\.[a-zA-Z][a-zA-Z\.]*[a-zA-Z]$";
                        if (Email.Trim() != string.Empty && Regex.IsMatch(Email, pattern)) break;
                        return "Email musí být vyplněn správně";
                }
                return null;
            }
        }

        public string Error
        {
            get
            {
                // Only the indexer reports errors; nothing is reported for the object as a whole.
                return null;
            }
        }
    }
}
