/*
 * Code-behind for a page that gets a new ObjednavkyViewModel as its DataContext each time it is
 * constructed. It shows or hides the vyhledavani panel when either of the two handled elements is
 * left-clicked.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace InformacniSystemBak.View
{
    /// <summary>
    /// Interaction logic for PrehledObjednavek.xaml
    /// </summary>
    public partial class PrehledObjednavek : Page
    {
        public PrehledObjednavek()
        {
            InitializeComponent();
            DataContext = new ViewModel.ObjednavkyViewModel();
        }

        private void hledaniLupa_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            vyhledavani.Visibility = Visibility.Visible;

        }

        private void zavritVyhledavani_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Hidden, unlike Collapsed, keeps the panel's layout space reserved.
            vyhledavani.Visibility = Visibility.Hidden;
        }
    }
}
