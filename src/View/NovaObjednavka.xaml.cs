/*
 * Code-behind for a WPF page; the constructor builds the layout declared in its XAML through
 * InitializeComponent and does nothing else.
 */
using System.Data.Entity;
using System.Windows;
using System.Windows.Controls;

namespace InformacniSystemBak.View
{
    /// <summary>
    /// Interaction logic for NovaObjednavka.xaml
    /// </summary>
    public partial class NovaObjednavka : Page
    {
        public NovaObjednavka()
        {
            InitializeComponent();
        }

        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {


        }
    }
}
