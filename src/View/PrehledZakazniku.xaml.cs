/*
 * Page code-behind that shows the vyhledavani panel when hledaniLupa is clicked, moving focus into
 * its text box, and hides the panel again when zavritVyhledavani is clicked.
 */
using InformacniSystemBak.Services;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace InformacniSystemBak.View
{
    public partial class PrehledZakazniku : Page
    {
        public PrehledZakazniku()
        {
            InitializeComponent();
        }

        private void hledaniLupa_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            vyhledavani.Visibility = Visibility.Visible;
            // Focus is set only after the panel is visible, because a hidden element cannot take
            // focus.
            vyhledavaniText.Focus();
        }

        private void zavritVyhledavani_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            vyhledavani.Visibility = Visibility.Hidden;
        }
    }
}
