using System.Windows;
using System.Windows.Controls;

namespace InformacniSystemBak.View
{
    /// <summary>
    /// Interaction logic for DetailZakaznika.xaml
    /// </summary>
    public partial class DetailZakaznika : Page
    {
        /// <summary>
        /// Creates the customer detail page; its DataContext is set by the caller.
        /// </summary>
        public DetailZakaznika()
        {
            InitializeComponent();
        }
    }
}
