/*
 * Backs a form that creates an employee account or edits one, with name, surname, login, password
 * and role. Both constructors first bind the save and back commands and load all roles into the
 * context for the role list. The editing constructor then copies the employee's fields, including
 * the stored password hash, into the form. Saving hashes the password for a new account, or writes
 * the form into the tracked employee with the same id, then saves the context and returns to the
 * employee list. After a failed save the context is put back, so later saves do not meet the
 * refused changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using InformacniSystemBak.View;

namespace InformacniSystemBak.ViewModel
{
    public class NovyZamestnanecViewModel : ObchodViewModel, IDataErrorInfo
    {
        enum StatusEmployeeView
        {
            None, New, Edit,
        }

        /// <summary>
        /// The constructor sets this, and SaveState acts only for New and Edit.
        /// </summary>
        StatusEmployeeView _status;
        Zamestnanci _editableEmployee;

        public NovyZamestnanecViewModel()
        {
            LoadData();
            _status = StatusEmployeeView.New;
        }
        /// <summary>
        /// The stored hash is copied into the form; saving keeps it while the form leaves it
        /// unchanged.
        /// </summary>
        public NovyZamestnanecViewModel(Zamestnanci z)
        {
            LoadData();
            _editableEmployee = z;
            Jmeno = z.jmeno;
            Prijmeni = z.prijmeni;
            Heslo = z.heslo;
            Login = z.login;
            Role = z.Role;
            _status = StatusEmployeeView.Edit;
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
        private string _heslo;
        public string Heslo
        {
            get { return _heslo; }
            set { _heslo = value; }
        }
        private string _login;
        public string Login
        {
            get { return _login; }
            set { _login = value; }
        }

        private Role _role;
        public Role Role
        {
            get { return _role; }
            set { _role = value; }
        }

        /// <summary>
        /// Holds the context's local role collection set by LoadData, so it lists the roles the
        /// context tracks.
        /// </summary>
        private ICollection<Role> _roleCollection;
        public ICollection<Role> RoleCollection
        {
            get { return _roleCollection; }
            set { _roleCollection = value; }
        }

        public ICommand UlozitCommand { get; set; }
        public ICommand BackCommand { get; set; }

        void LoadData()
        {
            UlozitCommand = new RelayCommand(SaveState);
            BackCommand = new RelayCommand(Back);

            // Load fills the tracked roles before the local collection is handed to the form;
            // without it the list would hold only roles already tracked.
            Data.Role.Load();
            RoleCollection = Data.Role.Local;
        }

        /// <summary>
        /// Leaves without saving; values typed into the form live only in this view model and are
        /// not written to the context.
        /// </summary>
        void Back(object obj)
        {
            Navigator navigator = Navigator.Instance;
            navigator.GoBack(new ZamestnanciView());
        }

        void SaveState(object obj)
        {
            if (_status == StatusEmployeeView.New)
            {
                // Declared before the try so the catch can take the account back out of the
                // context.
                Zamestnanci novyZamestnanec = null;
                try
                {
                    // The hash returned by VytvorHash is stored in heslo, not the typed text.
                    novyZamestnanec = new Zamestnanci { jmeno = Jmeno, prijmeni = Prijmeni, login = Login, heslo = HashPassword.VytvorHash(Heslo), Role = Role };
                    Data.Zamestnanci.Local.Add(novyZamestnanec);
                    Data.SaveChanges();
                    Navigator navigator = Navigator.Instance;
                    navigator.GoBack(new ZamestnanciView());
                }
                catch (Exception e)
                {
                    // The refused account leaves the shared context, so a corrected save adds it
                    // once and other saves do not meet it.
                    Data.Zamestnanci.Local.Remove(novyZamestnanec);
                    MessageBox.Show(e.Message);
                }
            }
            else if (_status == StatusEmployeeView.Edit)
            {
                try
                {
                    // Finds the tracked employee by id. If none is tracked, nothing is written,
                    // but the context is still saved and the list shown.
                    Zamestnanci z = Data.Zamestnanci.Local.SingleOrDefault(zamestnanci => zamestnanci.id_zamestnance == _editableEmployee.id_zamestnance);
                    if (z != null)
                    {
                        z.jmeno = Jmeno;
                        z.prijmeni = Prijmeni;
                        z.login = Login;
                        // A password left as loaded keeps its stored hash; a new one is hashed.
                        z.heslo = Heslo == z.heslo ? z.heslo : HashPassword.VytvorHash(Heslo);
                        z.Role = Role;
                    }

                    Data.SaveChanges();
                    Navigator navigator = Navigator.Instance;
                    navigator.GoBack(new ZamestnanciView());

                }
                catch (Exception e)
                {
                    // The refused changes are taken back from the stored row, so later saves do
                    // not meet them again; the form keeps what was entered.
                    foreach (var zaznam in Data.ChangeTracker.Entries<Zamestnanci>().Where(z => z.State == EntityState.Modified).ToList())
                        zaznam.Reload();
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
                        // Null counts as valid, so a field never typed in shows no message, while
                        // blank or spaces-only text is refused. The same rule holds for surname,
                        // password and login.
                        if (Jmeno == null || Jmeno.Trim() != string.Empty) break;

                        return "Jméno musí být vyplněno";

                    case nameof(Prijmeni):
                        if (Prijmeni == null || Prijmeni.Trim() != string.Empty) break;

                        return "Přijmení musí být vyplněno";

                    case nameof(Heslo):
                        if (Heslo == null || Heslo.Trim() != string.Empty) break;

                        return "Heslo musí být vyplněno";

                    case nameof(Login):
                        if (Login == null || Login.Trim() != string.Empty) break;

                        return "Login musí být vyplněn";

                    case nameof(Role):
                        // Unlike the text fields, a null role always gives the message.
                        if (Role != null) break;

                        return "Role musí být vyplněna";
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
