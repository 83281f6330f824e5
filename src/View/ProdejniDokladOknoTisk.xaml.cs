/*
 * Window that sends the obsahKtisku element to a printer chosen in the system print dialog, and
 * closes on request.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace InformacniSystemBak.View
{
    public partial class ProdejniDokladOknoTisk : Window
    {
        public ProdejniDokladOknoTisk()
        {
            InitializeComponent();
        }

        private void BtnVytiskniDokladClick(object sender, RoutedEventArgs e)
        {
            var printDialog = new PrintDialog();

            // ShowDialog returns a nullable bool, so only an explicit true prints; cancelling or
            // closing the dialog skips printing.
            if (printDialog.ShowDialog() == true)
            {
                // Prodejni_doklad is the job description shown in the print queue.
                printDialog.PrintVisual(obsahKtisku, "Prodejni_doklad");
            }
        }

        private void BtnZavritClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
