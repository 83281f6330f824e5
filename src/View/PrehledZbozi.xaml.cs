/*
 * Page code-behind that toggles the vyhledavani panel: a click on hledaniLupa shows it and a click
 * on zavritVyhledavani hides it.
 */
using InformacniSystemBak.Services;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace InformacniSystemBak.View
{
    public partial class PrehledZbozi : Page
    {
        public PrehledZbozi()
        {
            InitializeComponent();
        }

        private void hledaniLupa_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            vyhledavani.Visibility = Visibility.Visible;
        }

        private void zavritVyhledavani_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Hidden keeps the panel's layout space reserved, unlike Collapsed.
            vyhledavani.Visibility = Visibility.Hidden;
        }
    }
}
