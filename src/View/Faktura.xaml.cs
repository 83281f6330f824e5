/*
 * Prints this window's obsahKtisku element. The click handler opens the standard print dialog and
 * prints only when the user confirms and the DataContext is a FakturaViewModel; otherwise nothing
 * happens.
 */
using System.Data.Entity.Migrations.Infrastructure;
using System.Windows;

namespace InformacniSystemBak.View
{
    /// <summary>
    /// Interaction logic for Faktura.xaml
    /// </summary>
    public partial class Faktura : Window
    {
        public Faktura()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.PrintDialog pd = new System.Windows.Controls.PrintDialog();
            if (pd.ShowDialog() == true)
            {

                var viewModel = (DataContext as ViewModel.FakturaViewModel);
                // The print job description joins Cislo with the Zakaznik's prijmeni and jmeno,
                // separated by underscores.
                if (viewModel != null)
                    pd.PrintVisual(obsahKtisku,
                        $"Faktura č_{ viewModel.Cislo }_{ viewModel.Zakaznik.prijmeni }_{ viewModel.Zakaznik.jmeno}");
            }
        }
    }
}
