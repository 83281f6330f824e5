/*
 * Code-behind for a WPF page whose constructor only builds the layout declared in its XAML through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace InformacniSystemBak.View
{
    /// <summary>
    /// Interaction logic for DetailObjednavky.xaml
    /// </summary>
    public partial class DetailObjednavky : Page
    {
        public DetailObjednavky()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            
        }
    }
}
