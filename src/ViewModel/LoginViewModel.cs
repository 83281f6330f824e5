/*
 * Handles sign-in: looks up the employee by login in the shared model, checks the password hash,
 * and on success records the employee as signed in, builds the main screens and hides the login
 * form. A wrong login or password shows a message; any exception, including more than one employee
 * sharing the login, is caught and reported as a database error.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using InformacniSystemBak.View;

namespace InformacniSystemBak.ViewModel
{
    public class LoginViewModel : ObchodViewModel
    {
        public string Login { get; set; }
        public string Heslo { get; set; }
        public bool Zobrazit { get; set; }
        public bool IsBusy { get; private set; }

        public PrehledObjednavek ObjednavkyFrame { get; set; }
        public PrehledZbozi SkladFrame { get; set; }
        public PrehledZakazniku ZakazniciFrame { get; set; }
        public Pokladna PokladnaFrame { get; set; }
        public ZamestnanciView ZamestnanciFrame { get; set; }

        public string JmenoPrijmeni { get; private set; }
        public ICommand PrihlasCommand { get; private set; }

        public LoginViewModel()
        {
            Zobrazit = true;
            PrihlasCommand = new RelayCommand(Prihlas);
        }

        private void Prihlas(object obj)
        {
            try
            {
                IsBusy = true;
                OnPropertyChanged("IsBusy");

                // SingleOrDefault yields null for an unknown login and throws if the login matches
                // several employees; the catch below handles that.
                var zamestnanec = Data.Zamestnanci.SingleOrDefault(zamestnanci => zamestnanci.login.Equals(Login));

                if (zamestnanec != null && HashPassword.ValidatePassword(Heslo, zamestnanec.heslo))
                {

                    Prihlaseny.PrihlasenyZamestnanec = zamestnanec;

                    JmenoPrijmeni = (zamestnanec.jmeno + " " + zamestnanec.prijmeni);

                    // The screens are built only after the user is known, so they are created once
                    // per successful sign-in.
                    ObjednavkyFrame = new PrehledObjednavek();
                    ZakazniciFrame = new PrehledZakazniku();
                    SkladFrame = new PrehledZbozi();
                    PokladnaFrame = new Pokladna();
                    ZamestnanciFrame = new ZamestnanciView();

                    Zobrazit = false;
                    IsBusy = false;
                    // JmenoPrijmeni and the frame properties raise no notifications of their own,
                    // so Refresh announces every property.
                    Refresh();
                }

                else
                {
                    MessageBox.Show("Chybné uživatelské jméno nebo heslo!", "Chybné přihlášení", MessageBoxButton.OK,
                        MessageBoxImage.Hand);
                }

                IsBusy = false;
                OnPropertyChanged("IsBusy");
                OnPropertyChanged("Zobrazit");
            }
            catch (Exception e)
            {
                IsBusy = false;
                OnPropertyChanged("IsBusy");
                MessageBox.Show("Nastala chyba při přístupu k databázi\n" + e.Message);
            }
        }
    }
}
