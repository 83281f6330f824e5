/*
 * Holds the Zbozi shown on a detail page. The save command commits every pending change in the
 * inherited Data context, not just SelectedItem's, then navigates back to a new PrehledZbozi page.
 */
using System.Windows.Input;

namespace InformacniSystemBak.ViewModel
{
    public class ZboziDetailViewModel : ObchodViewModel
    {
        public ICommand UlozitCommand { get; set; }

        public Zbozi SelectedItem { get; set; }

        public ZboziDetailViewModel()
        {

        }

        public ZboziDetailViewModel(Zbozi zbozi)
        {
            SelectedItem = zbozi;
            UlozitCommand = new RelayCommand(UlozitStav);

        }

        private void UlozitStav(object obj)
        {
            Data.SaveChanges();

            Navigator n = Navigator.Instance;
            n.GoBack(new View.PrehledZbozi());
        }
    }
}
